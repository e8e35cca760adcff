/*
 * Wall edges left, top, right and bottom after a zero DEFAULT.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum WALL_EDGE
	{
		DEFAULT = 0,
		LEFT,
		TOP,
		RIGHT,
		BOTTOM
	}
}
