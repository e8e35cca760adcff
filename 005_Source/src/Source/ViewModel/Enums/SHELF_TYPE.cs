namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum SHELF_TYPE
	{
		LOW = 0,
		HIGH
	}
}
