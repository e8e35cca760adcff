/*
 * Lets a preset holder recompute preset priorities and one preset's active state.
 */
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
	public interface IPresetContainer
	{
		void UpdatePresetPriorities();
		void UpdatePresetIsActive(Preset_VM presetVM);
	}
}
