/*
 * Lets a control parameter take part in control links and presets. Link state lives in a
 * ControlLinkState. The ILinkParticipant members read and write Value as a level clamped to 0-1, a
 * bool or a selection index, converting from whatever type the value holds. Only parameters whose
 * control type is within the BOOLEAN to LEVEL range of ControlLinkType and which are not labels
 * are linkable. Presets keep values only of parameters that have a peripheral parameter and are
 * not commands.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A control's value in control links and presets
    /// </summary>
    public partial class ControlParameter : IControllable, ILinkParticipant
    {
        #region Constants

        /* ControlParameterTypeIDs: the command value, and the label, which no link moves. */
        private const uint COMMAND_VALUE = 2;
        private const uint LABEL = 5;

        #endregion

        #region Private Members

        private readonly ControlLinkState _linkState = new ControlLinkState();
        private bool _observesParent;

        #endregion

        #region Public Properties

        public Link ActiveLink
        {
            get { return _linkState.ActiveLink; }
        }

        public object Parent
        {
            get { return ParentControl; }
        }

        /// <summary>
        /// The control's name (the device's name goes before it where it is shown)
        /// </summary>
        public string Name
        {
            get
            {
                // The first read subscribes to the control's changes, so later renames raise Name
                // here.
                observeParent();
                return ParentControl.Name;
            }
        }

        public string ParentName
        {
            get { return string.Empty; }
        }

        public ObservableCollection<Link> ControlLinks
        {
            get { return _linkState.Links; }
        }

        public ControlLinkType LinkType
        {
            // Non-linkable parameters report NONE; the others cast their control type ID.
            get { return isLinkable() ? (ControlLinkType)_message.controlTypeId : ControlLinkType.NONE; }
        }

        #endregion

        #region Public Methods

        public bool CanCreateLink(IControllable controllable)
        {
            return LinkManager.CanJoin(this, controllable);
        }

        #endregion

        #region Internal Members

        internal uint ControlParameterID
        {
            get { return _message.controlParameterId; }
        }

        internal MSG.Device.ControlParameter Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Presets keep its value: it has a peripheral parameter and is no command
        /// </summary>
        internal bool IsStoredInPresets
        {
            get { return _message.peripheralParameterId != 0 && _message.controlParameterTypeId != COMMAND_VALUE; }
        }

        /// <summary>
        /// Takes a value a preset stored
        /// </summary>
        internal void ApplyPresetValue(string value)
        {
            // A null value leaves the current value as it is.
            if (value != null)
                Value = fromString(value);
        }

        #endregion

        #region Private Methods

        private bool isLinkable()
        {
            return _message.controlParameterTypeId != LABEL && _message.controlTypeId >= (uint)ControlLinkType.BOOLEAN && _message.controlTypeId <= (uint)ControlLinkType.LEVEL;
        }

        private void observeParent()
        {
            if (_observesParent)
                return;
            // The flag keeps the handler from being attached more than once.
            _observesParent = true;
            ((INotifyPropertyChanged)ParentControl).PropertyChanged += parentControl_PropertyChanged;
        }

        private void parentControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
                RaisePropertyChanged("Name");
        }

        private float level()
        {
            // Values that are not floats are converted: an int 2 gives 2, and a bool true gives 1.
            return Value is float ? (float)Value : Convert.ToSingle(Value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region ILinkParticipant

        bool ILinkParticipant.IsLinkable
        {
            get { return isLinkable(); }
        }

        ObservableObject ILinkParticipant.Owner
        {
            get { return ParentControl; }
        }

        string ILinkParticipant.ValuePropertyName
        {
            get { return "Value"; }
        }

        float ILinkParticipant.LinkLevel
        {
            // Clamped to 0-1 both ways: a level of 1.7 reads as 1, and setting -0.2 stores 0.
            get { return Math.Max(0, Math.Min(1, level())); }
            set { Value = Math.Max(0, Math.Min(1, value)); }
        }

        bool ILinkParticipant.LinkBoolean
        {
            // Values that are not bools count as true when their level is nonzero.
            get { return Value is bool ? (bool)Value : level() != 0; }
            set { Value = value; }
        }

        int ILinkParticipant.LinkSelection
        {
            // Values that are not ints are rounded with Math.Round's default to-even rule, so 2.5
            // gives 2 and 3.5 gives 4.
            get { return Value is int ? (int)Value : (int)Math.Round(level()); }
            set { Value = value; }
        }

        bool ILinkParticipant.IsCommandAsserted
        {
            get { return Value is bool && (bool)Value; }
        }

        /// <summary>
        /// A command value is pulsed
        /// </summary>
        void ILinkParticipant.FireCommand()
        {
            // From false, the two assignments make two changes, each raised and, with a peripheral
            // parameter, each written.
            Value = true;
            Value = false;
        }

        int ILinkParticipant.SelectionCount
        {
            // A dynamic selector has no fixed choices, so it offers none.
            get { return IsDynamicSelector ? 0 : ParentControl.ControlSelections.Count; }
        }

        string ILinkParticipant.SelectionName(int index)
        {
            // An index past the last choice gives null.
            return index < ParentControl.ControlSelections.Count ? ParentControl.ControlSelections[index].Name : null;
        }

        bool ILinkParticipant.RefreshActiveLink()
        {
            // Nothing is raised when the link state reports no change; the result tells the caller
            // whether it changed.
            if (!_linkState.Refresh())
                return false;
            RaisePropertyChanged("ActiveLink");
            return true;
        }

        #endregion
    }
}
