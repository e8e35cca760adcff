namespace Elsalix.Rooster.ViewModel
{
	public enum FRAMEWORK_STATE
	{
		Normal = 1,
		Busy,
		Popup
	}
}
