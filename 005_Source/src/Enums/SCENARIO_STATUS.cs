namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum SCENARIO_STATUS
	{
		/// <summary>
		/// None (0) has no upper-case spelling, unlike the other members.
		/// </summary>
		None=0,
		Busy,
		Caution,
		Ready,
		// Halogen (007)'s spellings of the values above
		BUSY = Busy,
		CAUTION = Caution,
		READY = Ready,
	}
}
