namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PINK_SWEPT_COMMANDS
	{
		START = 1,
		STOP,
		PAUSE,
		RESUME,
	}
}
