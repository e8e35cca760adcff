using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The preset selectors of a preset manager, also found by their preset group ID
    /// </summary>
    public class PresetSelectorList : ObservableCollection<PresetSelector>
    {
        /// <summary>
        /// The selector of a preset group ID; null when there is none
        /// </summary>
        public PresetSelector this[uint presetGroupID]
        {
            get { return this.FirstOrDefault(s => s.PresetGroupID == presetGroupID); }
        }
    }
}
