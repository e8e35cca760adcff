namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum WALL_ORIENTATION
	{
		/// <summary>
		/// NONE is an alias of DEFAULT (0), the value of an unset orientation.
		/// </summary>
		DEFAULT = 0,
		HORIZONTAL,
		VERTICAL,
		// Halogen (007)'s spellings of the values above
		NONE = DEFAULT,
	}
}
