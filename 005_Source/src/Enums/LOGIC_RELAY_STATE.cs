/*
 * BOTH is 3, equal to LOGIC_ONLY | RELAY_ONLY, though not a Flags enum.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum LOGIC_RELAY_STATE
	{
		DEFAULT = 0,
		LOGIC_ONLY,
		RELAY_ONLY,
		BOTH
	}
}
