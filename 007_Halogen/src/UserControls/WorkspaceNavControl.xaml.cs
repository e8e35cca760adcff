/*
 * Turns keyboard, mouse-wheel and pan-thumb input on the workspace canvas into pan and zoom calls
 * on the NavigationManager_VM held in DataContext, and each handler does nothing when DataContext
 * is not that type. Each key is mapped to a direction and a move size, and Shift changes several
 * of those mappings. Holding Shift also turns on thumb panning, which stays on until Shift is
 * released or the mouse leaves the canvas. After its own handling, each key handler forwards the
 * event to outside subscribers. Loaded and mouse-down give keyboard focus to the canvas so that
 * these key handlers receive input.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.View.UserControls
{
    public partial class WorkspaceNavControl : UserControl
    {

        #region PUBLIC EVENTS

        /// <summary>
        /// WorkspaceCanvas_KeyDown raises this after handling navigation keys, so subscribers may
        /// get an event whose Handled flag is already true.
        /// </summary>
        public delegate void KeyDownHandler(object sender, KeyEventArgs e);
        public event KeyDownHandler OnWorkspaceKeyDown;

        /// <summary>
        /// delegate
        /// </summary>
        public delegate void KeyUpHandler(object sender, KeyEventArgs e);

        /// <summary>
        /// event 
        /// </summary>
        public event KeyUpHandler OnWorkspaceKeyUp;
        #endregion PUBLIC EVENTS

        #region PRIVATE DATA
        /// <summary>
        /// flag indicating first time for init
        /// </summary>
        private bool _initialized;
		#endregion PRIVATE DATA

        #region CONSTRUCTORS
        /// <summary>
        /// default CTOR
        /// </summary>
        public WorkspaceNavControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// finds the workspace navigation canvas
        /// </summary>
        public Canvas GetWorkspaceNavCanvas() 
        {
            // Looks the canvas up by its element name, and callers in this class check the result
            // for null before using it.
            return ControlHelper.FindChild<Canvas>(this, "WorkspaceCanvas");
        }
        #endregion CONSTRUCTORS

        #region EVENT HANDLERS

        /// <summary>
        /// handles dragging of workspace pan thumb
        /// </summary>
        private void WorkspacePanThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {

            NavigationManager_VM navigationManager = DataContext as NavigationManager_VM;
            if (navigationManager != null)
            {
                // The thumb's drag offsets are packed into a Point, with X as the horizontal
                // change and Y as the vertical change, and handed to PanWS.
                Point point = new Point(e.HorizontalChange, e.VerticalChange);
                navigationManager.PanWS(point);
            }
        }

        /// <summary>
        /// key down event passthroughs
        /// </summary>
        private void WorkspaceCanvas_KeyDown(object sender, KeyEventArgs e)
        {
            // Each navigation case marks the event handled; keys not listed here are left
            // unhandled and are only forwarded to subscribers.
            switch (e.Key)
            {
                case Key.Down:
                    MoveMapOnClick(MOVE_DIRECTION.DOWN, MOVE_TYPE.UNIT);
                    e.Handled = true;
                    break;

                case Key.End:
                    // End with Shift moves right by a whole canvas and plain End moves left by
                    // one; Home below does the same with the WORKING move type.
                    if(Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        MoveMapOnClick(MOVE_DIRECTION.RIGHT,MOVE_TYPE.CANVAS);
                    }
                    else
                    {
                        MoveMapOnClick(MOVE_DIRECTION.LEFT,MOVE_TYPE.CANVAS);  
                    }
                    e.Handled = true;
                    break;

                case Key.Home:
                     if(Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        MoveMapOnClick(MOVE_DIRECTION.RIGHT,MOVE_TYPE.WORKING);
                    }
                    else
                    {
                        MoveMapOnClick(MOVE_DIRECTION.LEFT,MOVE_TYPE.WORKING);  
                    }
                    e.Handled = true;
                    break;

                case Key.Left :
                    MoveMapOnClick(MOVE_DIRECTION.LEFT, MOVE_TYPE.UNIT);
                    e.Handled = true;
                    break;

                case Key.Next :
                    // Key.Next is Page Down: without Shift it pages down and with Shift it pages
                    // right, while Key.Prior (Page Up) mirrors this with up and left.
                    if(Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        MoveMapOnClick(MOVE_DIRECTION.RIGHT,MOVE_TYPE.PAGE);
                    }
                    else
                    {
                        MoveMapOnClick(MOVE_DIRECTION.DOWN,MOVE_TYPE.PAGE);
                    }
                     e.Handled = true;
                     break;
                case Key.Prior:
                    if(Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        MoveMapOnClick(MOVE_DIRECTION.LEFT,MOVE_TYPE.PAGE);
                    }
                    else
                    {
                        MoveMapOnClick(MOVE_DIRECTION.UP,MOVE_TYPE.PAGE);
                    }
                    e.Handled = true;
                    break;

                case Key.Right :
                    MoveMapOnClick(MOVE_DIRECTION.RIGHT, MOVE_TYPE.UNIT);
                    e.Handled = true;
                    break;

                // Pressing either Shift key turns on thumb panning in the view model, and the
                // matching release in WorkspaceCanvas_KeyUp turns it off.
                case Key.RightShift: 
                case Key.LeftShift :
                    AltKeyNavigationEnabled(AltKeyNav.KEY_DOWN);
                    e.Handled = true;
                    break;

                case Key.Up :
                    MoveMapOnClick(MOVE_DIRECTION.UP, MOVE_TYPE.UNIT);
                    e.Handled = true;
                    break;
            }
            // Subscribers are told about every key, after any navigation call made above.
            if (OnWorkspaceKeyDown != null)
            {
                OnWorkspaceKeyDown(sender, e);
            }
        }

        /// <summary>
        /// number keys event passthrough
        /// </summary>
        private void WorkspaceCanvas_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.RightShift: 
                case Key.LeftShift :
                    AltKeyNavigationEnabled(AltKeyNav.KEY_UP);
                    e.Handled = true;
                    break;
            }
            // Key-up is forwarded for every key, including Shift after thumb panning has already
            // been switched off.
            if (OnWorkspaceKeyUp != null)
            {
                OnWorkspaceKeyUp(sender, e);
            }
        }

        /// <summary>
        /// moves map on key event
        /// </summary>
        private void MoveMapOnClick(MOVE_DIRECTION direction, MOVE_TYPE units)
        {
            // Shared by the arrow, Home/End and page keys; with no NavigationManager_VM in
            // DataContext nothing moves, but the caller still marks the key handled.
            NavigationManager_VM navigationManager = DataContext as NavigationManager_VM;
            if (navigationManager != null)
            {
                navigationManager.PanWorkspace(direction, units);
            }
        }
        
        /// <summary>
        /// alt and arrow key events
        /// </summary>
        private void AltKeyNavigationEnabled(AltKeyNav keyState)
        {
            NavigationManager_VM navigationManager = DataContext as NavigationManager_VM;
            if (navigationManager != null)
            {
                // This is true only for KEY_DOWN, so both KEY_UP callers, Shift release and mouse
                // leave, switch thumb panning off.
                navigationManager.WS_ThumbPanIsEnabled = keyState == AltKeyNav.KEY_DOWN;
            }
        }

        /// <summary>
        /// pans or zooms the workspace on mouse wheel
        /// </summary>
        public void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            NavigationManager_VM navigationManager = DataContext as NavigationManager_VM;
            if (navigationManager != null)
            {
                // A zero delta is ignored and left unhandled, so the event keeps routing.
                if (e.Delta != 0)
                {
                    FrameworkElement element = (FrameworkElement)this;
                    // The zoom anchor is the mouse position relative to this whole control, not to
                    // the inner canvas.
                    Point position = Mouse.GetPosition(element);

                    // Only the sign of Delta is used: a delta of 120 and one of 480 both give dir
                    // = 1, which means a single unit step or a single zoom step.
                    int dir = 1;
                    if(e.Delta <0) dir = -1;
                    // ModifierKeys is compared for equality, so only Shift alone or Control alone
                    // selects a mode; Shift+Control falls through to vertical panning.
                    if(System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
                    {
                        // With Shift, wheel forward pans left and wheel back pans right.
                        navigationManager.PanWorkspace(dir > 0 ? MOVE_DIRECTION.LEFT : MOVE_DIRECTION.RIGHT, MOVE_TYPE.UNIT);
                    }
                    else if(System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                    {
                       
                        // With Control, wheel forward zooms in at the pointer and wheel back zooms
                        // out.
                        navigationManager.ZoomAtPoint(position, dir > 0  ? ZOOM_DIRECTION.INCREASE : ZOOM_DIRECTION.DECREASE);
                    }
                    else
                    {
                        // With no modifier, wheel forward pans up and wheel back pans down, one
                        // unit per wheel event.
                        navigationManager.PanWorkspace(dir > 0 ? MOVE_DIRECTION.UP : MOVE_DIRECTION.DOWN, MOVE_TYPE.UNIT);
                    }
                   
                    // Set only when a view model is present and the delta is nonzero, so the wheel
                    // event stops here after a pan or zoom.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// mouse leave event handler
        /// </summary>
        private void WorkspaceCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            // Switches thumb panning off when the pointer leaves, so panning does not stay enabled
            // for a pointer outside the canvas while Shift is held.
            AltKeyNavigationEnabled(AltKeyNav.KEY_UP);
        }

        /// <summary>
        /// mouse down event handler
        /// </summary>
        private void WorkspaceCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = sender as IInputElement;
            if (element != null)
            {
                // A click moves keyboard focus to the clicked element so the canvas key handlers
                // receive later key presses.
                Keyboard.Focus(element);
            }
        }

        /// <summary>
        /// focuses the canvas and sets up the pan thumb cursor
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           // Focus is given on every Loaded, since WPF can load a control more than once, while
           // the cursor setup below runs only until it succeeds.
           Canvas canvas = this.GetWorkspaceNavCanvas();
            if ( canvas!= null)
            {
                Keyboard.Focus(canvas);
            }
            //// finds thumb for pan and assigns it a cursor
            if (!_initialized)
            {
                // _initialized is set only when the thumb is found, so a missing thumb is looked
                // up again on the next Loaded.
                Thumb thumb = ControlHelper.FindChild<Thumb>(this, "WorkspacePanThumb");
                if (thumb != null)
                {
                    CursorHelper.SetOnElement(ElsalixCursorType.Drag_Grab, thumb);
                    _initialized = true;
                }
            }
        }

        /// <summary>
        /// changes cursor style to closed hand for dragging
        /// </summary>
        private void WorkspacePanThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            Thumb thumb = sender as Thumb;
            if (thumb != null)
            {
                // Shows the closed-hand cursor while the thumb is dragged; DragCompleted restores
                // the open-hand Drag_Grab cursor that was set at load.
                CursorHelper.SetOnElement(ElsalixCursorType.Drag_Grabbing, thumb);
            }

        }

        /// <summary>
        /// restores cursor to open hand after dragging
        /// </summary>
        private void WorkspacePanThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            Thumb thumb = sender as Thumb;
            if (thumb != null)
            {
                CursorHelper.SetOnElement(ElsalixCursorType.Drag_Grab, thumb);
            }

        }
        #endregion EVENT HANDLERS
    }
}
