// Stand-in for WPF's System.Windows.DragEventArgs (PresentationCore, which Mono lacks), written from
// the view models' drop targets: where the pointer is over the view during a drag. Elements have no
// layout here (each sits at the origin of the view), so the position is the same relative to any
// of them. Like WPF's, it is made by the drag-and-drop machinery, not by the code that handles it.
namespace System.Windows
{
    public sealed class DragEventArgs : EventArgs
    {
        private readonly Point _position;

        internal DragEventArgs(Point position)
        {
            _position = position;
        }

        /// <summary>
        /// relativeTo is ignored here, unlike WPF, which gives the point relative to that element.
        /// </summary>
        public Point GetPosition(IInputElement relativeTo)
        {
            return _position;
        }
    }
}
