namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum SEGMENT_ORIENTATION
	{
		DEFAULT = 0,
		HORIZONTAL,
		VERTICAL
	}
}
