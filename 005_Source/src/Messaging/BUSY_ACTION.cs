namespace Elsalix.Rooster.ViewModel.Messaging
{
	/// <summary>
	/// Starts at 1, so default(BUSY_ACTION) is no named action.
	/// </summary>
	public enum BUSY_ACTION
	{
		StartBusy = 1,
		StopBusy,
		ResetBusy,
		// Halogen (007)'s spellings of the values above
		START = StartBusy,
		STOP = StopBusy,
		STOP_RESET = ResetBusy,
	}
}
