/*
 * Node role: input, output or internal, with INPUT as zero.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum INTERNAL_NODE_TYPE
	{
		INPUT = 0,
		OUTPUT,
		INTERNAL
	}
}
