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
		LABELS,
		// Halogen (007)'s spellings of the values above
		NONE = DEFAULT,
		Input = INPUT,
		Output = OUTPUT,
		DYNAMIC = DYNAMICS,
		FILTER = FILTERS,
		MIXER = MIXERS,
		ROOMCOMBINE = PAGING_ROOM_COMBINE,
		SELECTOR = SELECTORS,

	}
}
