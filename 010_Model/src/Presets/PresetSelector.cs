using System.Globalization;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A preset selector (a preset group): presets of which one at a time, or none, is chosen by its parameter
    /// </summary>
    public class PresetSelector : ObservableRenamable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "PresetSelector";

        /// <summary>
        /// Most presets a selector holds
        /// </summary>
        internal const int MAX_PRESETS = 32;

        #endregion

        #region Private Members

        private readonly PresetManager _manager;
        private readonly PresetList _presets;
        private Preset _selectedPreset;

        #endregion

        #region Constructor

        internal PresetSelector(PresetManager manager, MSG.PresetGroup message)
            : base(false)
        {
            _manager = manager;
            Message = message;
            base.Name = message.name;
            _presets = new PresetList(PresetType.Selector, this);
            _presets.CollectionChanged += presets_CollectionChanged;
            Parameter = new PresetSelectorParameter(this);
        }

        #endregion

        #region Public Properties

        public uint PresetGroupID
        {
            get { return Message.presetGroupId; }
        }

        /// <summary>
        /// The selector may choose no preset
        /// </summary>
        public bool NoSelectionEnabled
        {
            get { return Message.noSelectionEnabled; }
            set
            {
                if (Message.noSelectionEnabled != value)
                {
                    Message.noSelectionEnabled = value;
                    _manager.ConfigManager.Write(db => db.UpdatePresetSelector(Message));
                    RaisePropertyChanged("NoSelectionEnabled");
                }
            }
        }

        public PresetSelectorParameter Parameter { get; private set; }

        /// <summary>
        /// Its presets can be added, moved and deleted: none of them is read-only
        /// </summary>
        public bool CanModifySelector
        {
            get { return !_presets.Any(p => p.IsReadOnly); }
        }

        public bool CanAddPreset
        {
            get { return CanModifySelector && _presets.Count < MAX_PRESETS; }
        }

        public PresetList Presets
        {
            get { return _presets; }
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    Message.name = value;
                    base.Name = value;
                    _manager.ConfigManager.Write(db => db.UpdatePresetSelector(Message));
                    Parameter.RaiseNameChanged();
                }
            }
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            if (validation == NameValidation.OK && _manager.PresetSelectors.Any(s => s != this && s.Name == name))
                validation = NameValidation.NOT_UNIQUE;
            return validation;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deletes the selector with its presets
        /// </summary>
        public void Delete()
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Delete", Name, "");
            Select(null);
            /* from the last one, so that the others keep their sequence until they go */
            foreach (Preset preset in _presets.Reverse().ToList())
                preset.Delete();
            foreach (Link link in Parameter.ControlLinks.ToList())
                link.RemoveParticipant(Parameter);
            _manager.ConfigManager.Write(db => db.DeletePresetGroup(Message));
            _manager.PresetSelectors.Remove(this);
            Parameter.RaiseDeleted();
            RaiseObjectDeleted();
        }

        #endregion

        #region Internal Members

        internal MSG.PresetGroup Message { get; private set; }

        /// <summary>
        /// The chosen preset; null when none is
        /// </summary>
        internal Preset SelectedPreset
        {
            get { return _selectedPreset; }
        }

        /// <summary>
        /// Chooses a preset (null for none): it becomes active, the one chosen before is turned off
        /// </summary>
        internal void Select(Preset preset)
        {
            if (preset == _selectedPreset || (preset != null && !_presets.Contains(preset)))
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Select", Name, preset == null ? "" : preset.Name);
            Preset previous = _selectedPreset;
            _selectedPreset = preset;
            writeSelectedIndex();
            if (preset != null)
                _manager.Activate(preset);
            if (previous != null)
                _manager.Deactivate(previous);
            Parameter.RaiseValueChanged();
        }

        /// <summary>
        /// The chosen preset as read from the file: the active one
        /// </summary>
        internal void ReadSelection()
        {
            _selectedPreset = _presets.FirstOrDefault(p => p.IsActive);
            Parameter.RaiseValueChanged();
        }

        /// <summary>
        /// The presets were moved: the chosen one's index is written again
        /// </summary>
        internal void PresetsMoved()
        {
            writeSelectedIndex();
            Parameter.RaiseValueChanged();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Keeps PresetGroup.SelectedIndex (DBManager has no call for it); -1 for none
        /// </summary>
        private void writeSelectedIndex()
        {
            int index = _selectedPreset == null ? -1 : _presets.IndexOf(_selectedPreset);
            if (Message.index == index)
                return;
            Message.index = index;
            string sql = "UPDATE PresetGroup SET SelectedIndex = " + index.ToString(CultureInfo.InvariantCulture) + " WHERE PresetGroupID = " + PresetGroupID.ToString(CultureInfo.InvariantCulture) + ";";
            _manager.ConfigManager.Write(db => { db.ExecuteSQL(sql); return sql; });
        }

        private void presets_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_selectedPreset != null && !_presets.Contains(_selectedPreset))
                _selectedPreset = null;
            Parameter.PresetsChanged();
            RaisePropertyChanged("CanAddPreset");
            RaisePropertyChanged("CanModifySelector");
        }

        #endregion
    }
}
