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
        RELAY
	}
}
