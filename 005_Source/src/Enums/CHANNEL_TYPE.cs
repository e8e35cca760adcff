/*
 * Kinds of audio channel, with DEFAULT as the zero value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CHANNEL_TYPE
	{
		DEFAULT = 0,
		MIC,
		LINE,
		MICLINE,
		AES3,
		USB
	}
}
