/*
 * Wall fixed or moveable, with DEFAULT as the zero value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum WALL_TYPE
	{
		DEFAULT = 0,
		FIXED,
		MOVEABLE
	}
}
