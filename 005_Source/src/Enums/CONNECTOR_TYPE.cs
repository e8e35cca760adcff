/*
 * Physical connector kinds; the trailing names share values with earlier members, so Enum.ToString
 * on such a value may return either name.
 */
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CONNECTOR_TYPE
	{
		DEFAULT = 0,
		RCA_MONO_WITH_TRSMINI,
		RCA_1_WITH_TRSMINI,
		RCA_2_WITH_TRSMINI,
		XLR_IN,
		XLR_OUT,
		EURO_IN,
		EURO_OUT,

		TRS,
		TRS_MINI,
		USB,
        RCA_MONO,
		// Halogen (007)'s spellings of the values above
		RCA_MONO_TRS = RCA_MONO_WITH_TRSMINI,
		RCA_WHITE_TRS = RCA_1_WITH_TRSMINI,
		RCA_RED_TRS = RCA_2_WITH_TRSMINI,
		USB_B = USB,
	}
}
