namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ACTIVE_ROOMCOMBINE_WORKSPACE
	{
		LayoutAndControl = 1,
		RoomProcessors
	}
}
