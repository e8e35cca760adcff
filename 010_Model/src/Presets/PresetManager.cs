using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The presets and preset selectors of the configuration, or of one room processor, and which of them are active in
    /// what priority
    /// </summary>
    public partial class PresetManager : ObservableObject
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "PresetManager";
        private const string BASELINE_NAME = "Baseline";

        /* Parameter types no preset keeps (paging and room-combining state), as DBManager.AddECMParametersToPreset leaves them out. */
        private static readonly uint[] UNSTORED_PARAMETER_TYPES = { 564, 569, 590, 626, 630, 631, 632 };

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly PresetList _booleanPresets = new PresetList(PresetType.Boolean, null);
        private readonly PresetList _commandPresets = new PresetList(PresetType.Command, null);
        private readonly PresetSelectorList _presetSelectors = new PresetSelectorList();
        private readonly PresetList _activePresets = new PresetList();
        private Preset _baselinePreset;

        #endregion

        #region Constructor

        /// <summary>
        /// The configuration's own manager (roomProcessor null), or the manager of a room processor block's presets
        /// </summary>
        internal PresetManager(ConfigManager configManager, Block roomProcessor)
            : base(false)
        {
            _configManager = configManager;
            RoomProcessor = roomProcessor;
            if (roomProcessor == null)
                configManager.Blocks.CollectionChanged += blocks_CollectionChanged;
            else
                configManager.AddRoomPresetManager(this);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The preset that holds every block and link, always active at the lowest priority; null for a room processor's manager
        /// </summary>
        public Preset BaselinePreset
        {
            get { return _baselinePreset; }
            private set { _baselinePreset = value; RaisePropertyChanged("BaselinePreset"); }
        }

        /// <summary>
        /// The toggle presets (Boolean and Toggle types), the baseline first
        /// </summary>
        public PresetList BooleanPresets
        {
            get { return _booleanPresets; }
        }

        public PresetList CommandPresets
        {
            get { return _commandPresets; }
        }

        public PresetSelectorList PresetSelectors
        {
            get { return _presetSelectors; }
        }

        /// <summary>
        /// The active presets, the highest priority first
        /// </summary>
        public PresetList ActivePresets
        {
            get { return _activePresets; }
        }

        /// <summary>
        /// The room processor whose presets these are; null for the configuration's own
        /// </summary>
        public BlockRoomProcessor ParentRoomProcessor
        {
            get { return RoomProcessor as BlockRoomProcessor; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates an empty preset at the end of the list of its type (a selector preset in the selector of presetGroupID)
        /// </summary>
        public Preset CreatePreset(PresetType presetType, uint presetGroupID, bool readOnly, bool roomControl)
        {
            PresetList list = listOf(presetType, presetGroupID);
            if (list == null)
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "CreatePreset", "No preset selector " + presetGroupID);
            if (list.Selector != null && !list.Selector.CanAddPreset)
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "CreatePreset", list.Selector.Name, ElsalixException.Cause.CantAddPresetToSelector);
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "CreatePreset", presetType.ToString(), presetGroupID.ToString(CultureInfo.InvariantCulture));
            MSG.Preset message = null;
            _configManager.Write(db =>
            {
                message = db.CreatePreset((MSG.Preset.PresetType)presetType, list.Selector == null ? 0 : presetGroupID, list.Count, RoomProcessorID, readOnly, roomControl);
                return message.sql;
            });
            if (message == null)
                return null;
            bool active = message.priority > 0;
            message.priority = 0;
            Preset preset = new Preset(this, message, list);
            list.Add(preset);
            if (active)
                Activate(preset);
            return preset;
        }

        /// <summary>
        /// Creates an empty preset selector
        /// </summary>
        public PresetSelector CreateSelector()
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "CreateSelector", "", "");
            MSG.PresetGroup message = null;
            _configManager.Write(db =>
            {
                message = db.CreatePresetGroup(RoomProcessorID);
                return message.sql;
            });
            if (message == null)
                return null;
            message.index = -1;
            PresetSelector selector = new PresetSelector(this, message);
            _presetSelectors.Add(selector);
            return selector;
        }

        /// <summary>
        /// Moves a preset to another list of the manager (toggle, command or a selector's), taking that list's type; it is turned off first
        /// </summary>
        public void MovePresetToGroup(Preset preset, PresetList targetList)
        {
            if (preset == null || targetList == null || preset.IsReadOnly || preset.ParentList == targetList || !ownsList(targetList))
                return;
            if (targetList.Selector != null && !targetList.Selector.CanAddPreset)
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "MovePresetToGroup", targetList.Selector.Name, ElsalixException.Cause.CantAddPresetToSelector);
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "MovePresetToGroup", preset.Name, targetList.ListType.ToString());
            TurnOff(preset);
            PresetList sourceList = preset.ParentList;
            sourceList.Remove(preset);
            Resequence(sourceList);
            preset.SetList(targetList, targetList.Count);
            targetList.Add(preset);
        }

        #endregion

        #region Internal Members

        internal ConfigManager ConfigManager
        {
            get { return _configManager; }
        }

        /// <summary>
        /// The room processor block whose presets these are; null for the configuration's own
        /// </summary>
        internal Block RoomProcessor { get; private set; }

        internal uint RoomProcessorID
        {
            get { return RoomProcessor == null ? 0 : RoomProcessor.BlockID; }
        }

        internal IEnumerable<Preset> AllPresets
        {
            get { return _booleanPresets.Concat(_commandPresets).Concat(_presetSelectors.SelectMany(s => s.Presets)); }
        }

        /// <summary>
        /// The active preset of highest priority in a list
        /// </summary>
        internal static Preset FindActivePreset(IEnumerable<Preset> presets)
        {
            return presets.Where(p => p.IsActive).OrderByDescending(p => p.Priority).FirstOrDefault();
        }

        /// <summary>
        /// The active preset that sets a block, control or link
        /// </summary>
        internal static Preset ActivePresetOf(object member)
        {
            if (member is Block)
                return ((Block)member).ActivePreset;
            if (member is Control)
                return ((Control)member).ActivePreset;
            if (member is Link)
                return ((Link)member).ActivePreset;
            return null;
        }

        /// <summary>
        /// The parameters of a block and its child blocks whose values a preset keeps
        /// </summary>
        internal static IEnumerable<Parameter> StoredParameters(Block block)
        {
            return block.Parameters.Concat(block.ChildBlocks.SelectMany(StoredParameters))
                .Where(p => !p.Message.readOnly && !UNSTORED_PARAMETER_TYPES.Contains(p.Message.parameterTypeID));
        }

        /// <summary>
        /// A value as the configuration file keeps it (a number, or true and false)
        /// </summary>
        internal static bool TryParseValue(string text, out float value)
        {
            value = 0;
            if (string.IsNullOrEmpty(text))
                return false;
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return true;
            bool flag;
            if (!bool.TryParse(text, out flag))
                return false;
            value = flag ? 1 : 0;
            return true;
        }

        /// <summary>
        /// Turns a preset off: its selector chooses none, or it is deactivated
        /// </summary>
        internal void TurnOff(Preset preset)
        {
            if (preset.Selector != null && preset.Selector.SelectedPreset == preset)
                preset.Selector.Select(null);
            else
                Deactivate(preset);
        }

        /// <summary>
        /// Makes a preset the active one of highest priority and puts its values into its members
        /// </summary>
        internal void Activate(Preset preset)
        {
            if (preset.Type == PresetType.Command)
                return;
            if (preset.IsActive)
            {
                preset.ApplyWhereActive();
                return;
            }
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Activate", preset.Name, "");
            Dictionary<object, Preset> before = activePresetsOf(preset);
            uint top = _activePresets.Count == 0 ? 0 : _activePresets.Max(p => p.Priority);
            preset.SetPriority(top + 1);
            _activePresets.Insert(0, preset);
            applyChanges(before);
        }

        /// <summary>
        /// Turns a preset off; its members take the values of the active preset that now sets them
        /// </summary>
        internal void Deactivate(Preset preset)
        {
            if (!preset.IsActive || preset.IsBaseline)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Deactivate", preset.Name, "");
            Dictionary<object, Preset> before = activePresetsOf(preset);
            uint priority = preset.Priority;
            preset.SetPriority(0);
            _activePresets.Remove(preset);
            foreach (Preset other in _activePresets.Where(p => p.Priority > priority).ToList())
                other.SetPriority(other.Priority - 1);
            applyChanges(before);
        }

        /// <summary>
        /// Gives a preset another priority: 0 turns it off, others move it among the active presets (above the baseline)
        /// </summary>
        internal void MovePriority(Preset preset, uint priority)
        {
            if (preset.Priority == priority || preset.IsBaseline)
                return;
            if (priority == 0)
            {
                TurnOff(preset);
                return;
            }
            if (!preset.IsActive)
            {
                if (preset.Selector != null)
                    preset.Selector.Select(preset);
                else
                    Activate(preset);
                if (!preset.IsActive)
                    return;
            }
            uint lowest = _baselinePreset != null && _baselinePreset.IsActive ? 2u : 1u;
            uint highest = _activePresets.Max(p => p.Priority);
            uint target = System.Math.Max(lowest, System.Math.Min(highest, priority));
            uint old = preset.Priority;
            if (target == old)
                return;
            Dictionary<object, Preset> before = activePresetsOf(preset);
            foreach (Preset other in _activePresets.Where(p => p != preset).ToList())
            {
                if (target < old && other.Priority >= target && other.Priority < old)
                    other.SetPriority(other.Priority + 1);
                else if (target > old && other.Priority <= target && other.Priority > old)
                    other.SetPriority(other.Priority - 1);
            }
            preset.SetPriority(target);
            sortActivePresets();
            applyChanges(before);
        }

        /// <summary>
        /// Writes each preset's place in its list
        /// </summary>
        internal void Resequence(PresetList list)
        {
            for (int i = 0; i < list.Count; i++)
                list[i].SetSequence(i);
            if (list.Selector != null)
                list.Selector.PresetsMoved();
        }

        /// <summary>
        /// Drops a deleted preset
        /// </summary>
        internal void Remove(Preset preset)
        {
            _activePresets.Remove(preset);
            PresetList list = preset.ParentList;
            if (list != null)
            {
                list.Remove(preset);
                Resequence(list);
            }
        }

        /// <summary>
        /// Builds the selectors and presets read from the configuration file, with their members
        /// </summary>
        internal void Read(IEnumerable<MSG.PresetGroup> groups, IEnumerable<MSG.Preset> presets, IDictionary<uint, Block> blocks,
            IDictionary<uint, Control> controls, Dictionary<uint, Dictionary<uint, string>> controlValues)
        {
            foreach (MSG.PresetGroup group in groups)
                _presetSelectors.Add(new PresetSelector(this, group));
            List<MSG.Preset> messages = presets.OrderBy(p => p.sequence).ToList();
            MSG.Preset baseline = RoomProcessor == null ? findBaseline(messages) : null;
            foreach (MSG.Preset message in messages)
            {
                PresetList list = message == baseline ? _booleanPresets : listOf((PresetType)message.type, message.presetGroupId) ?? _booleanPresets;
                Preset preset = new Preset(this, message, list);
                if (message == baseline)
                    list.Insert(0, preset);
                else
                    list.Add(preset);
                preset.ReadMembers(blocks, controls, controlValues);
                if (message == baseline)
                    BaselinePreset = preset;
            }
            foreach (Preset preset in AllPresets.Where(p => p.IsActive).OrderByDescending(p => p.Priority))
                _activePresets.Add(preset);
            foreach (PresetSelector selector in _presetSelectors)
                selector.ReadSelection();
        }

        /// <summary>
        /// A configuration without a baseline preset gets one holding all its blocks and links
        /// </summary>
        internal void EnsureBaseline()
        {
            if (RoomProcessor != null || _baselinePreset != null)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "EnsureBaseline", "", "");
            MSG.Preset message = null;
            _configManager.Write(db =>
            {
                message = db.CreatePreset(MSG.Preset.PresetType.Boolean, 0, 0, 0, true, false);
                message.name = BASELINE_NAME;
                return message.sql + db.UpdatePreset(message);
            });
            if (message == null)
                return;
            Preset baseline = new Preset(this, message, _booleanPresets);
            _booleanPresets.Insert(0, baseline);
            BaselinePreset = baseline;
            foreach (Preset other in _activePresets.ToList())
                other.SetPriority(other.Priority + 1);
            baseline.SetPriority(1);
            _activePresets.Add(baseline);
            baseline.AddBlocks(_configManager.Blocks);
            foreach (Link link in _configManager.LinkManager.Links.ToList())
                baseline.AddLink(link);
        }

        /// <summary>
        /// Lets everything go when the configuration closes
        /// </summary>
        internal void Clear()
        {
            foreach (Preset preset in AllPresets.ToList())
                preset.Release();
            _activePresets.Clear();
            _booleanPresets.Clear();
            _commandPresets.Clear();
            _presetSelectors.Clear();
            BaselinePreset = null;
        }

        #endregion

        #region Private Methods

        private PresetList listOf(PresetType presetType, uint presetGroupID)
        {
            switch (presetType)
            {
                case PresetType.Command:
                    return _commandPresets;
                case PresetType.Selector:
                    PresetSelector selector = _presetSelectors[presetGroupID];
                    return selector == null ? null : selector.Presets;
                default:
                    return _booleanPresets;
            }
        }

        private bool ownsList(PresetList list)
        {
            return list == _booleanPresets || list == _commandPresets || _presetSelectors.Any(s => s.Presets == list);
        }

        private static MSG.Preset findBaseline(List<MSG.Preset> messages)
        {
            IEnumerable<MSG.Preset> candidates = messages.Where(m => m.readOnly && !m.roomControl && m.roomProcId == 0 && m.presetGroupId == 0);
            return candidates.FirstOrDefault(m => m.presetId == 1) ?? candidates.FirstOrDefault();
        }

        /// <summary>
        /// The active preset of each member of a preset, before a change of activation
        /// </summary>
        private static Dictionary<object, Preset> activePresetsOf(Preset preset)
        {
            Dictionary<object, Preset> members = new Dictionary<object, Preset>();
            foreach (object member in preset.Members)
                members[member] = ActivePresetOf(member);
            return members;
        }

        /// <summary>
        /// Members whose active preset changed take its values, and tell their observers
        /// </summary>
        private static void applyChanges(Dictionary<object, Preset> before)
        {
            foreach (KeyValuePair<object, Preset> member in before)
            {
                Preset active = ActivePresetOf(member.Key);
                if (active != member.Value && active != null)
                    active.Apply(member.Key);
                raiseActivePresetChanged(member.Key);
            }
        }

        private static void raiseActivePresetChanged(object member)
        {
            if (member is Block)
                ((Block)member).RaiseActivePresetChanged();
            else if (member is Control)
                ((Control)member).RaiseActivePresetChanged();
            else if (member is Link)
                ((Link)member).RaiseActivePresetChanged();
        }

        private void sortActivePresets()
        {
            List<Preset> sorted = _activePresets.OrderByDescending(p => p.Priority).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int index = _activePresets.IndexOf(sorted[i]);
                if (index != i)
                    _activePresets.Move(index, i);
            }
        }

        /// <summary>
        /// A block placed on the workspace joins the baseline preset
        /// </summary>
        private void blocks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add || e.NewItems == null || _baselinePreset == null || _configManager.IsReading)
                return;
            BlockList blocks = new BlockList();
            foreach (Block block in e.NewItems)
                blocks.Add(block);
            _baselinePreset.AddBlocks(blocks);
        }

        #endregion
    }
}
