/*
 * Item selection: normal, primary selected or secondary selected.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum UI_SELECTION_STATE
	{
		DEFAULT = 0,
		NORMAL,
		SELECTED_PRIMARY,
		SELECTED_SECONDARY
	}
}
