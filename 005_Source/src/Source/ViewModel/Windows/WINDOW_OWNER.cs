namespace Elsalix.Rooster.ViewModel.Windows.Property
{
	public enum WINDOW_OWNER
	{
		DEFAULT = 0,
		HARDWARE,
		PROCESSING,
		FRAMEWORK
	}
}
