namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ZOOM_DIRECTION
	{
		/// <summary>
		/// IN is 0, so an unset direction reads as IN.
		/// </summary>
		IN = 0,
		OUT,
		// Halogen (007)'s spellings of the values above
		INCREASE = IN,
		DECREASE = OUT,
	}
}
