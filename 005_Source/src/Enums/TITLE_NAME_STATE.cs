/*
 * Title name display: with an expand button, or plain.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum TITLE_NAME_STATE
	{
		DEFAULT = 0,
		SHOW_EXPAND_BUTTON,
		PLAIN,
	}
}
