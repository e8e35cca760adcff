namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum NAME_VALIDATION_STATUS
	{
		OK = 0,
		NAME_CONTAINS_BAD_CHARACTERS,
		NAME_NOT_UNIQUE,
		NAME_TOO_LONG,
		NAME_TOO_SHORT
	}
}
