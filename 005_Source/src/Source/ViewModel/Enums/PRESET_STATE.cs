namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PRESET_STATE
	{
		DEFAULT = 0,
		NOT_STORED,
		STORED_NOTACTIVE,
		STORED_ACTIVE
	}
}
