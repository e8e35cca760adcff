namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PAGING_STATION_STATUS
	{
		/// <summary>
		/// None is 0, so an unset status reads as None.
		/// </summary>
		None=0,
		Talk,
		Overridden,
		Chiming,
		// Halogen (007)'s spellings of the values above
		NONE = None,
		TALKING = Talk,
		OVERRIDDEN = Overridden,
		CHIMING = Chiming,
	}
}
