namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ZOOM_DIRECTION
	{
		IN = 0,
		OUT
	}
}
