/*
 * Mute state, with a zero Default distinct from Unmuted.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum MUTE_STATE
	{
		Default = 0,
		Muted,
		Unmuted
	}
}
