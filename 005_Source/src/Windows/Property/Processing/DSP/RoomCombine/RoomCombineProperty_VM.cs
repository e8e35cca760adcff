/*
 * Backs the property window of a room-combine block. The constructor creates a combination
 * selector and a workspace view model from the block view model. It then fills a palette with one
 * item per model room plus a moveable wall item, and builds a RoomProcessorBlock_VM for each model
 * room processor. Both model collections are then watched, so later adds, removes and resets are
 * mirrored, and removed processors have their open windows closed. Room processor view models are
 * kept ordered by room count and then by name. The workspace layout is locked while the selector's
 * ControlState is participating, and a PropertyObserver keeps that in step. Commands select items
 * or open property windows through the selection manager and the property-window messenger.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class RoomCombineProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Constructors
        public RoomCombineProperty_VM(Block_VM blockVM) : base(blockVM)
        {
            // Commands such as SelectAll act on the layout-and-control workspace until
            // ActiveWorkspace is changed.
            _activeWorkspace = ACTIVE_ROOMCOMBINE_WORKSPACE.LayoutAndControl;

            //Create the RoomCombine's RoomCombinationSelector_VM
            RoomCombinationsSelectorVM = new RoomCombinationSelector_VM(RoomCombineBlockVM);

            //Create the RoomCombine's Workspace_VM
            RoomCombineWorkspaceVM = new RoomCombineWorkspace_VM(RoomCombineBlockVM);
           
            //Create a palette item VM for each type of room in the config
            RoomPaletteItems = new ObservableCollection<RoomPaletteItem_VM>();
            // Must run after the workspace view model is created, because each palette item
            // receives it.
            populatePaletteItems();


            //Create a room VM for each room in the config
            RoomProcessorBlocks = new ObservableCollection<RoomProcessorBlock_VM>();
            // Room processor view models are given RoomCombineWorkspaceVM, so this also depends on
            // the workspace existing.
            populateRoomProcessors();
            // Sets the initial lock state once; the observer registered next handles every later
            // ControlState change.
            updateLayoutLock(RoomCombinationsSelectorVM.ControlState);

            _observer = new PropertyObserver<Controllable_VM>(RoomCombinationsSelectorVM)
                        .RegisterHandler((n) => n.ControlState,
                                         n => updateLayoutLock(n.ControlState));
        }
        #endregion Constructors

        #region Room Population
        /// <summary>
        /// Mirrors the model's room collection into the palette. Reset empties the palette, Add
        /// appends an item per new room, and Remove deletes the first palette item matching each
        /// removed room. Any other action leaves the palette unchanged.
        /// </summary>
        void rooms_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RoomPaletteItems.Clear();
                return;
            }

            //add new one
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (BlockRoom room in e.NewItems)
                    {
                        RoomPaletteItems.Add(new RoomPaletteItem_VM(this.RoomCombineWorkspaceVM, room));
                    }
                }
            }

            //remove removed one
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (BlockRoom room in e.OldItems)
                    {
                        //remove the item
                        foreach (RoomPaletteItem_VM item in RoomPaletteItems)
                        {
                            if (item.IsMatch(room))
                            {
                                // The inner loop exits straight after Remove, because continuing
                                // to enumerate a modified ObservableCollection would throw
                                // InvalidOperationException.
                                RoomPaletteItems.Remove(item);
                                break;
                            }
                        }
                    }
                }
            }
        }
        private void populatePaletteItems()
        {
            //create them for all room types
            foreach (BlockRoom item in this.RoomCombineBlockVM.BlockRoomCombine.Rooms)
            {
                RoomPaletteItems.Add(new RoomPaletteItem_VM(this.RoomCombineWorkspaceVM, item));
            }

            WallPaletteItem = new WallPaletteItem_VM(this.RoomCombineWorkspaceVM);

            // The single wall palette item always produces moveable walls.
            WallPaletteItem.Type = WALL_TYPE.MOVEABLE;

            //listen for new rooms
            this.RoomCombineBlockVM.BlockRoomCombine.Rooms.CollectionChanged += rooms_CollectionChanged;
        }
        void roomProcessors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Reset, every processor's property and preset windows are closed before the view
            // models are dropped.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (RoomProcessorBlock_VM vm in RoomProcessorBlocks)
                {
                    closeRoomProcessorDialogs(vm);
                }
                RoomProcessorBlocks.Clear();
                return;
            }

            //add new one
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (BlockRoomProcessor roomProcessorBlock in e.NewItems)
                    {
                        addRoomProcessor(roomProcessorBlock);
                    }
                }
            }

            //remove removed one
            if(e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (BlockRoomProcessor roomProcessorBlock in e.OldItems)
                    {
                        removeRoomProcessor(roomProcessorBlock);
                    }
                }
            }
        }
        private void populateRoomProcessors()
        {
            foreach(BlockRoomProcessor roomProcessorBlock in RoomCombineBlockVM.BlockRoomCombine.RoomProcessors)
            {
                addRoomProcessor(roomProcessorBlock);
            }
            // As with rooms, subscribing after the initial fill keeps the existing processors from
            // being inserted twice.
            RoomCombineBlockVM.BlockRoomCombine.RoomProcessors.CollectionChanged += roomProcessors_CollectionChanged;
        }
        private void addRoomProcessor(BlockRoomProcessor roomProcessorBlock)
        {
            // CreateBlockVM must return a RoomProcessorBlock_VM. Otherwise the as-cast gives null
            // and the next line throws outside the try block.
            RoomProcessorBlock_VM roomProcessorVM = ProcessingVMManager.CreateBlockVM(roomProcessorBlock) as RoomProcessorBlock_VM;
            roomProcessorVM.RoomCombinePropertyVM = this;
            roomProcessorVM.RoomCombineWorkspaceVM = RoomCombineWorkspaceVM;

            try
            {
                // Finds the insertion point so the list stays sorted by room count ascending, then
                // by processor name. Example: the list is [count 1 A, count 1 C, count 2 AB] and
                // count 1 B is added. At i = 0 the counts are equal, so the name scan passes A and
                // stops at C; B is inserted at index 1. When the list is empty, indexing element 0
                // throws and the catch appends instead.
                int modelRoomCount = RoomCombineUtil.RoomIDToRoomCount(roomProcessorVM.RoomID);
                int i = 0;
                bool break1 = false;
                while (break1 == false)
                {
                    int vmRoomCount = RoomCombineUtil.RoomIDToRoomCount(this.RoomProcessorBlocks[i].RoomID);

                    //If the room ID's are similar, sort by alphabetical order
                    if (modelRoomCount == vmRoomCount)
                    {
                        // Walks only through entries with the same room count. It stops at the
                        // first one whose name sorts at or after the new one, using a
                        // current-culture string comparison, or at the first entry with a larger
                        // count.
                        for (; i < this.RoomProcessorBlocks.Count; i++)
                        {
                            //if the roomrroomcounts don't match, get out!!
                            if (modelRoomCount != RoomCombineUtil.RoomIDToRoomCount(this.RoomProcessorBlocks[i].RoomID))
                            {
                                break;
                            }
                            //get ones with the same room name
                            if (string.Compare(RoomCombineUtil.GetRoomProcessorName(roomProcessorVM.RoomID), RoomCombineUtil.GetRoomProcessorName(this.RoomProcessorBlocks[i].RoomID)) <= 0)
                            {
                                //if it happens to be equal then stop too
                                break;
                            }
                        }
                        break1 = true;
                    }
                    else if (vmRoomCount > modelRoomCount)
                    {
                        //if vm room count is greater than model room count then stop
                        break1 = true;
                    }
                    else if (vmRoomCount < modelRoomCount)
                    {
                        //if vm roomcount is less then increment until it is greater or equal
                        ++i;
                    }
                    // Reaching the end means the new processor sorts after everything, so it is
                    // inserted at Count, which is the same as appending.
                    if (i >= this.RoomProcessorBlocks.Count)
                    {
                        break1 = true;
                    }
                }
                this.RoomProcessorBlocks.Insert(i, roomProcessorVM);
            }
            catch (Exception)
            {
                // Any failure while finding the position, including the empty-list index error,
                // falls back to appending, so the processor is never lost.
                this.RoomProcessorBlocks.Add(roomProcessorVM);
            }
        }
        /// <summary>
        /// Removes only the first view model matching the model block. Its windows are closed
        /// first, and the loop exits right after Remove to avoid modifying the collection while
        /// enumerating it.
        /// </summary>
        private void removeRoomProcessor(BlockRoomProcessor roomProcessorBlock)
        {
            foreach (RoomProcessorBlock_VM vm in RoomProcessorBlocks)
            {
                if(vm.IsMatch(roomProcessorBlock))
                {
                    //Close presets dialog if its open
                    closeRoomProcessorDialogs(vm);

                    RoomProcessorBlocks.Remove(vm);
                    break;
                }
            }
        }
        /// <summary>
        /// Closes windows from the bottom up: child blocks are handled recursively first, then this
        /// block's property window is closed through the messenger.
        /// </summary>
        private void closeRoomProcessorDialogs(Block_VM roomProcessorBlockVM)
        {
            //if there is a child vm, close theirs too
            if (roomProcessorBlockVM.ChildBlockVMs != null)
            {
                foreach (Block_VM childBlockVM in roomProcessorBlockVM.ChildBlockVMs)
                {
                    closeRoomProcessorDialogs(childBlockVM);
                }
            }

            //close property window
            MessagingPayload payload2 = new MessagingPayload() { Parameter = roomProcessorBlockVM.PropertyVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload2, "Close DSPBlock Window");

            //special case, have to close presets associated as well
            if (roomProcessorBlockVM is RoomProcessorBlock_VM)
            {
                //close the presets dialog
                payload2 = new MessagingPayload() { Parameter = (roomProcessorBlockVM.PropertyVM as RoomProcessorProperty_VM).RoomPresetsVM };
                VMLocator.MainStatic.PropertyWinMessenger.Send(payload2, "Close Preset Window");
            }
        }
        #endregion Room Population

        #region private management
        void onControlStateChanged(Controllable_VM n)
        {
            updateLayoutLock(n.ControlState);
        }
        #endregion

        #region Methods - protected
        /// <summary>
        /// Example: PARTICIPATING_NOTACTIVE locks the layout just as PARTICIPATING_ACTIVE does;
        /// every other control state unlocks it.
        /// </summary>
        private void updateLayoutLock(CONTROL_STATE controlState)
        {
            if(controlState == CONTROL_STATE.PARTICIPATING_ACTIVE || controlState == CONTROL_STATE.PARTICIPATING_NOTACTIVE)
            {
                RoomCombineWorkspaceVM.IsLayoutLocked = true;
            }
            else
            {
                RoomCombineWorkspaceVM.IsLayoutLocked = false;
            }
        }
        #endregion Methods - protected

        #region Observers
        /// <summary>
        /// Holds the observer created in the constructor, which re-runs updateLayoutLock whenever
        /// the selector's ControlState changes.
        /// </summary>
        PropertyObserver<Controllable_VM> _observer;
        #endregion

        #region Properties
        //RoomPaletteItems
        public ObservableCollection<RoomPaletteItem_VM> RoomPaletteItems { get; private set; }
        public WallPaletteItem_VM WallPaletteItem { get; private set; }
        
        public RoomCombineWorkspace_VM RoomCombineWorkspaceVM { get; set; }

        //RoomProcessorBlocks
        public ObservableCollection<RoomProcessorBlock_VM> RoomProcessorBlocks { get; private set; }

        //RoomCombinationsSelectorVM
        public RoomCombinationSelector_VM RoomCombinationsSelectorVM { get; private set; }
        
        //RoomBlockVM
        public RoomCombineBlock_VM RoomCombineBlockVM
        {
            get
            {
                // Null when the block view model is not a RoomCombineBlock_VM; the constructor
                // dereferences it, so such a block would fail there.
                return this.BlockVM as RoomCombineBlock_VM;
            }
        }
        
        //ActiveWorkspace
        private ACTIVE_ROOMCOMBINE_WORKSPACE _activeWorkspace;
        public ACTIVE_ROOMCOMBINE_WORKSPACE ActiveWorkspace
        {
            get
            {
                return _activeWorkspace;
            }
            set
            {
                // Raises the notification on every assignment, even when the value is unchanged.
                _activeWorkspace = value;
                base.RaisePropertyChanged("ActiveWorkspace");
            }
        }
        #endregion

        #region Commands
        RelayCommand _selectAll;
        public ICommand SelectAll
        {
            get
            {
                return _selectAll ?? (_selectAll = new RelayCommand(doSelectAll));
            }
        }
        private void doSelectAll()
        {
            // Dispatches on the visible workspace: layout mode delegates to the workspace's own
            // SelectAll command, and any other workspace selects the room processors.
            if (ActiveWorkspace == ACTIVE_ROOMCOMBINE_WORKSPACE.LayoutAndControl)
            {
                this.RoomCombineWorkspaceVM.SelectAll.Execute(null);
            }
            else
            {
                this.doSelectAllRoomProcessors();
            }
        }
        RelayCommand _selectAllRoomProcessors;
        public ICommand SelectAllRoomProcessors
        {
            get
            {
                return _selectAllRoomProcessors ?? (_selectAllRoomProcessors = new RelayCommand(doSelectAllRoomProcessors));
            }
        }
        private void doSelectAllRoomProcessors()
        {
            // Clears the global selection first, so the result is exactly this block's room
            // processors.
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.DeselectAll();
            foreach(RoomProcessorBlock_VM rp in RoomProcessorBlocks)
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(rp, false);
            }
        }
        RelayCommand _showSelectedRoomProcessorPropertiesCommand;
        public ICommand ShowSelectedRoomProcessorProperties
        {
            get
            {
                return _showSelectedRoomProcessorPropertiesCommand ?? (_showSelectedRoomProcessorPropertiesCommand = new RelayCommand(doShowSelectedRoomProcessorProperties));
            }
        }
        private void doShowSelectedRoomProcessorProperties()
        {
            MessagingPayload payload;
            // Only Block_VM entries in the current selection get a property window; any other
            // selected item is skipped. Each matching block is sent as the DataContext of a
            // DSPBlock Window message.
            foreach (BaseProcessingItem_VM item in VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.CurrentSelection)
            {
                if (!(item is Block_VM))
                {
                    continue;
                }
                payload = new MessagingPayload() { DataContext = ((Block_VM)item).PropertyVM };
                VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "DSPBlock Window");
            }
        }
        #endregion Commands
    }
}
