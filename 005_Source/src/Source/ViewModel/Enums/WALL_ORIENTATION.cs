namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum WALL_ORIENTATION
	{
		DEFAULT = 0,
		HORIZONTAL,
		VERTICAL
	}
}
