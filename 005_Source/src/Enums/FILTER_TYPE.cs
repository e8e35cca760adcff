namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum FILTER_TYPE
	{
		/// <summary>
		/// Equal to 0dB for all Custom EQ filters
		/// Equal to "Off" for LowCut and HighCut filters
		/// </summary>
		NONE = 0,

		/// <summary>
		/// First Order, AKA Bilinear
		/// </summary>
		FIRST,

		/// <summary>
		/// LR2 (12db/oct)
		/// LR4 (24db/oct)
		/// LR6 (36db/oct)
		/// LR8 (48db/oct)
		/// </summary>
		LR,

		/// <summary>
		/// Butterworth
		/// 12db/oct to 48db/oct
		/// </summary>
		BW,

		/// <summary>
		/// Bessel (9/12 Order)
		/// 12db/oct (only for HighCut)
		/// 18db/oct to 48db/oct
		/// </summary>
		BES,
		// Halogen (007)'s spellings of the values above
		Off = NONE,
		/// <summary>
		/// Each Halogen spelling equals its counterpart (Off 0 through Bessel 4), so a switch can
		/// take only one spelling per value.
		/// </summary>
		First = FIRST,
		LinkwitzRiley = LR,
		Butterworth = BW,
		Bessel = BES,
	}
}
