namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PAGING_STATION_STATUS
	{
		None=0,
		Talk,
		Overridden,
		Chiming
	}
}
