namespace Elsalix.Rooster.ViewModel
{
	public enum FRAMEWORK_STATE
	{
		/// <summary>
		/// Starts at 1, so an unset (0) state matches no member.
		/// </summary>
		Normal = 1,
		Busy,
		Popup,
		// Halogen (007)'s spellings of the values above
		FFBOOT = Normal,
		SS_LOGON_WAITING = Busy,
	}
}
