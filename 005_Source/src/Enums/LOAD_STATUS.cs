/*
 * Load progress: negative values mark unset or failure, 0 is done, 1 to 10 and 11 to 19 are two
 * step sequences, and 100 is saving.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum LOAD_STATUS
	{
		Unset = -2,
		UnableToLoad = -1,
		Done = 0,
		MUnloading,
		MUpdating,
		MReadingDevices,
		MReadingBlocks,
		MReadingWires,
		MReadingLinks,
		MReadingPresetGroups,
		MReadingPresets,
		MReadingPaging,
		MSettingMutes,

		/// <summary>
		/// Pinned to 11 so it follows MSettingMutes (10) without overlap.
		/// </summary>
		Unloading = 11,
		OpeningDatabase,
		CreatingQueries,
		CreatingBlocks,
		CreatingDevices,
		CreatingPaging,
		CreatingLinks,
		CreatingPresets,
		InitializingParameters,

		Saving = 100,
		// Halogen (007)'s spellings of the values above
		LOADED = Done,
		NONE = Unset,
		UPDATING = MUpdating,
	}
}
