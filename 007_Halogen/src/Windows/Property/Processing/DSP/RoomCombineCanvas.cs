using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// The canvas of the room combine workspace: its Children are the ContentPresenters of the
    /// workspace items (rooms, walls) that SelectionAdorner draws its rubberband over and selects.
    /// It is not MiniRoomCombineCanvas, which only sizes itself to its children for the small
    /// room preview.
    /// </summary>
    public class RoomCombineCanvas : Canvas
    {
        private Point? _rubberbandSelectionStartPoint;

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            RoomCombineWorkspace_VM roomCombineWorkspaceVM = DataContext as RoomCombineWorkspace_VM;
            // e.Source == this leaves out clicks on child items. Any other press clears a pending
            // start point, so no rubberband begins.
            if (e.Source == this && e.ChangedButton == MouseButton.Left && roomCombineWorkspaceVM != null)
            {
                // A click on the empty workspace starts a rubberband selection
                _rubberbandSelectionStartPoint = e.GetPosition(this);
                roomCombineWorkspaceVM.SelectionManager.DeselectAll();
            }
            else
            {
                _rubberbandSelectionStartPoint = null;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // If the button is released before the mouse moves, the pending rubberband is
            // cancelled.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _rubberbandSelectionStartPoint = null;
            }

            // The adorner is created on the first move after the press, and then the start point
            // is cleared, so only one adorner is added per press.
            if (_rubberbandSelectionStartPoint.HasValue)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                // With no adorner layer above the canvas, no selection is drawn, but the start
                // point is still cleared.
                if (layer != null)
                {
                    layer.Add(new SelectionAdorner(this, DataContext as RoomCombineWorkspace_VM, _rubberbandSelectionStartPoint));
                }
                _rubberbandSelectionStartPoint = null;
            }
        }
    }
}
