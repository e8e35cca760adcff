namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Node type IDs the code tests for
    /// </summary>
    internal static class NodeType
    {
        /// <summary>
        /// Each value must equal a NodeTypeID stored in the configuration tables.
        /// </summary>
        public const uint BTI_TRAVERSER_IN = 5;
        public const uint BTI_TRAVERSER_OUT = 7;
        public const uint BTI_IN = 9;
        public const uint BTI_AMP_IN = 10;
        public const uint AUTOMIXER_PIN = 11;
    }
}
