namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PRESET_STATE
	{
		/// <summary>
		/// NOTSTORED_ACTIVE (4) follows STORED_ACTIVE (3); NOTSTORED_NOTACTIVE equals NOT_STORED
		/// (1).
		/// </summary>
		DEFAULT = 0,
		NOT_STORED,
		STORED_NOTACTIVE,
		STORED_ACTIVE,
		// Values Halogen (007) names that the view models do not produce
		NOTSTORED_ACTIVE = 4,
		// Halogen (007)'s spellings of the values above
		NOTSTORED_NOTACTIVE = NOT_STORED,
	}
}
