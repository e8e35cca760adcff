namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ACTIVE_ROOMCOMBINE_WORKSPACE
	{
		/// <summary>
		/// Starts at 1, so a default (0) value matches no named member.
		/// </summary>
		LayoutAndControl = 1,
		RoomProcessors,
		// Halogen (007)'s spellings of the values above
		CASCADE_WORKSPACE = LayoutAndControl,
		PROCESSING_WORKSPACE = RoomProcessors,
		Detail = RoomProcessors,
	}
}
