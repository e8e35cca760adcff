namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PARAMETER_CATEGORY
	{
		DEFAULT = 0,
		GAIN,
		FREQUENCY,
		TIME,
		MISC,
		LINKING

	}
}
