namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum LOAD_TYPE
	{
		None = 0,
		Apply,
		Load,
		Open,
		New,
		Connect,
		Disconnect,
		Save
	}
}
