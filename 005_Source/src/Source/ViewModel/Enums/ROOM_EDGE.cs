namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ROOM_EDGE
	{
		DEFAULT = 0,
		LEFT,
		TOP,
		RIGHT,
		BOTTOM
	}
}
