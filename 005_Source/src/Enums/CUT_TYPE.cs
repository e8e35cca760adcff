namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CUT_TYPE
	{
		/// <summary>
		/// Low equals LOW (0), the default value.
		/// </summary>
		LOW = 0,
		HIGH,
		// Halogen (007)'s spellings of the values above
		Low = LOW,
	}
}
