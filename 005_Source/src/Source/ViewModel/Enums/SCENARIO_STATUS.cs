namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum SCENARIO_STATUS
	{
		None=0,
		Busy,
		Caution,
		Ready
	}
}
