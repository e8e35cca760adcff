/*
 * Input, output or both; BOTH is 3, equal to INPUT_ONLY | OUTPUT_ONLY, though not a Flags enum.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum INPUT_OUTPUT_STATE
	{
		DEFAULT = 0,
		INPUT_ONLY,
		OUTPUT_ONLY,
		BOTH
	}
}
