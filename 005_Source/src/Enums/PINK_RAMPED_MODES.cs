namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PINK_RAMPED_MODES
	{
		/// <summary>
		/// Starts at 1, so a default (0) value matches no member.
		/// </summary>
		UP = 1,
		DOWN,
		PAUSE,
		AT_MAX,
		AT_MIN,
		// Halogen (007)'s spellings of the values above
		RAMP_ACTIVE_UP = UP,
		RAMP_ACTIVE_DN = DOWN,
		RAMP_PAUSED = PAUSE,
		RAMP_CONTINOUS_UP = AT_MAX,
		RAMP_CONTINOUS_DN = AT_MIN,
	}
}
