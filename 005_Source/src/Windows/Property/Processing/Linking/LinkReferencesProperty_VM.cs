/*
 * Property-window view-model listing the links that control one IControllable. LinkRefVMs wraps
 * the controllable's ControlLinks and creates a LinkReference_VM for each link. Each of those has
 * its LinkPriorityChanged subscribed, so a priority change on any link is re-raised from this
 * object with this object as sender. The window title follows the participant name through an
 * observer. IsMatch treats two instances as the same window only when they refer to the same
 * controllable.
 */
using System.Collections.ObjectModel;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    public class LinkReferencesProperty_VM : BaseProperty_VM
    {
#region Fields

        private VelveTia.MVVM.PropertyObserver<ParticipantName_VM> _observerParticipantName;
        private IControllable _iControllable;

#endregion Fields

        public event LinkPriorityChangedEventHandler LinkPriorityChanged;

        public LinkReferencesProperty_VM(IControllable iControllable) : base (WINDOW_OWNER.PROCESSING)
        {
            _iControllable = iControllable;

            // The cast throws InvalidCastException unless ControlLinks is an
            // ObservableCollection<Link>.
            LinkRefVMs = new Collection_VM<Link>((System.Collections.ObjectModel.ObservableCollection<Link>)_iControllable.ControlLinks, createLinkRefVM, false);

            ParticipantNameVM = new ParticipantName_VM(_iControllable);
            // The title is set once here; the observer below keeps it current when the participant
            // name changes.
            PropertyWindowTitle = ParticipantNameVM.ParticipantName;


#region Monitor for Changes from the VM Event Handlers
            _observerParticipantName = new VelveTia.MVVM.PropertyObserver<ParticipantName_VM>(ParticipantNameVM)
            .RegisterHandler(n => n.ParticipantName, n => { PropertyWindowTitle = n.ParticipantName; });
#endregion


            HelpTopicID = Constants.HelpConstants.CSHID_REFERENCE_UI_LINKSDIALOGBOX;
        }

        #region Methods
        private IMatchable createLinkRefVM(object modelObject)
        {
            LinkReference_VM linkRefVM = new LinkReference_VM((IControllable)_iControllable, (Link)modelObject);
            // Subscribed for every wrapper created, so priority changes from all listed links
            // reach this object.
            linkRefVM.LinkPriorityChanged += MonitoredLink_LinkPriorityChanged;
            return linkRefVM;
        }

        /// <summary>
        /// Passes the event args on unchanged, but the sender becomes this property view-model
        /// instead of the link wrapper.
        /// </summary>
        void MonitoredLink_LinkPriorityChanged(object sender, System.EventArgs e)
        {
            OnLinkPriorityChanged(e);
        }


        private void OnLinkPriorityChanged(System.EventArgs e)
        {
            // With no subscribers the change is simply dropped.
            if (LinkPriorityChanged != null)
            {
                // Raises the LinkPriorityChanged event
                LinkPriorityChanged(this, e);
            }
        }
        #endregion




        #region Public Members

        /// <summary>
        /// What we are controlling.
        /// </summary>
        public IControllable Controllable 
        {
            get { return _iControllable; }
        }

        public Collection_VM<Link> LinkRefVMs { get; private set; }

        public ParticipantName_VM ParticipantNameVM { get; set; }
        #endregion Public Members


        //used to determine if we are refreshing the existing window or must open a new window
        public override bool IsMatch(BaseProperty_VM basePropertyVM)
        {
            // The as cast yields null for null or for any other property type, which falls through
            // to false.
            LinkReferencesProperty_VM linkRefPropertyVM = basePropertyVM as LinkReferencesProperty_VM;
            if (linkRefPropertyVM != null)
            {
                //only match the same object
                if (this.Controllable != linkRefPropertyVM.Controllable)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }
    }
}
