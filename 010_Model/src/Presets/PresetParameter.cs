/*
 * A preset's value that links and the user interface can drive, one of four kinds given by the
 * ACTIVE to SCRATCHPAD_RESET constants. Reads come from _value, but writes never store anything
 * here: every setter, the link conversions and FireCommand all go through Value to
 * ParentPreset.OnParameterSet. The stored value changes only through SetValue. Link membership and
 * the active link are kept in a ControlLinkState.
 */
using System.Collections.ObjectModel;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A controllable value of a preset: whether it is active, its recall command, and its scratchpad's enable and reset
    /// </summary>
    public class PresetParameter : ObservableObject, ILinkParticipant
    {
        #region Constants

        /* What the parameter is, as the configuration file's PresetInLink.PresetLinkTypeID keeps it. */
        internal const uint ACTIVE = 1;
        /// <summary>
        /// ASSERT and SCRATCHPAD_RESET are commands (IsCommand), so links see them as COMMAND;
        /// ACTIVE and SCRATCHPAD_ENABLED are seen as BOOLEAN.
        /// </summary>
        internal const uint ASSERT = 2;
        internal const uint SCRATCHPAD_ENABLED = 3;
        internal const uint SCRATCHPAD_RESET = 4;

        #endregion

        #region Private Members

        /// <summary>
        /// Holds this parameter's links; RefreshActiveLink reads it again to learn whether the
        /// active link changed.
        /// </summary>
        private readonly ControlLinkState _linkState = new ControlLinkState();
        private readonly string _name;
        private int _value;

        #endregion

        #region Constructor

        internal PresetParameter(Preset parentPreset, uint presetLinkTypeID, string name)
            : base(false)
        {
            ParentPreset = parentPreset;
            PresetLinkTypeID = presetLinkTypeID;
            _name = name;
        }

        #endregion

        #region Public Properties

        public Preset ParentPreset { get; private set; }

        /// <summary>
        /// 1 or 0; setting 1 on a command (recall, scratchpad reset) gives the command
        /// </summary>
        public int Value
        {
            get { return _value; }
            // The setter does not keep the value; what Value then reads depends on whether the
            // preset calls SetValue.
            set { ParentPreset.OnParameterSet(this, value); }
        }

        public string Name
        {
            get { return _name; }
        }

        public object Parent
        {
            get { return ParentPreset; }
        }

        public string ParentName
        {
            get { return ParentPreset.Name; }
        }

        public Link ActiveLink
        {
            get { return _linkState.ActiveLink; }
        }

        public ObservableCollection<Link> ControlLinks
        {
            get { return _linkState.Links; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsDynamicSelector
        {
            get { return false; }
        }

        /// <summary>
        /// Links are typed by IsCommand alone, so a command preset's ACTIVE parameter is still
        /// BOOLEAN here; IsLinkable is what keeps it out of links.
        /// </summary>
        public ControlLinkType LinkType
        {
            get { return IsCommand ? ControlLinkType.COMMAND : ControlLinkType.BOOLEAN; }
        }

        #endregion

        #region Public Methods

        public bool CanCreateLink(IControllable controllable)
        {
            return LinkManager.CanJoin(this, controllable);
        }

        #endregion

        #region Internal Members

        internal uint PresetLinkTypeID { get; private set; }

        internal bool IsCommand
        {
            get { return PresetLinkTypeID == ASSERT || PresetLinkTypeID == SCRATCHPAD_RESET; }
        }

        /// <summary>
        /// Keeps a value the preset decided on; force tells the observers even when it did not change
        /// </summary>
        internal void SetValue(int value, bool force)
        {
            // With force true, observers hear of Value even when it is unchanged, e.g. 1 set again
            // over 1.
            if (_value != value || force)
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        internal void RaiseParentNameChanged()
        {
            RaisePropertyChanged("ParentName");
        }

        internal void RaiseDeleted()
        {
            RaiseObjectDeleted();
        }

        #endregion

        #region ILinkParticipant

        bool ILinkParticipant.IsLinkable
        {
            /* A command preset is never active: only its recall can be linked. */
            get { return !(PresetLinkTypeID == ACTIVE && ParentPreset.Type == PresetType.Command); }
        }

        ObservableObject ILinkParticipant.Owner
        {
            get { return ParentPreset; }
        }

        string ILinkParticipant.ValuePropertyName
        {
            get { return "Value"; }
        }

        float ILinkParticipant.LinkLevel
        {
            get { return _value; }
            // Levels are cut at one half: 0.4 gives 0, 0.5 gives 1, and a negative level gives 0.
            set { Value = value >= 0.5f ? 1 : 0; }
        }

        bool ILinkParticipant.LinkBoolean
        {
            get { return _value != 0; }
            set { Value = value ? 1 : 0; }
        }

        int ILinkParticipant.LinkSelection
        {
            get { return _value; }
            // Unlike the level and boolean setters, a selection is passed on as it is, so 2
            // reaches the preset as 2.
            set { Value = value; }
        }

        bool ILinkParticipant.IsCommandAsserted
        {
            get { return _value != 0; }
        }

        void ILinkParticipant.FireCommand()
        {
            // Firing is a set of 1 through Value, so the preset handles it the same way as a user
            // setting 1.
            Value = 1;
        }

        int ILinkParticipant.SelectionCount
        {
            get { return 0; }
        }

        string ILinkParticipant.SelectionName(int index)
        {
            return null;
        }

        bool ILinkParticipant.RefreshActiveLink()
        {
            // No ActiveLink notice is raised when Refresh reports no change, and the caller gets
            // false.
            if (!_linkState.Refresh())
                return false;
            RaisePropertyChanged("ActiveLink");
            return true;
        }

        #endregion
    }
}
