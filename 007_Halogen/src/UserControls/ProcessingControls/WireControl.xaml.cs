/*
 * Shows one wire and maps three thumbs to workspace actions: the body thumb moves the current
 * selection, and each end-point thumb drags, snaps or restarts its end. On the first Loaded event
 * the control caches its Wire_VM and the nearest ProcessingCanvas ancestor, and every drag handler
 * uses both, so none may run before Loaded. Mouse-down on the body, or on an unconnected end,
 * updates the selection first: Ctrl or Shift toggles this wire, and a plain press on an unselected
 * wire calls SelectItem. One _isDragInProgress flag, shared by both ends, tells a real end-point
 * drag from a plain click, which starts a new wire from the end's connected node.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    public partial class WireControl : UserControl
    {

        #region Private members

        /// <summary>
        /// Null until WireControl_Loaded runs; every handler dereferences it without a check.
        /// </summary>
        private Wire_VM _wireVM;
        /// <summary>
        /// Null when no ProcessingCanvas is an ancestor, and the end-point drag handlers then
        /// throw.
        /// </summary>
        private ProcessingCanvas _processingCanvas;
        /// <summary>
        /// Set by the first DragDelta of either end point and cleared in the matching
        /// DragCompleted, so a press and release with no movement leave it false.
        /// </summary>
        private bool _isDragInProgress;
        private bool _loadedEventCalled;

        #endregion

        #region CTOR

        public WireControl()
        {
            this.InitializeComponent(); 

            this.Loaded += new RoutedEventHandler(WireControl_Loaded);

            // Set here because the thumbs exist only after InitializeComponent; the drag handlers
            // change these cursors and set them back.
            CursorHelper.SetOnElement(ElsalixCursorType.BlockSlide, _dragWireThumb);
            CursorHelper.SetOnElement(ElsalixCursorType.RotateCW, _dragEndPoint1Thumb);
            CursorHelper.SetOnElement(ElsalixCursorType.RotateCW, _dragEndPoint2Thumb);

        }

        #endregion

        #region Event Handlers

        private void WireControl_Loaded(object sender, RoutedEventArgs e)
        {

            if (_loadedEventCalled)
                return;

            _loadedEventCalled = true;

            // A hard cast, so a DataContext of another type throws InvalidCastException here,
            // while a null DataContext leaves _wireVM null.
            _wireVM = (Wire_VM)DataContext;
            _processingCanvas = getProcessingCanvas(this);
        }



        private void DragWireThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // PreviewMouseDown runs before the thumb starts dragging, so a plain press has
            // selected the wire by now, but a Ctrl or Shift press that removed it from the
            // selection moves nothing.
            if (_wireVM.IsSelected)
            {
                CursorHelper.SetOnElement(ElsalixCursorType.BlockSlideDrag, _dragWireThumb);
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartMovingSelectedItems();
            }
        }

        private void DragWireThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            CursorHelper.SetOnElement(ElsalixCursorType.BlockSlide, _dragWireThumb);

            // Pairs with StartMovingSelectedItems only if the selection state is unchanged since
            // DragStarted; the cursor is reset either way.
            if (_wireVM.IsSelected)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StopMovingSelectedItems();
        }

        private void DragWireThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_wireVM.IsSelected)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.MoveSelectedItemsByDelta(e.HorizontalChange, e.VerticalChange);
        }

        private void DragWireThumb_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A bitwise test, so Ctrl, Shift or both toggle membership instead of replacing the
            // selection.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
            {
                if (_wireVM.IsSelected)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_wireVM);
                else
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_wireVM, true);
            }
            else
            {
                if (!_wireVM.IsSelected)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_wireVM);
            }
        }



        private void DragEndPoint1Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            CursorHelper.SetOnElement(ElsalixCursorType.Sweeper, _dragEndPoint1Thumb);
            // The Sweeper cursor stays until DragCompleted sees a real drag.
            _wireVM.EndPoint1VM.StartMovingEndPoint();
        }

        private void DragEndPoint1Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Only a delta marks the gesture as a drag, which PreviewMouseUp and DragCompleted
            // read.
            _isDragInProgress = true;

            Point mousePoint = Mouse.GetPosition(_processingCanvas);
            // The end point's pixel position is in this control's coordinates and is moved into
            // canvas coordinates, so it matches the mouse position for the snap.
            Point p1 = TranslatePoint(new Point(_wireVM.EndPoint1VM.XPixelPos, _wireVM.EndPoint1VM.YPixelPos), _processingCanvas);

            Point p2 = _processingCanvas.GetWiringSnapPosition(mousePoint, p1);
            // The snapped point comes back in canvas coordinates and is turned back into this
            // control's coordinates before the end point is moved.
            p2 = _processingCanvas.TranslatePoint(p2, this);

            _wireVM.EndPoint1VM.MoveEndPointToPoint(p2);
        }

        private void DragEndPoint1Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Without a delta, StopMovingEndPoint is not called and the cursor is not reset to
            // RotateCW.
            if (_isDragInProgress)
            {
                _isDragInProgress = false;
                CursorHelper.SetOnElement(ElsalixCursorType.RotateCW, _dragEndPoint1Thumb);
                _wireVM.EndPoint1VM.StopMovingEndPoint();
            }
        }

        private void DragEndPoint1Thumb_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // PreviewMouseUp tunnels before the thumb's own mouse-up raises DragCompleted, so the
            // flag still shows whether this gesture moved; a still click on a connected end starts
            // a wire from its node.
            if (_wireVM.EndPoint1VM.IsConnected && !_isDragInProgress)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartWire(_wireVM.EndPoint1VM.ConnectedNodeVM);
        }

        private void DragEndPoint1Thumb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering a connected end highlights its node as a wiring source or target.
            if (_wireVM.EndPoint1VM.IsConnected && _wireVM.EndPoint1VM.ConnectedNodeVM != null)
                _wireVM.EndPoint1VM.ConnectedNodeVM.IsWiringSourceTarget = true;
        }

        private void DragEndPoint1Thumb_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // In wire mode the highlight is kept after the pointer leaves, so the node stays
            // marked while the wire is drawn.
            if (_wireVM.EndPoint1VM.IsConnected && _wireVM.EndPoint1VM.ConnectedNodeVM != null && !VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode)
                _wireVM.EndPoint1VM.ConnectedNodeVM.IsWiringSourceTarget = false;
        }

        private void DragEndPoint1Thumb_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A press on a connected end leaves the selection alone, so it can start a wire via
            // PreviewMouseUp without selecting the wire.
            if (_wireVM.EndPoint1VM.IsConnected)
                return;
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
            {
                if (_wireVM.IsSelected)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_wireVM);
                else
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_wireVM, true);
            }
            else
            {
                if (!_wireVM.IsSelected)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_wireVM);
            }
        }



        private void DragEndPoint2Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            CursorHelper.SetOnElement(ElsalixCursorType.Sweeper, _dragEndPoint2Thumb);
            // Mirrors the EndPoint1 handlers for the other end, sharing the same _isDragInProgress
            // flag.
            _wireVM.EndPoint2VM.StartMovingEndPoint();
        }

        private void DragEndPoint2Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _isDragInProgress = true;

            Point mousePoint = Mouse.GetPosition(_processingCanvas);
            // The same coordinate round trip as for EndPoint1: wire coordinates to canvas, snap
            // there, then back.
            Point p1 = TranslatePoint(new Point(_wireVM.EndPoint2VM.XPixelPos, _wireVM.EndPoint2VM.YPixelPos), _processingCanvas);

            Point p2 =  _processingCanvas.GetWiringSnapPosition(mousePoint, p1);
            p2 = _processingCanvas.TranslatePoint(p2, this);
            
            _wireVM.EndPoint2VM.MoveEndPointToPoint(p2);
        }

        private void DragEndPoint2Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // As for EndPoint1, a press with no movement skips StopMovingEndPoint and the cursor
            // reset.
            if (_isDragInProgress)
            {
                _isDragInProgress = false;
                CursorHelper.SetOnElement(ElsalixCursorType.RotateCW, _dragEndPoint2Thumb);
                _wireVM.EndPoint2VM.StopMovingEndPoint();
            }
        }
       
        private void DragEndPoint2Thumb_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Read before DragCompleted clears the flag, so only a still click starts a wire from
            // this end's node.
            if (_wireVM.EndPoint2VM.IsConnected && !_isDragInProgress)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartWire(_wireVM.EndPoint2VM.ConnectedNodeVM);  
        }

        private void DragEndPoint2Thumb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_wireVM.EndPoint2VM.IsConnected && _wireVM.EndPoint2VM.ConnectedNodeVM != null)
                _wireVM.EndPoint2VM.ConnectedNodeVM.IsWiringSourceTarget = true; 
        }

        private void DragEndPoint2Thumb_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Kept lit during wire mode, as for EndPoint1.
            if (_wireVM.EndPoint2VM.IsConnected && _wireVM.EndPoint2VM.ConnectedNodeVM != null && !VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode)
                _wireVM.EndPoint2VM.ConnectedNodeVM.IsWiringSourceTarget = false; 
        }

        private void DragEndPoint2Thumb_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // As for EndPoint1, a connected end does not change the selection.
            if (_wireVM.EndPoint2VM.IsConnected)
                return;
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
            {
                if (_wireVM.IsSelected)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_wireVM);
                else
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_wireVM, true);
            }
            else
            {
                if (!_wireVM.IsSelected)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_wireVM);
            }
        }
        #endregion


        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the first ProcessingCanvas, or
        /// null when the root is reached without one.
        /// </summary>
        private ProcessingCanvas getProcessingCanvas(DependencyObject element)
        {
            while (element != null && !(element is ProcessingCanvas))
            {
                element = VisualTreeHelper.GetParent(element);
            }

            return element as ProcessingCanvas;
        }
    }
}
