namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PINK_SWEPT_COMMANDS
	{
		/// <summary>
		/// Numbered from 1, so a default (0) value names no command.
		/// </summary>
		START = 1,
		STOP,
		PAUSE,
		RESUME,
		// Halogen (007)'s spellings of the values above
		SWEEP_ACTIVE_UP = START,
		SWEEP_ACTIVE_DN = STOP,
		SWEEP_PAUSED = PAUSE,
		SWEEP_CONTINOUS = RESUME,
	}
}
