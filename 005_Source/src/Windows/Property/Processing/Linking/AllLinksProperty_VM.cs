/*
 * Keeps four view-model lists (level, boolean, command and select links) in step with a link
 * manager's four model collections, and lets the UI add, remove and reorder links of whichever
 * type SelectedLinkType names. The constructor fills each list from the model and then subscribes
 * to that collection's CollectionChanged event. The handlers mirror adds and removes, close the
 * property window of a removed link, and move the matching selection index. Every command switches
 * on SelectedLinkType to pick one list and that list's own selection index, so the two must agree.
 * A priority move first changes the link's own priority and then makes one adjacent swap so the
 * list order follows the priorities again.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

using Elsalix.VelveTia.Utilities;

using RMDL = Elsalix.Rooster.Model;
using RMDLE = Elsalix.Rooster.Model;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking {

    public class AllLinksProperty_VM : BaseProperty_VM {
        #region Data

        /// <summary>
        /// Passed to every LevelLink_VM, both when the list is first filled and when the Add
        /// handler wraps a new level link, so all level links get the same value.
        /// </summary>
        private const uint _linkDisplayPrecision = 1;

        private RMDL.LinkManager _linkManager;
        /// <summary>
        /// Holds a LINK_TYPE as an int; each command casts it back and switches on it to choose
        /// which list and which selection index it acts on, and a value that matches no case leaves
        /// the add, remove and priority switches doing nothing.
        /// </summary>
        private int _selectedLinkType;
        /// <summary>
        /// -1 means nothing is selected; the four index fields start there and return to it on a
        /// Reset. Each index is a position in its own VM list, and the commands use it directly
        /// with that list's indexer.
        /// </summary>
        private int _selectedLevelIndex = -1;
        private int _selectedBooleanIndex = -1;
        private int _selectedCommandIndex = -1;
        private int _selectedSelectIndex = -1;

        #endregion

        #region Constructor and SourceVM Binding
       
        /// <summary>
        /// Each list is filled from the model before its handler is attached, so the links already
        /// in the manager are copied once and later changes reach this class only through
        /// CollectionChanged.
        /// </summary>
        public AllLinksProperty_VM(RMDL.LinkManager linkManager)
            : base(WINDOW_OWNER.PROCESSING) {

            _linkManager = linkManager;
            
            // The lists must exist before the populate calls below, because those methods add to
            // them.
            LevelLinkVMs = new ObservableCollection<Link_VM>();
            BooleanLinkVMs = new ObservableCollection<Link_VM>();
            SelectLinkVMs = new ObservableCollection<Link_VM>();
            CommandLinkVMs = new ObservableCollection<Link_VM>();

            populateLevelLinks();
            _linkManager.LevelLinks.CollectionChanged += LevelLinks_CollectionChanged;

            populateCommandLinks();
            _linkManager.CommandLinks.CollectionChanged += CommandLinks_CollectionChanged;

            populateBooleanLinks();
            _linkManager.BooleanLinks.CollectionChanged += BooleanLinks_CollectionChanged;

            populateSelectLinks();
            _linkManager.SelectLinks.CollectionChanged += SelectLinks_CollectionChanged;

            HelpTopicID = 1290;

        }
   
        #endregion

        #region Properties

        /// <summary>
        /// One list per link type, each mirroring the matching collection in _linkManager; after
        /// construction only the CollectionChanged handlers add or remove items, and
        /// sortSelectedLinksByPriority only reorders them.
        /// </summary>
        public ObservableCollection<Link_VM> LevelLinkVMs { get; private set; }
        public ObservableCollection<Link_VM> BooleanLinkVMs { get; private set; }
        public ObservableCollection<Link_VM> CommandLinkVMs { get; private set; }
        public ObservableCollection<Link_VM> SelectLinkVMs { get; private set; }

        /// <summary>
        /// Raises PropertyChanged only when the value really changes, so setting the same type
        /// again sends no notification.
        /// </summary>
        public int SelectedLinkType {

            get {
                return _selectedLinkType;
            }
            set {
                if (value != _selectedLinkType) {
                    _selectedLinkType = value;
                    RaisePropertyChanged("SelectedLinkType");

                }
            }
        }

        /// <summary>
        /// The four index setters follow the same pattern; the handlers assign them after every add
        /// or remove, so listeners see the new selection whenever it differs from the old one.
        /// </summary>
        public int SelectedLevelIndex {

            get { return _selectedLevelIndex; }
            set {
                if (value != _selectedLevelIndex) {
                    _selectedLevelIndex = value;
                    RaisePropertyChanged("SelectedLevelIndex");
                }
            }
        }
		
		public int SelectedBooleanIndex {

            get { return _selectedBooleanIndex; }
            set {
                if (value != _selectedBooleanIndex) {
                    _selectedBooleanIndex = value;
                    RaisePropertyChanged("SelectedBooleanIndex");
                }
            }
        }
		
		public int SelectedCommandIndex {

            get { return _selectedCommandIndex; }
            set {
                if (value != _selectedCommandIndex) {
                    _selectedCommandIndex = value;
                    RaisePropertyChanged("SelectedCommandIndex");
                }
            }
        }
		
		public int SelectedSelectIndex {

            get { return _selectedSelectIndex; }
            set {
                if (value != _selectedSelectIndex) {
                    _selectedSelectIndex = value;
                    RaisePropertyChanged("SelectedSelectIndex");
                }
            }
        }

        #endregion

        #region Commands
        
        private RelayCommand _addLinkCommand;
        /// <summary>
        /// Built on first read and then cached, so every binding gets the same RelayCommand with
        /// doAddLink as its action and canAddLink as its guard.
        /// </summary>
        public ICommand AddLink {
            get {
                return _addLinkCommand
                    ?? (_addLinkCommand = new RelayCommand(
                                          doAddLink, canAddLink));
            }
        }

        /// <summary>
        /// Only asks the manager to create a link of the chosen type; the VM appears in the list
        /// when the manager raises Add on that collection, and the Add handler then selects it. Any
        /// exception is caught and passed to GH.Oops with this method's name rather than reaching
        /// the caller.
        /// </summary>
        private void doAddLink() { 
            
            try {
                
                switch ((LINK_TYPE)SelectedLinkType) {
                    case LINK_TYPE.Level:
                        _linkManager.CreateLink(RMDLE.ControlLinkType.Level);
                        break;

                    case LINK_TYPE.Select:
                        _linkManager.CreateLink(RMDLE.ControlLinkType.Select);
                        break;

                    case LINK_TYPE.Boolean:
                        _linkManager.CreateLink(RMDLE.ControlLinkType.Boolean);
                        break;

                    case LINK_TYPE.Command:
                        _linkManager.CreateLink(RMDLE.ControlLinkType.Command);
                        break;
                }
            
            } catch (Exception e) {
                GH.Oops("ViewModel", "AllLinksProperty_VM", "doAddLink", "", e, (OOPS.RANEADMIN | OOPS.NOTESOFT | OOPS.SHOW | OOPS.DIALOG));
            }

        }

        private bool canAddLink() {
            return true;
        }



        private RelayCommand _removeLinkCommand;
        public ICommand RemoveLink {

            get {
                return _removeLinkCommand
                    ?? (_removeLinkCommand = new RelayCommand(
                                          doRemoveLink, canRemoveLink));
            }
        }

        /// <summary>
        /// Deletes through the selected VM rather than removing it from the list; the VM leaves the
        /// list only when the model's Remove event reaches the handler. An index of -1 or past the
        /// end makes the indexer throw, and the catch passes that to GH.Oops.
        /// </summary>
        private void doRemoveLink() {
            try {
                switch ((LINK_TYPE)SelectedLinkType) {
                    case LINK_TYPE.Level:
                        LevelLinkVMs[SelectedLevelIndex].DeleteLink();
                        break;

                    case LINK_TYPE.Select:
                        SelectLinkVMs[SelectedSelectIndex].DeleteLink();
                        break;

                    case LINK_TYPE.Boolean:
                        BooleanLinkVMs[SelectedBooleanIndex].DeleteLink();
                        break;

                    case LINK_TYPE.Command:
                        CommandLinkVMs[SelectedCommandIndex].DeleteLink();
                        break;
                }

            } catch (Exception e) {
                GH.Oops("ViewModel", "AllLinksProperty_VM", "doRemoveLink", "", e, (OOPS.RANEADMIN | OOPS.NOTESOFT | OOPS.SHOW | OOPS.DIALOG));
            }
        }

        /// <summary>
        /// Looks only at the chosen list's count, not at its selection index; a type that matches
        /// no case returns true.
        /// </summary>
        private bool canRemoveLink() {
            switch ((LINK_TYPE)SelectedLinkType) {
                case LINK_TYPE.Level:
                    if (LevelLinkVMs.Count == 0) return false;
                    break;

                case LINK_TYPE.Select:
                    if (SelectLinkVMs.Count == 0) return false;
                    break;

                case LINK_TYPE.Boolean:
                    if (BooleanLinkVMs.Count == 0) return false;
                    break;

                case LINK_TYPE.Command:
                    if (CommandLinkVMs.Count == 0) return false;
                    break;
            }


            return true;
        }



        private RelayCommand _priorityUpCommand;
        public ICommand PriorityUp {
            get {
                return _priorityUpCommand
                    ?? (_priorityUpCommand = new RelayCommand(
                                          doPriorityUp, canPriorityUp));
            }
        }

        /// <summary>
        /// Changes the selected link's priority first, then sorts once; if the priority call
        /// throws, the sort is skipped and the exception goes to GH.Oops.
        /// </summary>
        private void doPriorityUp() {
            try {
                switch ((LINK_TYPE)SelectedLinkType) {
                    case LINK_TYPE.Level:
                        LevelLinkVMs[SelectedLevelIndex].PriorityUp();
                        break;

                    case LINK_TYPE.Select:
                        SelectLinkVMs[SelectedSelectIndex].PriorityUp();
                        break;

                    case LINK_TYPE.Boolean:
                        BooleanLinkVMs[SelectedBooleanIndex].PriorityUp();
                        break;

                    case LINK_TYPE.Command:
                        CommandLinkVMs[SelectedCommandIndex].PriorityUp();
                        break;
                }

                // Has to come after the priority change, because the sort compares LinkPriority
                // values and finds nothing out of order until a priority has changed.
                sortSelectedLinksByPriority(true);

            } catch (Exception e) {
                GH.Oops("ViewModel", "AllLinksProperty_VM", "doPriorityUp", "", e, (OOPS.RANEADMIN | OOPS.NOTESOFT | OOPS.SHOW | OOPS.DIALOG));
            }
        }

        /// <summary>
        /// A link counts as already at the top when its LinkPriority is 0, judged by its priority
        /// rather than its position in the list; with no selection (-1) the command is disabled.
        /// </summary>
        private bool canPriorityUp() {

            switch ((LINK_TYPE)SelectedLinkType) {
                case LINK_TYPE.Level:
                    if (SelectedLevelIndex < 0) return false;
                    if (LevelLinkVMs[SelectedLevelIndex].LinkPriority == 0) return false;
                    break;

                case LINK_TYPE.Select:
                    if (SelectedSelectIndex < 0) return false;
                    if (SelectLinkVMs[SelectedSelectIndex].LinkPriority == 0) return false;
                    break;

                case LINK_TYPE.Boolean:
                    if (SelectedBooleanIndex < 0) return false;
                    if (BooleanLinkVMs[SelectedBooleanIndex].LinkPriority == 0) return false;
                    break;

                case LINK_TYPE.Command:
                    if (SelectedCommandIndex < 0) return false;
                    if (CommandLinkVMs[SelectedCommandIndex].LinkPriority == 0) return false;
                    break;
            }

            return true;
        }



        private RelayCommand _priorityDownCommand;
        public ICommand PriorityDown {
            get {
                return _priorityDownCommand
                    ?? (_priorityDownCommand = new RelayCommand(
                                          doPriorityDown, canPriorityDown));
            }
        }

        private void doPriorityDown() {
            try {
                switch ((LINK_TYPE)SelectedLinkType) {
                    case LINK_TYPE.Level:
                        LevelLinkVMs[SelectedLevelIndex].PriorityDown();
                        break;

                    case LINK_TYPE.Select:
                        SelectLinkVMs[SelectedSelectIndex].PriorityDown();
                        break;

                    case LINK_TYPE.Boolean:
                        BooleanLinkVMs[SelectedBooleanIndex].PriorityDown();
                        break;

                    case LINK_TYPE.Command:
                        CommandLinkVMs[SelectedCommandIndex].PriorityDown();
                        break;
                }

                sortSelectedLinksByPriority(false);

            } catch (Exception e) {
                GH.Oops("ViewModel", "AllLinksProperty_VM", "doPriorityDown", "", e, (OOPS.RANEADMIN | OOPS.NOTESOFT | OOPS.SHOW | OOPS.DIALOG));
            }
        }

        /// <summary>
        /// Treats Count - 1 as the lowest priority, so with three level links a selected link whose
        /// priority is 2 cannot move down; with no selection (-1) the command is disabled.
        /// </summary>
        private bool canPriorityDown() {
            switch ((LINK_TYPE)SelectedLinkType) {
                case LINK_TYPE.Level:
                    if (SelectedLevelIndex < 0) return false;
                    if (LevelLinkVMs[SelectedLevelIndex].LinkPriority == LevelLinkVMs.Count -1) return false;
                    break;

                case LINK_TYPE.Select:
                    if (SelectedSelectIndex < 0) return false;
                    if (SelectLinkVMs[SelectedSelectIndex].LinkPriority == SelectLinkVMs.Count - 1) return false;
                    break;

                case LINK_TYPE.Boolean:
                    if (SelectedBooleanIndex < 0) return false;
                    if (BooleanLinkVMs[SelectedBooleanIndex].LinkPriority == BooleanLinkVMs.Count - 1) return false;
                    break;

                case LINK_TYPE.Command:
                    if (SelectedCommandIndex < 0) return false;
                    if (CommandLinkVMs[SelectedCommandIndex].LinkPriority == CommandLinkVMs.Count - 1) return false;
                    break;
            }

            return true;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Reset clears the list and the selection; Add wraps each new model link and selects the
        /// last VM; Remove closes each removed link's window, drops its VM and keeps the old
        /// selection if it is still in range. Other actions such as Replace or Move change nothing
        /// here.
        /// </summary>
        private void LevelLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            if (e.Action == NotifyCollectionChangedAction.Reset) {
                LevelLinkVMs.Clear();
                SelectedLevelIndex = -1;
                return;
            }

            // Read before any change so that a Remove can try to keep the same position; for
            // example, with selection 4 in five items, removing one leaves four items, 4 is more
            // than 3, so the selection becomes 3, and removing the only item gives -1.
            var prevIndex = SelectedLevelIndex;

            //If the Model was added, add the VM
            if (e.Action == NotifyCollectionChangedAction.Add) {
                if (e.NewItems != null) {
                    foreach (RMDL.LevelLink lvlLink in e.NewItems) {
                        LevelLinkVMs.Add(new LevelLink_VM(lvlLink, _linkDisplayPrecision));
                    }
                }
            }

            //if the Model was removed:
            // 1) Close Window if it exists
            // 2) Remove the VM
            if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (e.OldItems != null) {
                    foreach (RMDL.LevelLink lvlLink in e.OldItems) {
                        // VMs are matched to the removed model link with IsMatch; the break after
                        // Remove is needed because changing LevelLinkVMs while enumerating it
                        // would make the next step of the foreach throw.
                        foreach (LevelLink_VM lvlLinkVM in LevelLinkVMs) {
                            if (lvlLinkVM.IsMatch(lvlLink)) {
                                //1
                                var msg = new MessagingPayload() { Parameter = lvlLinkVM.PropertyVM };
                                // Sent before the VM is removed, carrying its PropertyVM under the
                                // "Close Link Window" token so a receiver registered for that
                                // token can close this link's window.
                                VMLocator.MainStatic.PropertyWinMessenger.Send(msg, "Close Link Window");
                                //2
                                LevelLinkVMs.Remove((Link_VM)lvlLinkVM);
                                break;
                            }
                        }
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add) {
                // Selects the last VM, which is the newly added one when a single link was added,
                // since Add appends to the end.
                SelectedLevelIndex = LevelLinkVMs.Count - 1;
                return;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (prevIndex <= LevelLinkVMs.Count - 1) {
                    SelectedLevelIndex = prevIndex;
                }  else {
                    SelectedLevelIndex = LevelLinkVMs.Count - 1;
                }
            }

        }

        /// <summary>
        /// Same steps as the level handler, applied to BooleanLinkVMs and SelectedBooleanIndex;
        /// BooleanLink_VM is built without the display precision.
        /// </summary>
        private void BooleanLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            if (e.Action == NotifyCollectionChangedAction.Reset) {
                BooleanLinkVMs.Clear();
                SelectedBooleanIndex = -1;
                return;
            }

            var prevIndex = SelectedBooleanIndex;

            //If the Model was added, add the VM
            if (e.Action == NotifyCollectionChangedAction.Add) {
                if (e.NewItems != null) {
                    foreach (RMDL.BooleanLink boolLink in e.NewItems) {
                        BooleanLinkVMs.Add(new BooleanLink_VM(boolLink));
                    }
                }
            }

            //if the Model was removed:
            // 1) Close Window if it exists
            // 2) Remove the VM
            if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (e.OldItems != null) {
                    foreach (RMDL.BooleanLink boolLink in e.OldItems) {
                        foreach (BooleanLink_VM boolLinkVM in BooleanLinkVMs) {
                            if (boolLinkVM.IsMatch(boolLink)) {
                                //1
                                var msg = new MessagingPayload() { Parameter = boolLinkVM.PropertyVM };
                                // As in the level handler, the window is asked to close before the
                                // VM it shows leaves the list.
                                VMLocator.MainStatic.PropertyWinMessenger.Send(msg, "Close Link Window");
                                //2
                                BooleanLinkVMs.Remove((Link_VM)boolLinkVM);
                                break;
                            }
                        }
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add) {
                SelectedBooleanIndex = BooleanLinkVMs.Count - 1;
                return;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove) {
                // Removing the selected last item, for example index 2 of three, leaves two items;
                // 2 is more than 1, so the selection falls to 1.
                if (prevIndex <= BooleanLinkVMs.Count - 1) {
                    SelectedBooleanIndex = prevIndex;
                }  else {
                    SelectedBooleanIndex = BooleanLinkVMs.Count - 1;
                }
            }
        }

        /// <summary>
        /// Same steps as the level handler, applied to CommandLinkVMs and SelectedCommandIndex with
        /// CommandLink_VM wrappers.
        /// </summary>
        private void CommandLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            if (e.Action == NotifyCollectionChangedAction.Reset) {
                CommandLinkVMs.Clear();
                SelectedCommandIndex = -1;
                return;
            }

            var prevIndex = SelectedCommandIndex;

            //If the Model was added, add the VM
            if (e.Action == NotifyCollectionChangedAction.Add) {
                if (e.NewItems != null) {
                    foreach (RMDL.CommandLink commLink in e.NewItems) {
                        CommandLinkVMs.Add(new CommandLink_VM(commLink));
                    }
                }
            }

            //if the Model was removed:
            // 1) Close Window if it exists
            // 2) Remove the VM
            if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (e.OldItems != null) {
                    foreach (RMDL.CommandLink commLink in e.OldItems) {
                        // The inner foreach ends at the break right after Remove, for the same
                        // reason as in the level handler.
                        foreach (CommandLink_VM commLinkVM in CommandLinkVMs) {
                            if (commLinkVM.IsMatch(commLink)) {
                                //1
                                var msg = new MessagingPayload() { Parameter = commLinkVM.PropertyVM };
                                VMLocator.MainStatic.PropertyWinMessenger.Send(msg, "Close Link Window");
                                //2
                                CommandLinkVMs.Remove((Link_VM)commLinkVM);
                                break;
                            }
                        }
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add) {
                SelectedCommandIndex = CommandLinkVMs.Count - 1;
                return;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (prevIndex <= CommandLinkVMs.Count - 1) {
                    SelectedCommandIndex = prevIndex;
                }  else {
                    SelectedCommandIndex = CommandLinkVMs.Count - 1;
                }
            }
        }

        /// <summary>
        /// Same steps as the level handler, applied to SelectLinkVMs and SelectedSelectIndex; the
        /// model items are SelectorLink and the wrappers SelectorLink_VM.
        /// </summary>
        private void SelectLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {

            if (e.Action == NotifyCollectionChangedAction.Reset) {
                SelectLinkVMs.Clear();
                SelectedSelectIndex = -1;
                return;
            }

            var prevIndex = SelectedSelectIndex;

            //If the Model was added, add the VM
            if (e.Action == NotifyCollectionChangedAction.Add) {
                if (e.NewItems != null) {
                    foreach (RMDL.SelectorLink selLink in e.NewItems) {
                        SelectLinkVMs.Add(new SelectorLink_VM(selLink));
                    }
                }
            }

            //if the Model was removed:
            // 1) Close Window if it exists
            // 2) Remove the VM
            if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (e.OldItems != null) {
                    foreach (RMDL.SelectorLink selLink in e.OldItems) {
                        foreach (SelectorLink_VM selLinkVM in SelectLinkVMs) {
                            if (selLinkVM.IsMatch(selLink)) {
                                //1
                                var msg = new MessagingPayload() { Parameter = selLinkVM.PropertyVM };
                                VMLocator.MainStatic.PropertyWinMessenger.Send(msg, "Close Link Window");
                                //2
                                SelectLinkVMs.Remove((Link_VM)selLinkVM);
                                break;
                            }
                        }
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add) {
                SelectedSelectIndex = SelectLinkVMs.Count - 1;
                return;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove) {
                if (prevIndex <= SelectLinkVMs.Count - 1) {
                    SelectedSelectIndex = prevIndex;
                }  else {
                    SelectedSelectIndex = SelectLinkVMs.Count - 1;
                }
            }
        }



        /// <summary>
        /// Builds the VMs in the model's order and leaves SelectedLevelIndex at -1, so nothing is
        /// selected until a link is added or an index is set from outside.
        /// </summary>
        private void populateLevelLinks() {
            foreach (RMDL.LevelLink lvlLink in _linkManager.LevelLinks) {
                LevelLinkVMs.Add(new LevelLink_VM(lvlLink, _linkDisplayPrecision));
            }
        }

        private void populateBooleanLinks() {
            foreach (RMDL.BooleanLink boolLink in _linkManager.BooleanLinks) {
                BooleanLinkVMs.Add(new BooleanLink_VM(boolLink));
            }
        }

        private void populateCommandLinks() {
            foreach (RMDL.CommandLink commLink in _linkManager.CommandLinks) {
                CommandLinkVMs.Add(new CommandLink_VM(commLink));
            }
        }

        private void populateSelectLinks() {
            foreach (RMDL.SelectorLink selLink in _linkManager.SelectLinks) {
                SelectLinkVMs.Add(new SelectorLink_VM(selLink));
            }
        }

        /// <summary>
        /// Makes at most one adjacent swap, at the first pair whose priorities are out of order, so
        /// it only restores order when a single priority change has left one neighbouring pair
        /// wrong. Moving i to i + 1 or i + 1 to i gives the same order for neighbours; moveUp
        /// decides only which item the Move notification reports as moved.
        /// </summary>
        private void sortSelectedLinksByPriority(bool moveUp) {
            // Starts as the level list, so a type that matches no case sorts LevelLinkVMs.
            ObservableCollection<Link_VM> selLinks = LevelLinkVMs;
            switch ((LINK_TYPE)SelectedLinkType) {
                case LINK_TYPE.Level:
                    selLinks = LevelLinkVMs;
                    break;

                case LINK_TYPE.Select:
                    selLinks = SelectLinkVMs;
                    break;

                case LINK_TYPE.Boolean:
                    selLinks = BooleanLinkVMs;
                    break;

                case LINK_TYPE.Command:
                    selLinks = CommandLinkVMs;
                    break;
            }

            //Do the actual sorting
            for (int i = 0; i < selLinks.Count - 1; i++) {
                // For example, priorities 0, 2, 1 give a hit at i = 1, and swapping positions 1
                // and 2 gives 0, 1, 2.
                if (selLinks[i].LinkPriority > selLinks[i + 1].LinkPriority) {
                    if (moveUp) {
                        selLinks.Move(i, i + 1);
                    } else {
                        selLinks.Move(i + 1, i);
                    }
                    i = selLinks.Count; // Exit the loop (lazy sort alg!)
                }
            }
        }

        #endregion
    }
}
