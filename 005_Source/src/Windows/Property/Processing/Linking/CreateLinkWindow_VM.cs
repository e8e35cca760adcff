/*
 * Lets the user take a source control out of its current links, add it to existing links of a
 * target control, or create a new link joining both. The source's links are all offered for
 * removal. Only the target's links that will accept the source are offered for joining, and the
 * target's active link is flagged. When no target link accepts the source, creating a new link is
 * preselected, and a name for it is proposed by the link manager. The OK command then applies
 * every ticked action.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Pairs the control being linked with the control whose links it may join.
    /// </summary>
    public struct LinkSourceTarget { public IControllable Source; public IControllable Target; public LinkSourceTarget(IControllable source, IControllable target)
    {
        Source = source;
        Target = target;
    } }

    public class CreateLinkWindow_VM : OperationViewModelBase
    {
        #region Variables
        private LinkManager _linkManager;
        private IControllable _sourceParticipant;
        private IControllable _targetParticipant;
        private bool _createNewLink;
        RelayCommand _okCommand;
        RelayCommand _cancelCommand;
        #region Initalize
        public CreateLinkWindow_VM(LinkManager linkManager, LinkSourceTarget linkSourceTarget)
        {
            _linkManager = linkManager;
            _sourceParticipant = linkSourceTarget.Source;
            _targetParticipant = linkSourceTarget.Target;


            this.SourceLinkVMs = new ObservableCollection<LinkAction_VM>();
            this.TargetLinkVMs = new ObservableCollection<LinkAction_VM>();

            SourceNameVM = new ParticipantName_VM(_sourceParticipant);
            TargetNameVM = new ParticipantName_VM(_targetParticipant);
            PropertyWindowTitle = SourceNameVM.ParticipantName;

            populateSourceLinks();
            populateTargetLinks();

            // Defaults to creating a new link only when none of the target's links can take the
            // source.
            CreateNewLink = (this.TargetLinkVMs.Count == 0);

            // The proposed name is chosen by the link manager from the target's link type.
            NewLinkNameVM = new Name_VM(linkManager.getNextLinkName(_targetParticipant.LinkType));
        }
        #endregion
        #endregion

        #region Properties

        public ObservableCollection<LinkAction_VM> SourceLinkVMs
        { get; private set; }

        public ObservableCollection<LinkAction_VM> TargetLinkVMs
        { get; private set; }

        public Name_VM NewLinkNameVM
        { get; private set; }

        public ParticipantName_VM SourceNameVM { get; set; }

        public ParticipantName_VM TargetNameVM { get; set; }

        public bool CreateNewLink
        {
            get { return _createNewLink; }
            set
            {
                if (value != _createNewLink)
                {
                    _createNewLink = value;
                    this.RaisePropertyChanged("CreateNewLink");
                }
            }
        }
        #endregion

        #region Command

        public ICommand OK { get { return _okCommand ?? (_okCommand = new RelayCommand(doOK, canOK)); } }
        /// <summary>
        /// Runs in a fixed order: leave the ticked source links, join the ticked target links, then
        /// create the new link with the target first and the source second. A failure at any step
        /// is reported through GH.Oops, and the remaining steps are skipped.
        /// </summary>
        private void doOK()
        {
            try
            {
                foreach (LinkAction_VM vm in SourceLinkVMs)
                {
                    if (vm.TakeAction)
                        vm.Link.RemoveParticipant(_sourceParticipant);
                }

                foreach (LinkAction_VM vm in TargetLinkVMs)
                {
                    if (vm.TakeAction)
                        vm.Link.AddParticipant(_sourceParticipant);
                }

                // With an invalid name, link creation is skipped without any message, even though
                // canOK left the command enabled.
                if (CreateNewLink && NewLinkNameVM.NameValidationStatus == Common.VALIDATION_STATUS.VALID)
                {
                    List<IControllable> participants = new List<IControllable>();
                    participants.Add(_targetParticipant);
                    participants.Add(_sourceParticipant);
                    _linkManager.CreateLink(participants, NewLinkNameVM.Name);
                }
            }
            catch (Exception ex) { GH.Oops("ViewModel", "CreateLinkWindow_VM", "doOK", "", ex, OOPS.SHOW_ASAP); }
        }
        /// <summary>
        /// Enabled when at least one action is ticked or a new link is requested. The validity of
        /// the new name isn't checked here.
        /// </summary>
        private bool canOK()
        {
            bool enable = false;
            foreach (LinkAction_VM vm in SourceLinkVMs)
            {
                enable |= vm.TakeAction;
            }
            foreach (LinkAction_VM vm in TargetLinkVMs)
            {
                enable |= vm.TakeAction;
            }
            enable |= CreateNewLink;

            return enable;
        }

        public ICommand Cancel { get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(doCancel, canCancel)); } }
        /// <summary>
        /// Cancel does no work of its own and is always enabled.
        /// </summary>
        private void doCancel()
        {
        }
        private bool canCancel()
        {
            return true;
        }
        #endregion

        #region Helpers
        private void populateSourceLinks()
        {
            foreach (Link link in _sourceParticipant.ControlLinks)
            {
                SourceLinkVMs.Add(new LinkAction_VM(link));
            }
        }

        /// <summary>
        /// Only links that report they can accept the source are listed, and each is flagged if it
        /// is the target's current active link.
        /// </summary>
        private void populateTargetLinks()
        {
            bool isActiveLink = false;

            foreach (Link link in _targetParticipant.ControlLinks)
            {
                if (link.CanAddParticipant(_sourceParticipant))
                {
                    isActiveLink = (link == _targetParticipant.ActiveLink);
                    TargetLinkVMs.Add(new LinkAction_VM(link, isActiveLink));
                }
            }
        }
        #endregion
    }
}
