/*
 * Kinds of drag-and-drop operation, with DEFAULT as the zero value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum UI_DND_TYPE
	{
		DEFAULT = 0,
		LINKING,
		LINKING_SHORT,
		PRESET,
		PRESET_SHORT,
		ROOMCOMBINE_WALL,
		CASCADE_INPUT
	}
}
