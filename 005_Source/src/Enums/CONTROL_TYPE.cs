namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CONTROL_TYPE
	{
		DEFAULT = 0,
		BOOLEAN,
		COMMAND,
		LEVEL,
		SELECTOR,
		// Halogen (007)'s spellings of the values above
		Boolean = BOOLEAN,
		Command = COMMAND,
		Level = LEVEL,
		Selector = SELECTOR,
		/// <summary>
		/// Selector and SELECT both equal SELECTOR (4), so a switch cannot list them as separate
		/// cases.
		/// </summary>
		SELECT = SELECTOR,
	}
}
