/*
 * Mirrors a Link for one controllable: its name, its priority and whether it is the controllable's
 * active link. Observers on both the link and the controllable keep these values current, and a
 * change in priority is also raised as LinkPriorityChanged. IsMatch compares by reference against
 * the wrapped link.
 */
using System;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.VelveTia.MVVM;


namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class LinkReference_VM : ViewModelBase, IMatchable
    {
        #region Fields

        private IControllable _controllable;
        private Link _link;
        private string _linkName;
        private bool _activeInLink;
        private uint _linkPriority;


        protected PropertyObserver<Link> _observerLink;
        protected PropertyObserver<IControllable> _observerControllable;

        #endregion

        #region Events
        
        public event LinkPriorityChangedEventHandler LinkPriorityChanged;

        #endregion  // Events


        #region Ctor

        /// <summary>
        /// Both arguments are dereferenced at once, so neither may be null. The values are copied
        /// before the observers are registered, and no handler can be attached yet, so any priority
        /// event raised here reaches no one.
        /// </summary>
        public LinkReference_VM(IControllable iControllable, Link link)
        {
            _linkName = string.Empty;

            _link = link;
            _controllable = iControllable;

            ActiveInLink = _link == _controllable.ActiveLink;
            LinkName = _link.Name;
            LinkPriority = _link.Priority;

            _observerLink = new PropertyObserver<Link>(_link)
                .RegisterHandler(n => n.Name, n => LinkName = n.Name)
                .RegisterHandler(n => n.Priority, n => LinkPriority = n.Priority);

            // Re-evaluates ActiveInLink whenever the controllable's active link changes, so only
            // the reference that is currently active shows true.
            _observerControllable
                = new PropertyObserver<IControllable>(_controllable)
                .RegisterHandler(n => n.ActiveLink, n => ActiveInLink = _link == n.ActiveLink);
        }

        #endregion

        #region Properties

        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
        }

        public Link Link
        {
            get { return _link; }
        }

        public string LinkName
        {
            get { return _linkName; }
            set
            {
                if (value != _linkName)
                {
                    _linkName = value;
                    RaisePropertyChanged("LinkName");
                }
            }
        }

        public bool ActiveInLink
        {
            get { return _activeInLink; }
            set
            {
                if (value != _activeInLink)
                {
                    _activeInLink = value;
                    RaisePropertyChanged("ActiveInLink");
                }
            }
        }

        public uint LinkPriority
        {
            get { return _linkPriority; }
            set
            {
                // The event fires only on a real change. A link priority of 0 equals the uint
                // default, so it raises nothing during construction.
                if (value != _linkPriority)
                {
                    _linkPriority = value;
                    RaisePropertyChanged("LinkPriority");
                    OnLinkPriorityChanged(new EventArgs());
                }
            }
        }

        #endregion  // Properties


        #region Interface

        /// <summary>
        /// This overload and the object overload both compare references; this one takes a Link.
        /// </summary>
        public bool IsMatch(Link link)
        {
            if (_link != link) return false;
            return true;
        }

        private void OnLinkPriorityChanged(EventArgs e)
        {
            if (LinkPriorityChanged != null)
                LinkPriorityChanged(this, e);
        }

        #endregion // Interface


        #region IMatchable Members

        public bool IsMatch(object link)
        {
            if (_link != link) return false;
            return true;
        }

        #endregion
    }
}
