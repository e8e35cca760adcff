namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum MOVE_TYPE
	{
		DEFAULT = 0,
		LINE,
		PAGE,
		HOME,
		END
	}
}
