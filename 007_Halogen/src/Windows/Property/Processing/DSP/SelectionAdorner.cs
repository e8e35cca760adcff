/*
 * Draws a rubber-band rectangle over the room-combine canvas and selects the items it fully
 * encloses. The adorner is created with the drag start point; each mouse move with the left button
 * held records the end point, rebuilds the selection and redraws. Releasing the button removes the
 * adorner from the canvas's adorner layer, which ends the gesture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;

using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public class SelectionAdorner : Adorner
    {
        private Point?                               _startPoint;
        private Point?                               _endPoint;
        private Pen                                  _rubberbandPen;
        private RoomCombineCanvas                    _roomCombineCanvas;
        private RoomCombineWorkspace_VM _roomCombineWorkspaceVM;

        public SelectionAdorner(RoomCombineCanvas roomCombineCanvas, RoomCombineWorkspace_VM roomCombineWorkspaceVM, Point? dragStartPoint)
            : base(roomCombineCanvas)
        {
            _roomCombineCanvas                     = roomCombineCanvas;
            _roomCombineWorkspaceVM = roomCombineWorkspaceVM;
            _startPoint                = dragStartPoint;
            _rubberbandPen             = new Pen((Brush)(object)RH.Get("RFUI.Brush.Selection_Border"), 1);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed) {
                if (!IsMouseCaptured) {
                    // Capturing the mouse keeps move and up events coming to the adorner even when
                    // the pointer leaves the canvas.
                    CaptureMouse();
                }
                _endPoint = e.GetPosition(this);
                UpdateSelection();
                InvalidateVisual();
            }
            else {
                if (IsMouseCaptured) {
                    ReleaseMouseCapture();
                }
            }
            e.Handled = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsMouseCaptured) {
                ReleaseMouseCapture();
            }

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(_roomCombineCanvas);
            if (adornerLayer != null) {
                adornerLayer.Remove(this);
            }

            e.Handled = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // The transparent fill covers the whole adorner, so it is hit-testable everywhere and
            // receives mouse events, not only where the band is drawn.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            if (_startPoint.HasValue && _endPoint.HasValue) {
                // A Rect built from two corner points spans both of them, so dragging up or to the
                // left still gives a rectangle with positive size.
                dc.DrawRectangle((Brush)(object)RH.Get("RFUI.Brush.Selection_Fill"), _rubberbandPen, new Rect(_startPoint.Value, _endPoint.Value));
            }
        }

        private void UpdateSelection()
        {
            // The selection is rebuilt from scratch on every move, so items the band no longer
            // covers drop out of it.
            _roomCombineWorkspaceVM.SelectionManager.DeselectAll();
            Rect rubberBand = new Rect(_startPoint.Value, _endPoint.Value);
            foreach (ContentPresenter presenter in _roomCombineCanvas.Children) {
                // The layout slot is in canvas coordinates, as are the adorner's points because it
                // adorns the canvas; an item counts only if its whole slot lies inside the band.
                Rect bounds = LayoutInformation.GetLayoutSlot(presenter);
                if (rubberBand.Contains(bounds)) {
                    WorkspaceItem_VM item = presenter.Content as WorkspaceItem_VM;
                    if (item != null) {
                        _roomCombineWorkspaceVM.SelectionManager.AddToSelection(item);
                    }
                }
            }
        }
    }
}
