namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum MOVE_DIRECTION
	{
		NONE = 0,
		NORTH,
		EAST,
		SOUTH,
		WEST
	}
}
