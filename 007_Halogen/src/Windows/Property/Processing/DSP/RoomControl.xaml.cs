/*
 * Code-behind for one room in the room-combine workspace that turns mouse input on the room and
 * its thumbs into calls on the owning workspace view model. A preview mouse-down updates the
 * selection first, so the move and resize thumbs then act on the workspace's current selection. A
 * double-click switches the room-combine property to its detail workspace. The room view model is
 * read once from the DataContext at first load, and every handler reaches the workspace through
 * it.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class RoomControl
    {
        private WorkspaceRoom_VM _workspaceRoomVM;
        /// <summary>
        /// Set by the second press of a double-click and consumed on the following button release.
        /// </summary>
        private bool _didADoubleClick;
        /// <summary>
        /// Loaded can fire again when the control is re-added to the tree; this flag keeps only the
        /// first DataContext capture, so later DataContext changes are not picked up.
        /// </summary>
        private bool _loadedEventCalled;

        public RoomControl()
        {
            InitializeComponent();
            Loaded += RoomControl_Loaded;
            // Passing true registers for these events even after a child such as a thumb has
            // marked them handled, so a double-click on a thumb still counts.
            AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(RoomControl_MouseLeftButtonDown), true);
            AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(RoomControl_MouseLeftButtonUp), true);
        }

        private void RoomControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled) {
                return;
            }

            _loadedEventCalled = true;
            _workspaceRoomVM = DataContext as WorkspaceRoom_VM;
        }

        private void RoomControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double-click; the switch itself waits for
            // the matching button release.
            if (e.ClickCount == 2) {
                _didADoubleClick = true;
            }
        }

        private void RoomControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_didADoubleClick) {
                // Setting ActiveWorkspace to Detail on the owning room-combine property view model
                // swaps the view; the finally block clears the flag even if that chain throws, so
                // one double-click never acts twice.
                try {
                    (_workspaceRoomVM.RoomCombineWorkspaceVM.RoomCombineBlockVM.PropertyVM as RoomCombineProperty_VM).ActiveWorkspace = ACTIVE_ROOMCOMBINE_WORKSPACE.Detail;
                }
                finally {
                    _didADoubleClick = false;
                }
            }
        }

        private void _thumbMove_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The closed cursor shows during any drag on a move or resize thumb; each
            // DragCompleted handler then restores that thumb's own cursor.
            var thumb = sender as FrameworkElement;
            if (thumb != null) {
                CursorHelper.SetOnElement(ElsalixCursorType.Closed, thumb);
            }
        }


        #region MOVE : ROOM

        private void _thumbMoveRoom_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The move goes through the workspace, which applies it to the selection that
            // OnPreviewMouseDown already updated for this click.
            _workspaceRoomVM.RoomCombineWorkspaceVM.MoveSelectedItemsByDelta(e.HorizontalChange, e.VerticalChange);
        }

        private void _thumbMoveRoom_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbMoveRoom.Cursor = Cursors.SizeAll;
            _workspaceRoomVM.RoomCombineWorkspaceVM.MoveSelectedItemsCompleted();
        }

        #endregion

        #region RESIZE : ROOM : LEFT

        /// <summary>
        ///     SIZE : ROOM : LEFT
        ///     Modify the Room by Horizontal Change
        /// </summary>
        private void _thumbResizeLeft_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Both changes are passed along with the edge; the workspace view model decides which
            // of them applies to the left edge.
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsByDelta(ROOM_EDGE.Left, e.HorizontalChange, e.VerticalChange);
        }

        private void _thumbResizeLeft_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeLeft.Cursor = Cursors.SizeWE;
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsCompleted();
        }

        #endregion

        #region RESIZE : ROOM : TOP

        /// <summary>
        ///     RESIZE : ROOM : TOP
        ///     Modify the Room by Transform the Resize Control by Vertical Change
        /// </summary>
        private void _thumbResizeTop_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsByDelta(ROOM_EDGE.Top, e.HorizontalChange, e.VerticalChange);
        }

        private void _thumbResizeTop_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeTop.Cursor = Cursors.SizeNS;
            // Top and bottom thumbs restore the vertical-resize cursor, and left and right restore
            // the horizontal one; every edge ends with the same SizeSelectedRoomsCompleted call.
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsCompleted();
        }

        #endregion

        #region RESIZE : ROOM : RIGHT

        private void _thumbResizeRight_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsByDelta(ROOM_EDGE.Right, e.HorizontalChange, e.VerticalChange);
        }

        private void _thumbResizeRight_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeRight.Cursor = Cursors.SizeWE;
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsCompleted();
        }

        #endregion

        #region RESIZE : ROOM : BOTTOM

        private void _thumbResizeBottom_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsByDelta(ROOM_EDGE.Bottom, e.HorizontalChange, e.VerticalChange);
        }

        private void _thumbResizeBottom_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeBottom.Cursor = Cursors.SizeNS;
            _workspaceRoomVM.RoomCombineWorkspaceVM.SizeSelectedRoomsCompleted();
        }

        #endregion

        /// <summary>
        /// The tunneling preview event reaches this control before its thumbs see the press, so the
        /// selection is settled before any drag starts.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);


            // Ctrl or Shift, alone or together, toggles this room in the selection instead of
            // replacing it.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0) {
                // CTRL+Click or SHIFT+Click. Add to (or remove from) selection:
                if (_workspaceRoomVM.IsSelected) {
                    _workspaceRoomVM.RoomCombineWorkspaceVM.SelectionManager.RemoveFromSelection(_workspaceRoomVM);
                }
                else {
                    _workspaceRoomVM.RoomCombineWorkspaceVM.SelectionManager.AddToSelection(_workspaceRoomVM);
                }
            }
            else {
                // A simple click. If it's this item that's selected, do nothing.. Otherwise replace the selection with it.
                if (!_workspaceRoomVM.IsSelected) {
                    // A plain click on a room that is already selected keeps the whole selection,
                    // so a group of rooms can be dragged together.
                    _workspaceRoomVM.RoomCombineWorkspaceVM.SelectionManager.SelectItem(_workspaceRoomVM);
                }
            }

            e.Handled = false; // allow base.Drag..on.. to run (see http://stackoverflow.com/questions/4404428)
        }
    }
}
