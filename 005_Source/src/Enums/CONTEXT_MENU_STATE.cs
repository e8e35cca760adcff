namespace Elsalix.Rooster.ViewModel.Enums
{
	/// <summary>
	/// CONTEXT MENU CUT or COPY STATE
	/// </summary>
	public enum CONTEXT_MENU_STATE
	{
		/// <summary>
		/// CUT is the zero value, so a state that was never assigned reads as CUT.
		/// </summary>
		CUT = 0,
		COPY
	}
}
