using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// A class responsible for a item in the Room Combine Wall Palette
    /// </summary>
    public class WallPaletteItem_VM : ViewModelBase, IDragSource
    {
        #region Member Variables

        /// <summary>
        /// The type of wall(movable, non-movable, window)
        /// </summary>
        WALL_TYPE _type = WALL_TYPE.MOVEABLE;

        /// <summary>
        /// Cursor for the wall palette item
        /// </summary>
        ElsalixCursorType _cursorType = ElsalixCursorType.WallPaletteItem;

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roomCombineWorkspaceVM">RoomCombineWorkspace_VM this wall palette is within</param>
        public WallPaletteItem_VM(RoomCombineWorkspace_VM roomCombineWorkspaceVM)
        {
            // Store the reference to the object
            RoomCombineWorkspaceVM = roomCombineWorkspaceVM;
        }
        #endregion Public Methods

        #region Properties

        /// <summary>
        /// Reference to the room combine workspace view model
        /// </summary>
        public RoomCombineWorkspace_VM RoomCombineWorkspaceVM { get; private set; }

        /// <summary>
        /// The type of wall(movable, non-movable, window) that this represents
        /// </summary>
        public WALL_TYPE Type
        {
            // Defaults to MOVEABLE until set.
            get { return _type; }
            set
            {
                _type = value;
                // Always notifies, even when the type is unchanged.
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// Cursor type for the wall palette item
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get { return _cursorType; }
            set
            {
                _cursorType = value;
                RaisePropertyChanged("CursorType");
            }
        }
        #endregion Properties

        #region IDragSource implement

        /// <summary>
        /// Method called when wall palette item is starting to drag
        /// </summary>
        /// <param name="dragSourceInfo">Object returned with drag operation data</param>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // Set the drag source data
            dragSourceInfo.Operation = DragDropOp.Move;
            // Marks this drag as coming from the wall palette. The room palette uses a different
            // name.
            dragSourceInfo.Name = "RoomCombine_WALL_Palette";
            // Passes the item itself, so a receiver reads the wall Type from it.
            dragSourceInfo.Data = this;

            // Let the view model know that a wall is being dragged
            RoomCombineWorkspaceVM.IsWallDragInProgress = true;

            // Deselect all items
            RoomCombineWorkspaceVM.SelectionManager.DeselectAll();

            // Send a message that we are in a drag and drop state that dragging
            MessagingPayload payload = new MessagingPayload();
            // A non-null parameter signals that a drag has started. EndDrag sends the same message
            // type with null, so receivers tell start from end by null.
            payload.Parameter = this;
            // Sent after the drag flag is set and the selection is cleared, so receivers see both
            // changes already applied.
            VMLocator.MainStatic.UIMessenger.Send(payload, WindowMessenger.WindowMessengerMessageTypes.DragDropStateChange);
        }

        /// <summary>
        /// Method called when a wall palette item is concluding it's drag
        /// </summary>
        /// <param name="dragSourceInfo">Object returned with drag operation data</param>
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            // Let the view model know that a wall is not being dragged
            RoomCombineWorkspaceVM.IsWallDragInProgress = false;

            // Send a message that we are no longer in a drag and drop state
            MessagingPayload payload = new MessagingPayload();
            // Null marks the end of the drag and pairs with the parameter set in StartDrag.
            payload.Parameter = null;
            VMLocator.MainStatic.UIMessenger.Send(payload, WindowMessenger.WindowMessengerMessageTypes.DragDropStateChange);
        }
        #endregion IDragSource implement
    }
}
