/*
 * Draws one wall of the room-combine workspace and lets the user select, move and resize it.
 * Orientation sizes the wall borders and places the link panel from RoomCombineUtil measures. The
 * first Loaded caches the WorkspaceWall_VM from DataContext, and every thumb and mouse handler
 * goes through it. Each resize thumb sends its drag deltas, with the matching wall edge, to the
 * workspace's SizeWallByDelta and calls SizeWallCompleted when the drag ends. A preview mouse-down
 * updates the workspace selection before the thumbs see the press.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for WallControl.xaml
    /// </summary>
    public partial class WallControl : UserControl
    {
        #region Orientation

        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(WALL_ORIENTATION), typeof(WallControl),
                new FrameworkPropertyMetadata(WALL_ORIENTATION.NONE, new PropertyChangedCallback(OnOrientationChanged)));

        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Elsalix")]
        public WALL_ORIENTATION Orientation
        {
            get { return (WALL_ORIENTATION)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        private static void OnOrientationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            WallControl owner = o as WallControl;
            if (owner != null)
            {
                // Any value other than VERTICAL, including NONE, takes the horizontal branch. The
                // link panel overlap is LINK_PANEL_LENGTH - LINK_PANEL_HEIGHT - wallThick. With a
                // wall thickness of 3 that is 40 - 7 - 3 = 30, used as a negative right margin
                // when vertical and a negative top margin when horizontal, with -7 on the opposite
                // side.
                const double LINK_PANEL_LENGTH = 40;
                const double LINK_PANEL_HEIGHT = 7;
                double wallThick = RoomCombineUtil.GetWallThickness();

                if (owner.Orientation == WALL_ORIENTATION.VERTICAL)
                {
                    // For a vertical wall the line is 1 wide, and both open-wall borders are
                    // wallThick wide and the vertical open length tall.
                    double length = RoomCombineUtil.GetOpenWallLength_Vert();
                    owner._borderWallLine.Width = 1;
                    owner._borderWallOpen1.Width = wallThick;
                    owner._borderWallOpen1.Height = length;
                    owner._borderWallOpen2.Width = wallThick;
                    owner._borderWallOpen2.Height = length;
                    owner._linkPanelOpen.Margin = new Thickness(-LINK_PANEL_HEIGHT, 20, -(LINK_PANEL_LENGTH - LINK_PANEL_HEIGHT - wallThick), 0);
                    owner._linkPanelOpen.LayoutTransform = new RotateTransform(0);
                }
                else
                {
                    // For a horizontal wall this is swapped: a 1-high line, with open-wall borders
                    // as long as the horizontal open length and wallThick high.
                    double length = RoomCombineUtil.GetOpenWallLength_Horz();
                    owner._borderWallLine.Height = 1;
                    owner._borderWallOpen1.Width = length;
                    owner._borderWallOpen1.Height = wallThick;
                    owner._borderWallOpen2.Width = length;
                    owner._borderWallOpen2.Height = wallThick;
                    owner._linkPanelOpen.Margin = new Thickness(39, -(LINK_PANEL_LENGTH - LINK_PANEL_HEIGHT - wallThick), 0, -LINK_PANEL_HEIGHT);
                    // The horizontal link panel is turned by -90 and offset 39 along the wall,
                    // whereas the vertical one stays upright at 20 down.
                    owner._linkPanelOpen.LayoutTransform = new RotateTransform(-90);
                }
            }
        }

        #endregion

        #region Initialization

        public WallControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(WallControl_Loaded);
        }

        void WallControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, so the flag limits
            // the view model cache and cursor setup to the first time. DataContext is read only
            // here, so the handlers below need Loaded to have run with a WorkspaceWall_VM context.
            if (_loadedEventCalled)
                return;

            _loadedEventCalled = true;
            _workspaceWallVM = this.DataContext as WorkspaceWall_VM;
            CursorHelper.SetOnElement(ElsalixCursorType.MoveOpen, this);
        }

        #endregion

        #region Move Thumb Events

        /// <summary>
        /// Starting a move sets MoveClose on the dragged element, while the control itself keeps
        /// the MoveOpen cursor set in Loaded.
        /// </summary>
        void _thumbMove_DragStarted(object sender, DragStartedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
                CursorHelper.SetOnElement(ElsalixCursorType.MoveClose, element);
        }

        /// <summary>
        /// Each edge's DragDelta passes both the horizontal and vertical change together with the
        /// wall's matching edge object. How the delta is applied is left to SizeWallByDelta.
        /// </summary>
        void _thumbResizeLeft_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallByDelta(_workspaceWallVM, _workspaceWallVM.LeftEdge, e.HorizontalChange, e.VerticalChange);
        }

        /// <summary>
        /// Each DragCompleted restores the thumb's resize cursor before telling the workspace that
        /// the resize ended: SizeWE for left and right, SizeNS for top and bottom.
        /// </summary>
        void _thumbResizeLeft_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeLeft.Cursor = Cursors.SizeWE;
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallCompleted();
        }

        void _thumbResizeTop_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallByDelta(_workspaceWallVM, _workspaceWallVM.TopEdge, e.HorizontalChange, e.VerticalChange);
        }

        void _thumbResizeTop_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeTop.Cursor = Cursors.SizeNS;
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallCompleted();
        }

        void _thumbResizeRight_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallByDelta(_workspaceWallVM, _workspaceWallVM.RightEdge, e.HorizontalChange, e.VerticalChange);
        }

        void _thumbResizeRight_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeRight.Cursor = Cursors.SizeWE;
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallCompleted();
        }

        void _thumbResizeBottom_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallByDelta(_workspaceWallVM, _workspaceWallVM.BottomEdge, e.HorizontalChange, e.VerticalChange);
        }

        void _thumbResizeBottom_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _thumbResizeBottom.Cursor = Cursors.SizeNS;
            _workspaceWallVM.RoomCombineWorkspaceVM.SizeWallCompleted();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// This is a tunnelling preview handler, so it runs before the thumbs inside the control
        /// get the press. Ctrl or Shift toggles this wall in the selection. A plain press on an
        /// unselected wall passes it to SelectItem, and a plain press on a selected wall leaves the
        /// selection unchanged, so a drag starts with the selection as it was.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
            {
                if (_workspaceWallVM.IsSelected)
                    _workspaceWallVM.RoomCombineWorkspaceVM.SelectionManager.RemoveFromSelection(_workspaceWallVM);
                else
                    _workspaceWallVM.RoomCombineWorkspaceVM.SelectionManager.AddToSelection(_workspaceWallVM);
            }
            else if (!_workspaceWallVM.IsSelected)
            {
                _workspaceWallVM.RoomCombineWorkspaceVM.SelectionManager.SelectItem(_workspaceWallVM);
            }

            // Leaving Handled false lets the press continue to the thumbs, so drags still start.
            e.Handled = false;
        }

        #endregion
        #region Variable Declaration

        /// <summary>
        /// This is set once in Loaded, and stays null until then or if DataContext is not a
        /// WorkspaceWall_VM.
        /// </summary>
        WorkspaceWall_VM _workspaceWallVM;

        bool _loadedEventCalled = false;
        #endregion
    }
}
