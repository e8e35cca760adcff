/*
 * Title bar variants, with DEFAULT as the zero value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum TITLE_BAR_TYPE
	{
		DEFAULT = 0,
		DEVICE,
		HAL,
		EXP,
		CONNECTOR,
	}
}
