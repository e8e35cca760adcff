/*
 * Drag-and-drop highlight: source, or valid, hovered or invalid target.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum UI_DND_HIGHLIGHT_STATE
	{
		DEFAULT = 0,
		NORMAL,
		DRAG_SOURCE,
		DROP_TARGET_VALID,
		DROP_TARGET_HOVER,
		DROP_TARGET_INVALID
	}
}
