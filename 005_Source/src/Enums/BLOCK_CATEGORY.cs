/*
 * Block categories, with DEFAULT as the zero value before INPUT.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum BLOCK_CATEGORY
	{
		DEFAULT = 0,

		INPUT,
		OUTPUT,
		DYNAMICS,
		FILTERS,
		MISC,
		MIXERS,
		PAGING_ROOM_COMBINE,
		SELECTORS,
		LABELS

	}
}
