/*
 * Units for displayed values, DEFAULT 0 through NONE 21, so NONE differs from DEFAULT; the later
 * names share values, and Enum.ToString may yield either spelling.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum SYSTEMLEVEL_UNITS
	{
		DEFAULT = 0,

		DB,
		DBFS,
		DBR,
		HZ,
		KHZ,
		OCT,
		USEC,
		MSEC,
		SEC,
		MIN,
		DBPERSEC,
		NTO1,
		TEMP_F,
		TEMP_C,
		DIST_IN,
		DIST_FT,
		DIST_CM,
		DIST_M,
		RATIO,
		PERCENT,
		NONE,
		// Halogen (007)'s spellings of the values above
		Utility = DEFAULT,
		dB = DB,
		dBFS = DBFS,
		dBr = DBR,
		Hz = HZ,
		kHz = KHZ,
		oct = OCT,
		uSec = USEC,
		mSec = MSEC,
		Sec = SEC,
		Min = MIN,
		dBPerSec = DBPERSEC,
		NToOne = NTO1,
		Percent = PERCENT,
	}
}
