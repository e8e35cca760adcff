namespace Elsalix.Rooster.ViewModel.Messaging
{
	public enum BUSY_ACTION
	{
		StartBusy = 1,
		StopBusy,
		ResetBusy
	}
}
