namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Parameter type IDs the code tests for
    /// </summary>
    internal static class ParameterType
    {
        /// <summary>
        /// Kept equal to Tables.ParameterType.ROOM_ID (639); change both together.
        /// </summary>
        public const uint ROOM_ID = 639;
    }
}
