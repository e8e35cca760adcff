/*
 * Lets a block parameter take part in control links by mapping its value onto each link kind. A
 * level goes through RatioValue, a boolean and a command through zero or non-zero, and a selection
 * as an offset from Min. Writes go through RealValue, which the link interface also names as the
 * value property. ParentName starts listening to the parent block's PropertyChanged the first time
 * it is read, so later renames raise ParentName again.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block parameter in control links: its value seen as a level, a boolean, a selection or a command
    /// </summary>
    public partial class Parameter : IControllable, ILinkParticipant
    {
        #region Private Members

        private readonly ControlLinkState _linkState = new ControlLinkState();
        private bool _observesParent;

        #endregion

        #region Public Properties

        /// <summary>
        /// The active link of highest priority it is in; it sets the parameter's value
        /// </summary>
        public Link ActiveLink
        {
            get { return _linkState.ActiveLink; }
        }

        public object Parent
        {
            get { return ParentBlock; }
        }

        public string ParentName
        {
            get
            {
                observeParent();
                return ParentBlock == null ? string.Empty : ParentBlock.Name;
            }
        }

        public ObservableCollection<Link> ControlLinks
        {
            get { return _linkState.Links; }
        }

        public bool IsReadOnly
        {
            get { return Message.readOnly; }
        }

        public bool IsDynamicSelector
        {
            get { return false; }
        }

        public ControlLinkType LinkType
        {
            // controlTypeId is cast straight to ControlLinkType. A parameter not marked linkable
            // reports NONE.
            get { return Message.linkable ? (ControlLinkType)Message.controlTypeId : ControlLinkType.NONE; }
        }

        #endregion

        #region Public Methods

        public bool CanCreateLink(IControllable controllable)
        {
            return LinkManager.CanJoin(this, controllable);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A renamed block renames the parameter's parent for those who show it
        /// </summary>
        private void observeParent()
        {
            // The flag makes it subscribe only once. While the parent is null, it tries again on
            // the next read.
            if (_observesParent || ParentBlock == null)
                return;
            _observesParent = true;
            ((INotifyPropertyChanged)ParentBlock).PropertyChanged += parentBlock_PropertyChanged;
        }

        private void parentBlock_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
                RaisePropertyChanged("ParentName");
        }

        private float minimum()
        {
            return Convert.ToSingle(Min);
        }

        #endregion

        #region ILinkParticipant

        bool ILinkParticipant.IsLinkable
        {
            // Only control types from BOOLEAN to LEVEL, in the enum's numbering, count as
            // linkable.
            get { return Message.linkable && Message.controlTypeId >= (uint)ControlLinkType.BOOLEAN && Message.controlTypeId <= (uint)ControlLinkType.LEVEL; }
        }

        ObservableObject ILinkParticipant.Owner
        {
            get { return ParentBlock; }
        }

        string ILinkParticipant.ValuePropertyName
        {
            get { return "RealValue"; }
        }

        float ILinkParticipant.LinkLevel
        {
            get { return RatioValue; }
            set { RatioValue = value; }
        }

        /// <summary>
        /// Setting true writes 1 and false writes 0. Reading treats any non-zero value as true.
        /// </summary>
        bool ILinkParticipant.LinkBoolean
        {
            get { return FloatValue != 0; }
            set { RealValue = value ? 1f : 0f; }
        }

        int ILinkParticipant.LinkSelection
        {
            // A selection is the value counted from Min and rounded. With Min 1 and value 3 the
            // selection is 2, and setting 2 writes 3.
            get { return (int)Math.Round(FloatValue - minimum()); }
            set { RealValue = minimum() + value; }
        }

        bool ILinkParticipant.IsCommandAsserted
        {
            get { return FloatValue != 0; }
        }

        /// <summary>
        /// A command parameter is pulsed
        /// </summary>
        void ILinkParticipant.FireCommand()
        {
            // Writing 1 and then 0 leaves the parameter at 0 after it has passed through 1.
            RealValue = 1f;
            RealValue = 0f;
        }

        int ILinkParticipant.SelectionCount
        {
            // Counts the whole steps from Min to Max, both ends included. Min 0 and Max 3 give 4,
            // and a Max below Min gives 0 through Math.Max.
            get { return Math.Max(0, (int)Math.Round(Convert.ToSingle(Max) - minimum()) + 1); }
        }

        string ILinkParticipant.SelectionName(int index)
        {
            return null;
        }

        bool ILinkParticipant.RefreshActiveLink()
        {
            // ActiveLink is raised only when the link state reports a change, and the return value
            // passes that on.
            if (!_linkState.Refresh())
                return false;
            RaisePropertyChanged("ActiveLink");
            return true;
        }

        #endregion
    }
}
