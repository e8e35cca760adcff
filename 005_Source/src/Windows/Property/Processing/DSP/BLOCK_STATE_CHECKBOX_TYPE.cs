using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

using Model = Elsalix.Rooster.Model;
using ViewModel = Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	/// <summary>
	/// BLOCK_STATE_CHECKBOX_TYPE specifies how the block state checkboxes work
	/// </summary>
	public enum BLOCK_STATE_CHECKBOX_TYPE
	{
		/// <summary>
		/// The aliases below reuse these numbers, so converting one of these values to a name may
		/// give either spelling.
		/// </summary>
		NONE = 0, BYPASS, BYPASSALL, MUTE, MUTE_LINKABLE, MUTEALL, MUTEALL_LINKABLE,
		// Halogen (007)'s spellings of the values above
		BYPASS_ALL = BYPASSALL,
		MUTE_LINE = MUTE_LINKABLE,
		MUTE_MIC = MUTE,
		MUTE_ALL_LINE = MUTEALL_LINKABLE,
		MUTE_ALL_MIC = MUTEALL,
	}
}
