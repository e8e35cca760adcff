/*
 * Channel direction, input or output, after a zero DEFAULT.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CHANNEL_DIRECTION
	{
		DEFAULT = 0,
		INPUT,
		OUTPUT
	}
}
