namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ROOM_EDGE
	{
		/// <summary>
		/// Edges are 1 to 4 in the order LEFT, TOP, RIGHT, BOTTOM.
		/// </summary>
		DEFAULT = 0,
		LEFT,
		TOP,
		RIGHT,
		BOTTOM,
		// Halogen (007)'s spellings of the values above
		Left = LEFT,
		Top = TOP,
		Right = RIGHT,
		Bottom = BOTTOM,
	}
}
