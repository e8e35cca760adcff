namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// A view model things are dropped on
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// Also called when the drag enters. Set DragSourceInfo.Operation here to choose the
        /// effects.
        /// </summary>
        void DragOver(DropTargetInfo dropInfo);

        void Drop(DropTargetInfo dropInfo);

        void DragLeave(DropTargetInfo dropInfo);
    }
}
