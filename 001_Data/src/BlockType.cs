namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Block type IDs the code tests for
    /// </summary>
    internal static class BlockType
    {
        /// <summary>
        /// Each value must equal a BlockTypeID stored in the BlockType table.
        /// </summary>
        public const uint ROOM_COMBINER_BACKGROUND = 84;
        public const uint ROOM_PROCESSOR = 85;
        public const uint ROOM_BACKGROUND_RECT = 91;
    }
}
