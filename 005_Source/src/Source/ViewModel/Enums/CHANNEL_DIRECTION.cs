namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CHANNEL_DIRECTION
	{
		DEFAULT = 0,
		INPUT,
		OUTPUT,
		// Halogen (007)'s spellings of the values above
		Input = INPUT,
		Output = OUTPUT,
		CHANNEL_DIRECTION_INPUT = INPUT,
		CHANNEL_DIRECTION_OUTPUT = OUTPUT,
	}
}
