using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum DEVICE_MODEL
	{
		DEFAULT = 0,
		HAL1,
		HAL2,
		HAL3,
		EXP0,
		EXP1,
		EXP2,
		EXP3,
		EXP4,
		RAD1,  RAD2,  RAD3,  RAD4,  RAD5,  RAD6,  RAD7,  RAD8,  RAD9,
		RAD11, RAD12, RAD14, RAD15, RAD16, RAD18, RAD23,
		AM1, AM2,
		PAGER1,
		DR1, DR2, DR3, DR4,
		LogicIn,	//Logic Input Device, Software Only
		RelayOut,	//Relay Output Device, Software Only
		/// <summary>
		/// Because NONE equals DEFAULT (0), an uninitialised DEVICE_MODEL reads as NONE.
		/// </summary>
		NONE = DEFAULT,	//No device (an empty port): the model of the port's placeholder device
		// Values Halogen (007) names that the view models do not produce
		UNKNOWN = 34,
		BASIC_ENHANCED = 35,
		FORTE = 36,
	}
}
