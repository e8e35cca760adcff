namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CONTROL_TYPE
	{
		DEFAULT = 0,
		BOOLEAN,
		COMMAND,
		LEVEL,
		SELECTOR
	}
}
