namespace Elsalix.Rooster.ViewModel.Windows.Property
{
	/// <summary>
	/// The aliases share values with HARDWARE and PROCESSING, so a switch cannot list both
	/// spellings as separate cases.
	/// </summary>
	public enum WINDOW_OWNER
	{
		DEFAULT = 0,
		HARDWARE,
		PROCESSING,
		FRAMEWORK,
		// Halogen (007)'s spellings of the values above
		HarwareWorkspace = HARDWARE,
		ProcessingWorkspace = PROCESSING,
	}
}
