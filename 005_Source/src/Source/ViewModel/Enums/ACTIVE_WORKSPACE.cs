namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ACTIVE_WORKSPACE
	{
		Hardware = 1,
		Processing,
		// Halogen (007)'s spellings of the values above
		FILE_MGR = Hardware,
		STATUS = Processing,
	}
}
