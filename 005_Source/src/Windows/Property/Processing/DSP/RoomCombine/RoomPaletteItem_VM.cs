using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// A class responsible for a item in the Room Combine Room Palette
    /// </summary>
    public class RoomPaletteItem_VM : ViewModelBase, IDragSource
    {
        #region Member Variables

        /// <summary>
        /// Property observer for the model BlockRoom object that this represents
        /// </summary>
        PropertyObserver<BlockRoom> _observerBlockRoom;

        /// <summary>
        /// Reference to the BlockRoom object this represents
        /// </summary>
        BlockRoom _blockRoom;

        /// <summary>
        /// ID of the room processor this represents
        /// </summary>
        ROOM_ID _roomID;
        
        /// <summary>
        /// Controls the room label opacity
        /// </summary>
        bool _isInLayout;

        /// <summary>
        /// Controls the lock image visibility
        /// </summary>
        bool _isLocked;

        /// <summary>
        /// Cursor for the room palette item
        /// </summary>
        ElsalixCursorType _cursorType = ElsalixCursorType.RoomCombineRoomPaletteItem;

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roomCombineWorkspaceVM">RoomCombineWorkspace_VM this room palette is within</param>
        /// <param name="blockRoom">Reference to the blockRoom object this represents</param>
        public RoomPaletteItem_VM(RoomCombineWorkspace_VM roomCombineWorkspaceVM, BlockRoom blockRoom)
        {
            // Store the references to the objects
            RoomCombineWorkspaceVM = roomCombineWorkspaceVM;
            // BlockRoom may be null. In that case RoomID and IsInLayout keep their defaults and no
            // observer is created, so the item never follows model changes.
            BlockRoom = blockRoom;

            if (BlockRoom != null)
            {
                // Store the values for comparison purposes
                RoomID = BlockRoom.RoomID;
                // The setter notifies only on a real change. Starting from false, a room already
                // in the layout raises one notification here.
                IsInLayout = BlockRoom.IsInLayout;

                // Create a property observer for the BlockRoom object and add a handler for the RoomID
                _observerBlockRoom = new PropertyObserver<BlockRoom>(BlockRoom)
                    .RegisterHandler(n => n.RoomID, n => RoomID = n.RoomID)
                    .RegisterHandler(n => n.IsInLayout, n =>
                                                        {
                                                            // Mirrors the model flag. The setter suppresses
                                                            // repeated notifications for an unchanged value.
                                                            IsInLayout = n.IsInLayout;
                                                        });
            }
        }

        /// <summary>
        /// Determine if the given blockRoom is a match
        /// </summary>
        /// <param name="blockRoom">block room being checked for a match</param>
        /// <returns>true if there is a match; false if no match</returns>
        public bool IsMatch(BlockRoom blockRoom)
        {
            // if there's no match, return false
            if (BlockRoom != blockRoom)
            {
                // Uses the != operator of BlockRoom against the stored reference.
                return false;
            }

            // match was found; return true
            return true;
        }
        #endregion Public Methods

        #region Properties

        /// <summary>
        /// Reference to the room combine workspace view model
        /// </summary>
        public RoomCombineWorkspace_VM RoomCombineWorkspaceVM { get; private set; }

        /// <summary>
        /// Reference to the RoomProcessor in the room combination
        /// </summary>
        public BlockRoom BlockRoom
        {
            get { return _blockRoom; }
            // Raises no notification. The observer built in the constructor stays attached to the
            // first BlockRoom given.
            set { _blockRoom = value; }
        }

        /// <summary>
        /// ID of the room that this room represents; Saved so it can be modified
        /// in room replacements
        /// </summary>
        public ROOM_ID RoomID
        {
            get { return _roomID; }
            // Always notifies, even when the value is unchanged, unlike IsInLayout and IsLocked.
            set
            {
                _roomID = value;
                RaisePropertyChanged("RoomID");
            }
        }

        /// <summary>
        /// Determines whether the room is in the layout or not
        /// </summary>
        public bool IsInLayout
        {
            get { return _isInLayout; }
            set
            {
                // The guard keeps the observer callback from raising a notification when the model
                // repeats the same value.
                if (value != _isInLayout)
                {
                    _isInLayout = value;
                    RaisePropertyChanged("IsInLayout");
                }
            }
        }

        /// <summary>
        /// Determines whether the room is locked or not
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                if (value != _isLocked)
                {
                    _isLocked = value;
                    RaisePropertyChanged("IsLocked");
                }
            }
        }

        /// <summary>
        /// Cursor type for the room palette item
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get { return _cursorType; }
            // Always notifies, even if the cursor type is unchanged.
            set
            {
                _cursorType = value;
                RaisePropertyChanged("CursorType");
            }
        }
        #endregion Properties

        #region IDragSource implement

        /// <summary>
        /// Method called when room palette item is starting to drag
        /// </summary>
        /// <param name="dragSourceInfo">Object returned with drag operation data</param>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // Set the drag source data
            dragSourceInfo.Operation = DragDropOp.Move;
            // Marks this drag as coming from the room palette. The wall palette uses a different
            // name.
            dragSourceInfo.Name = "RoomCombine_ROOM_Palette";
            // Passes the item itself, so a receiver reaches BlockRoom and RoomID through it.
            dragSourceInfo.Data = this;

            // Let the view model know that a room is being dragged
            RoomCombineWorkspaceVM.IsRoomDragInProgress = true;
        }

        /// <summary>
        /// Method called when a room palette item is concluding it's drag
        /// </summary>
        /// <param name="dragSourceInfo">Object returned with drag operation data</param>
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            // Let the view model know that a room is not being dragged
            RoomCombineWorkspaceVM.IsRoomDragInProgress = false;
        }
        #endregion IDragSource implement
    }
}
