using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A list of presets: the toggle or command presets of a preset manager, the presets of a selector, the active presets, or
    /// the presets that hold a block, control or link
    /// </summary>
    public class PresetList : ObservableCollection<Preset>
    {
        public PresetList()
        {
        }

        internal PresetList(PresetType listType, PresetSelector selector)
        {
            ListType = listType;
            Selector = selector;
        }

        /// <summary>
        /// The type a preset takes when it is moved into the list; 0 for lists that do not own presets
        /// </summary>
        internal PresetType ListType { get; private set; }

        /// <summary>
        /// The selector whose presets these are, if any
        /// </summary>
        internal PresetSelector Selector { get; private set; }
    }
}
