using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

using Model = Elsalix.Rooster.Model;
using ViewModel = Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	/// <summary>
	/// CROSSOVER_BAND identifies band specified as low, low/mid, mid, etc. for NWay Crossovers.  Not used by 2-Way Mono or Stereo Crossovers.
	/// </summary>
	public enum CROSSOVER_BAND
	{
		/// <summary>
		/// Numbered 0 to 4 from low to high. The aliases below repeat these numbers rather than
		/// adding new ones.
		/// </summary>
		LOW = 0, 
		LOW_MID,
		MID,
		HIGH_MID,
		HIGH,
		// Halogen (007)'s spellings of the values above
		LowBand = LOW,
		LowMidBand = LOW_MID,
		MidBand = MID,
		HighMidBand = HIGH_MID,
		HighBand = HIGH,
	}
}
