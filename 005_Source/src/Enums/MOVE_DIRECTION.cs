namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum MOVE_DIRECTION
	{
		/// <summary>
		/// NONE is 0; the directions run clockwise from NORTH, 1 to 4.
		/// </summary>
		NONE = 0,
		NORTH,
		EAST,
		SOUTH,
		WEST,
		// Halogen (007)'s spellings of the values above
		UP = NORTH,
		RIGHT = EAST,
		DOWN = SOUTH,
		LEFT = WEST,
	}
}
