namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// Operation of a drag and drop
    /// </summary>
    public enum DragDropOp
    {
        /// <summary>
        /// Each DND name shares its value with the plain name, so a switch can list only one of the
        /// two.
        /// </summary>
        None = 0,
        Move,
        Copy,
        Link,
        Add,
        AddPreset,
        Replicate,
        Swap,
        Scroll,
        DNDNone = None,
        DNDMove = Move,
        DNDCopy = Copy,
        DNDSwap = Swap
    }
}
