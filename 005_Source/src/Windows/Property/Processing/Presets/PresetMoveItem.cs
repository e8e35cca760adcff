/*
 * Plain holder pairing a display name with an all-presets view model and a target preset list; the
 * constructor stores all three values unchecked, and all stay settable.
 */
using Elsalix.Rooster.Model;
using System.ComponentModel;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets
{
    public class PresetMoveItem
    {
        #region Ctor

        public PresetMoveItem(string name, AllPresetsProperty_VM allPresetsVM, PresetList targetList)
		{
			Name = name;
			AllPresetsVM = allPresetsVM;
			TargetPresetList = targetList;
		}
		#endregion

		#region Bindable Properties
		public string Name { get; set; }
		public AllPresetsProperty_VM AllPresetsVM { get; set; }
		public PresetList TargetPresetList { get; set; }
		#endregion
	}

}
