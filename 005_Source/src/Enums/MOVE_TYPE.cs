namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum MOVE_TYPE
	{
		DEFAULT = 0,
		LINE,
		PAGE,
		HOME,
		END,
		// Halogen (007)'s spellings of the values above
		BY_PIXEL = LINE,
		/// <summary>
		/// BY_PIXEL and UNIT both equal LINE (1), so they cannot be told apart.
		/// </summary>
		UNIT = LINE,
		WORKING = HOME,
		CANVAS = END,
	}
}
