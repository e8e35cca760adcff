/*
 * Block state: default, muted or bypassed, one value at a time.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum BLOCK_STATE
	{
		DEFAULT = 0,
		MUTED,
		BYPASSED
	}
}
