namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ALLPASS_ORDER
	{
		FIRST = 0,
		SECOND
	}
}
