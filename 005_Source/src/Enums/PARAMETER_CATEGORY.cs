namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PARAMETER_CATEGORY
	{
		DEFAULT = 0,
		GAIN,
		FREQUENCY,
		TIME,
		MISC,
		LINKING,
		// Halogen (007)'s spellings of the values above
		Level = GAIN,
		DefiningFrequency = FREQUENCY,
		/// <summary>
		/// Several Halogen names share one value; Filter and DefiningFrequency are both FREQUENCY
		/// (2).
		/// </summary>
		Filter = FREQUENCY,
		DefiningTime = TIME,
		Dynamics = TIME,
		Miscellaneous = MISC,
		Advanced = MISC,
		Linking = LINKING,

	}
}
