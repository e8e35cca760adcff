/*
 * Holds each configuration table's name and column names as string constants, one nested static
 * class per table, with Name as the table's own name and the COL_ fields as its columns; the
 * values are the literal SQL identifiers, so a rename in the schema must be matched here.
 */
namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Names of the configuration tables and their columns
    /// </summary>
    internal static class Tables
    {
        internal static class AudioPortLink
        {
            public const string Name = "AudioPortLink";
            /// <summary>
            /// Same value as Node.COL_NodeID, yet a separate constant: editing one leaves the other
            /// as it was.
            /// </summary>
            public const string COL_NodeID = "NodeID";
            public const string COL_AudioPortID = "AudioPortID";
        }

        internal static class Block
        {
            /// <summary>
            /// Name is the table name "Block"; the table's column called Name is COL_Name, so the
            /// two must not be swapped when building SQL.
            /// </summary>
            public const string Name = "Block";
            public const string COL_BlockID = "BlockID";
            /// <summary>
            /// COL_BlockTypeID is declared in six of these classes (Block, BlockNodeMap, BlockType,
            /// MeterType, ParameterType and Scene); renaming that column means editing each.
            /// </summary>
            public const string COL_BlockTypeID = "BlockTypeID";
            public const string COL_Name = "Name";
            public const string COL_X = "X";
            public const string COL_Y = "Y";
            public const string COL_Width = "Width";
            public const string COL_Height = "Height";
            public const string COL_ParentBlockID = "ParentBlockID";
            public const string COL_RelativeID = "RelativeID";
        }

        internal static class BlockNodeMap
        {
            public const string Name = "BlockNodeMap";
            public const string COL_BlockTypeID = "BlockTypeID";
            public const string COL_NodeTypeID = "NodeTypeID";
            /// <summary>
            /// Values of this column include the NodeGroupingRuleID constants: 1 for many nodes per
            /// group and 11 for one node per group.
            /// </summary>
            public const string COL_GroupingRuleID = "GroupingRuleID";
            public const string COL_MinGroupNodeCount = "MinGroupNodeCount";
            public const string COL_MaxGroupNodeCount = "MaxGroupNodeCount";
            public const string COL_Name = "Name";
        }

        /// <summary>
        /// Inside Tables, the names BlockType, NodeType and ParameterType resolve to these nested
        /// classes, so code here must qualify the ID constants of the same names outside Tables
        /// with their namespace.
        /// </summary>
        internal static class BlockType
        {
            public const string Name = "BlockType";
            public const string COL_BlockTypeID = "BlockTypeID";
            public const string COL_BlockFamilyID = "BlockFamilyID";
            public const string COL_BType = "BType";
            public const string COL_UniquenessID = "UniquenessID";
            public const string COL_ParentBlockTypeID = "ParentBlockTypeID";
        }

        internal static class Meter
        {
            public const string Name = "Meter";
            public const string COL_MeterID = "MeterID";
            public const string COL_MeterTypeID = "MeterTypeID";
            public const string COL_MeterGroupID = "MeterGroupID";
            /// <summary>
            /// COL_MeterIndex appears in both Meter and MeterType with the same value.
            /// </summary>
            public const string COL_MeterIndex = "MeterIndex";
        }

        internal static class MeterGroup
        {
            public const string Name = "MeterGroup";
            public const string COL_MeterGroupID = "MeterGroupID";
            public const string COL_BlockID = "BlockID";
            public const string COL_Sequence = "Sequence";
        }

        internal static class MeterType
        {
            public const string Name = "MeterType";
            public const string COL_MeterTypeID = "MeterTypeID";
            public const string COL_BlockTypeID = "BlockTypeID";
            public const string COL_GroupingRuleID = "GroupingRuleID";
            public const string COL_Name = "Name";
            public const string COL_MeterIndex = "MeterIndex";
        }

        internal static class Node
        {
            public const string Name = "Node";
            public const string COL_NodeID = "NodeID";
            public const string COL_NodeTypeID = "NodeTypeID";
            public const string COL_NodeGroupID = "NodeGroupID";
            /// <summary>
            /// COL_Sequence has this same value in Node, NodeGroup, MeterGroup and ParameterGroup.
            /// </summary>
            public const string COL_Sequence = "Sequence";
            public const string COL_Name = "Name";
            public const string COL_DSPNodeID = "DSPNodeID";
            public const string COL_X = "X";
            public const string COL_Y = "Y";
        }

        /// <summary>
        /// Node, Meter and Parameter name a group column (NodeGroupID, MeterGroupID,
        /// ParameterGroupID) rather than a block; among these classes, BlockID is a column only of
        /// Block and the three group tables.
        /// </summary>
        internal static class NodeGroup
        {
            public const string Name = "NodeGroup";
            public const string COL_NodeGroupID = "NodeGroupID";
            public const string COL_BlockID = "BlockID";
            public const string COL_NodeTypeID = "NodeTypeID";
            public const string COL_Sequence = "Sequence";
        }

        internal static class NodeType
        {
            public const string Name = "NodeType";
            public const string COL_NodeTypeID = "NodeTypeID";
            public const string COL_Direction = "Direction";
            public const string COL_PortLink = "PortLink";
            public const string COL_Visible = "Visible";
        }

        internal static class Parameter
        {
            public const string Name = "Parameter";
            public const string COL_ParameterID = "ParameterID";
            public const string COL_ParameterTypeID = "ParameterTypeID";
            public const string COL_ParameterGroupID = "ParameterGroupID";
            public const string COL_WorkingValue = "WorkingValue";
            /// <summary>
            /// Min and Max are also columns of ParameterType, and OffAtMin of SceneValue, each as
            /// its own constant.
            /// </summary>
            public const string COL_Min = "Min";
            public const string COL_Max = "Max";
            public const string COL_OffAtMin = "OffAtMin";
        }

        internal static class ParameterGroup
        {
            public const string Name = "ParameterGroup";
            public const string COL_ParameterGroupID = "ParameterGroupID";
            public const string COL_BlockID = "BlockID";
            public const string COL_Sequence = "Sequence";
        }

        internal static class ParameterType
        {
            public const string Name = "ParameterType";
            public const string COL_ParameterTypeID = "ParameterTypeID";
            public const string COL_BlockTypeID = "BlockTypeID";
            public const string COL_ParameterIndex = "ParameterIndex";
            public const string COL_ParameterIndexTypeID = "ParameterIndexTypeID";
            public const string COL_GroupingRuleID = "GroupingRuleID";
            public const string COL_Grouping = "Grouping";
            public const string COL_Name = "Name";
            public const string COL_Min = "Min";
            public const string COL_Max = "Max";
            public const string COL_Linkable = "Linkable";
            public const string COL_ControlTypeID = "ControlTypeID";
            public const string COL_DataTypeID = "DataTypeID";
            public const string COL_TaperTypeID = "TaperTypeID";
            public const string COL_Resolution = "Resolution";
            public const string COL_ReadOnly = "ReadOnly";
            /// <summary>
            /// ROOM_ID is a uint ID, not a column name, and equals the ParameterType.ROOM_ID
            /// outside Tables (639); the two constants are separate, so a change to one is not seen
            /// by the other.
            /// </summary>
            public const uint ROOM_ID = 639;
        }

        internal static class Scene
        {
            public const string Name = "Scene";
            public const string COL_SceneID = "SceneID";
            /// <summary>
            /// Scene has BlockTypeID but no BlockID among its columns here.
            /// </summary>
            public const string COL_BlockTypeID = "BlockTypeID";
        }

        internal static class SceneValue
        {
            public const string Name = "SceneValue";
            public const string COL_SceneID = "SceneID";
            /// <summary>
            /// SceneValue's columns name a ParameterTypeID rather than the ParameterID that
            /// Parameter uses.
            /// </summary>
            public const string COL_ParameterTypeID = "ParameterTypeID";
            public const string COL_Value = "Value";
            public const string COL_OffAtMin = "OffAtMin";
        }
    }
}
