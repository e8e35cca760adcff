/*
 * Whether a room processor is in use, after a zero DEFAULT.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ROOM_PROCESSOR_STATE
	{
		DEFAULT = 0,
		IN_USE,
		NOT_IN_USE
	}
}
