namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// A view model things are dragged from
    /// </summary>
    public interface IDragSource
    {
        /// <summary>
        /// Set Data to start the drag; leaving it null declines it.
        /// </summary>
        void StartDrag(DragSourceInfo dragSourceInfo);

        /// <summary>
        /// Called after every StartDrag, whether or not a drag ran.
        /// </summary>
        void EndDrag(DragSourceInfo dragSourceInfo);
    }
}
