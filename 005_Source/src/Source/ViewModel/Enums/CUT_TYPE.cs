namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CUT_TYPE
	{
		LOW = 0,
		HIGH
	}
}
