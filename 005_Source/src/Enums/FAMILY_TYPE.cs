namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum FAMILY_TYPE
	{
		DEFAULT = 0,
		ANALOG_INPUT,
		ANALOG_OUTPUT,
		DR,
		EXP,
		HAL,
		LOGIC,
		RAD,
        RELAY,
		// Values Halogen (007) names that the view models do not produce
		ADAT = 9,
		EIO = 13,
		XMPT = 14,
		XCVer1T = 15,
		Z = 16,
		RD3 = 17,
		RD6 = 18,
		RD8 = 19,
		RD9 = 20,
	}
}
