/*
 * Exposes a preset selector's choice as a linkable control value, with the index of the chosen
 * preset as the value and the preset count standing for no choice. Reads go straight to the
 * selector's Presets and SelectedPreset, and writes go through its Select method. The internal
 * Raise methods and PresetsChanged push the selector's changes out to bindings and links. The
 * explicit ILinkParticipant members map the level, selection and boolean views of a link onto that
 * same Value.
 */
using System.Collections.ObjectModel;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The controllable selection of a preset selector: the index of its chosen preset, or the count of its presets for none
    /// </summary>
    public class PresetSelectorParameter : ObservableObject, ILinkParticipant
    {
        #region Private Members

        /// <summary>
        /// Holds this parameter's control links and which of them is active; ActiveLink,
        /// ControlLinks and RefreshActiveLink all read it.
        /// </summary>
        private readonly ControlLinkState _linkState = new ControlLinkState();

        #endregion

        #region Constructor

        internal PresetSelectorParameter(PresetSelector selector)
            : base(false)
        {
            Selector = selector;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The index of the chosen preset; the count of presets when none is chosen
        /// </summary>
        public int Value
        {
            get
            {
                // IndexOf gives -1 for a selected preset that is no longer in the list, so that
                // case counts as no choice. With 3 presets and none chosen, Value is 3; with the
                // second one chosen, it is 1.
                int index = Selector.SelectedPreset == null ? -1 : Selector.Presets.IndexOf(Selector.SelectedPreset);
                return index < 0 ? Selector.Presets.Count : index;
            }
            // Any index outside 0 to Count-1, including the no-choice value Count itself, selects
            // null, so writing back what the getter returned gives the same state.
            set { Selector.Select(value >= 0 && value < Selector.Presets.Count ? Selector.Presets[value] : null); }
        }

        public string Name
        {
            get { return Selector.Name; }
        }

        public object Parent
        {
            get { return Selector; }
        }

        public string ParentName
        {
            get { return string.Empty; }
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

        public ControlLinkType LinkType
        {
            get { return ControlLinkType.SELECTOR; }
        }

        #endregion

        #region Public Methods

        public bool CanCreateLink(IControllable controllable)
        {
            return LinkManager.CanJoin(this, controllable);
        }

        #endregion

        #region Internal Members

        internal PresetSelector Selector { get; private set; }

        internal void RaiseValueChanged()
        {
            RaisePropertyChanged("Value");
        }

        internal void RaiseNameChanged()
        {
            RaisePropertyChanged("Name");
        }

        /// <summary>
        /// The selector's presets changed: its selector links need an item for each
        /// </summary>
        internal void PresetsChanged()
        {
            foreach (Link link in _linkState.Links)
            {
                // Only selector links keep items for each preset; other kinds of link in the list
                // are passed over.
                SelectorLink selectorLink = link as SelectorLink;
                if (selectorLink != null)
                    selectorLink.EnsureItems(this);
            }
            // The chosen preset's index can shift when presets are added or removed, so Value is
            // raised even when the selection stays the same.
            RaiseValueChanged();
        }

        internal void RaiseDeleted()
        {
            RaiseObjectDeleted();
        }

        #endregion

        #region ILinkParticipant

        bool ILinkParticipant.IsLinkable
        {
            get { return true; }
        }

        ObservableObject ILinkParticipant.Owner
        {
            get { return Selector; }
        }

        string ILinkParticipant.ValuePropertyName
        {
            get { return "Value"; }
        }

        float ILinkParticipant.LinkLevel
        {
            get { return Value; }
            // The level is truncated toward zero: 2.7 selects index 2, and a level at or past the
            // preset count clears the selection.
            set { Value = (int)value; }
        }

        bool ILinkParticipant.LinkBoolean
        {
            get { return Selector.SelectedPreset != null; }
            set { }
        }

        int ILinkParticipant.LinkSelection
        {
            get { return Value; }
            set { Value = value; }
        }

        bool ILinkParticipant.IsCommandAsserted
        {
            get { return false; }
        }

        void ILinkParticipant.FireCommand()
        {
        }

        int ILinkParticipant.SelectionCount
        {
            get { return Selector.Presets.Count; }
        }

        string ILinkParticipant.SelectionName(int index)
        {
            // An index at the count, which is Value's no-choice position, gets a null name.
            return index < Selector.Presets.Count ? Selector.Presets[index].Name : null;
        }

        bool ILinkParticipant.RefreshActiveLink()
        {
            // Refresh reports whether the active link changed, and ActiveLink is raised only then;
            // the caller learns the same from the result.
            if (!_linkState.Refresh())
                return false;
            RaisePropertyChanged("ActiveLink");
            return true;
        }

        #endregion
    }
}
