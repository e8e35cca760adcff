/*
 * Wraps a Link with an editable name and a TakeAction flag. The name stays in step in both
 * directions: an observer copies the link's name into LinkName, and the LinkName setter writes
 * back to Link.Name.
 */
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;


namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class LinkAction_VM : ViewModelBase
    {
        #region Fields

        private Link _link;
        private string _linkName;
        private bool _takeAction;

        protected PropertyObserver<Link> _observerLink;
        private readonly PropertyObserver<Framework_VM> _observerFramework;
        private readonly PropertyObserver<UserPreferences_VM> _observerUserPrefs;

        #endregion


        #region Ctor

        public LinkAction_VM(Link link)
            :this(link, false)
        {

        }

        /// <summary>
        /// TakeAction starts at the given default, and false through the one-argument constructor.
        /// With a null link the name stays empty and no observer is created.
        /// </summary>
        public LinkAction_VM(Link link, bool defaultTakeAction)
        {
            _linkName = string.Empty;

            _link = link;
            _takeAction = defaultTakeAction;

            if (link != null)
            {
                LinkName = _link.Name;

                // The observer is kept in a field so it stays alive and keeps reacting to renames
                // on the link.
                _observerLink = new PropertyObserver<Link>(_link)
                    .RegisterHandler(n => n.Name, n => LinkName = n.Name);
            }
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
                // Because of this equality check, the write-back to Link.Name and the observer's
                // copy back into LinkName stop after one round, so they do not loop.
                if (value != _linkName)
                {
                    _linkName = value;
                    RaisePropertyChanged("LinkName");
                    if (Link != null)
                        Link.Name = _linkName;
                }
            }
        }

        public bool TakeAction
        {
            get { return _takeAction; }
            set
            {
                if (value != _takeAction)
                {
                    _takeAction = value;
                    RaisePropertyChanged("TakeAction");
                }
            }
        }

        #endregion

    }
}
