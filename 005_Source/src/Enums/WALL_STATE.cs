/*
 * Wall open or closed, with DEFAULT as the zero value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum WALL_STATE
	{
		DEFAULT = 0,
		OPEN,
		CLOSED
	}
}
