using System.Windows;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// What a drop target is told about a drag over it
    /// </summary>
    public class DropTargetInfo
    {
        #region Public Properties

        /// <summary>
        /// The dragged source's Data. It is null when the drag didn't start in DragDrop.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// It is a live event: its Effects are overwritten after the target returns.
        /// </summary>
        public DragEventArgs DragEventArgs { get; set; }

        public DragSourceInfo DragSourceInfo { get; set; }

        public UIElement VisualTarget { get; set; }

        #endregion
    }
}
