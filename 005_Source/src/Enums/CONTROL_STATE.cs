/*
 * Control participation: not participating, or participating while active or inactive.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CONTROL_STATE
	{
		DEFAULT = 0,
		NOT_PARTICIPATING,
		PARTICIPATING_NOTACTIVE,
		PARTICIPATING_ACTIVE
	}
}
