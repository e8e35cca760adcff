using System.Windows.Controls;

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
    }
}
