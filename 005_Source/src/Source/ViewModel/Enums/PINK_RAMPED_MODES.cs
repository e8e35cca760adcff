namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PINK_RAMPED_MODES
	{
		UP = 1,
		DOWN,
		PAUSE,
		AT_MAX,
		AT_MIN
	}
}
