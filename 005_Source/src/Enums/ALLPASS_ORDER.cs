namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ALLPASS_ORDER
	{
		/// <summary>
		/// Aliases share values, so ToString may give either spelling.
		/// </summary>
		FIRST = 0,
		SECOND,
		// Halogen (007)'s spellings of the values above
		_1st = FIRST,
	}
}
