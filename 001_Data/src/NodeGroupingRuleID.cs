namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Node grouping rules of the BlockNodeMap table
    /// </summary>
    internal static class NodeGroupingRuleID
    {
        /// <summary>
        /// These values must match the GroupingRuleID entries stored in BlockNodeMap.
        /// </summary>
        public const uint MANY_NODES_PER_NODE_GROUP = 1;
        public const uint ONE_NODE_PER_NODE_GROUP = 11;
    }
}
