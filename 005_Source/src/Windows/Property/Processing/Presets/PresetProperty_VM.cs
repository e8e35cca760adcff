/*
 * Wraps one Preset_VM in a property view model owned by the processing side and treats two such
 * models as the same when they share a Preset.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets {
    public class PresetProperty_VM : BaseProperty_VM {

        public PresetProperty_VM(Preset_VM presetVM)
            : base(WINDOW_OWNER.PROCESSING) {

            PresetVM = presetVM;

            HelpTopicID = 1295;
        }

        public Preset_VM PresetVM { get; private set; }

        #region Overrides (Window & Nav Mgmt)

        /// <summary>
        /// Another PresetProperty_VM whose PresetVM.Preset passes the != check matches; null or any
        /// other type gives false.
        /// </summary>
        public override bool IsMatch(BaseProperty_VM basePropertyVM) {
            var tVM = basePropertyVM as PresetProperty_VM;
            if (tVM != null) {
                if (tVM.PresetVM.Preset != this.PresetVM.Preset) return false;
                return true;
            }
            return false;
        }

        #endregion

    }
}
