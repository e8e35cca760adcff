/*
 * Builds the nodes, node groups, parameters and parameter groups of a new block from type tables
 * in the SQLite database. It fills the block message's collections and appends matching INSERT
 * statements to its sql text. Each builder reads template rows with readData, numbers new rows by
 * counting up from getNextIndex, and uses the block's position, size, name and type ID.
 * CreateRoomProcessorParameters repeats rows per input or per room, then calls
 * CreateRoomControlParameters for the three types it leaves out of its own query. The SQL
 * collected on the block is not executed here, and SqlText escapes every quoted text value.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Elsalix.common.messages.model;
using System.Runtime.CompilerServices;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Creates one node per BlockNodeMap row for the block's type and groups consecutive rows
        /// of the same node type into node groups. Input nodes (direction 1) stack down the left
        /// edge and all others down the right edge, starting headerHeight below the block's top.
        /// AudioPortID is stored on every node and used in every AudioPortLink row.
        /// </summary>
        private void CreateNodes(ref Block blockMsg, double headerHeight, uint AudioPortID = 0)
        {
            // The block type ID is joined straight into the SQL text; the query has no ORDER BY,
            // so grouping follows the order in which rows come back.
            string sqlcmd = "\r\n                SELECT bnm.NodeTypeID, bnm.GroupingRuleID, bnm.MinGroupNodeCount, bnm.MaxGroupNodeCount, bnm.Name, nt.Direction, nt.PortLink, nt.Visible\r\n                FROM BlockNodeMap bnm, NodeType nt\r\n                WHERE bnm.BlockTypeID = " + blockMsg.blockTypeId.ToString() + "\r\n                AND nt.NodeTypeID = bnm.NodeTypeID;";
            DataRowCollection tmpDataRows = readData(sqlcmd);
            // Placeholder group, replaced as soon as a row starts a group; with currNodeType at 0
            // the first row does so unless its NodeTypeID is 0.
            NodeGroup tmpNGMsg = new NodeGroup();
            // Separate counters give each edge its own one-unit spacing: inY for input nodes, outY
            // for all others.
            uint inY = 0;
            uint outY = 0;
            // IDs are counted up locally from these starting values; nothing reaches the tables
            // until blockMsg.sql is executed.
            uint NodeIndex = getNextIndex("Node");
            uint NGIndex = getNextIndex("NodeGroup");
            // NGSequence orders groups within the block; NodeSeq restarts at 0 for each group and
            // orders the nodes inside it.
            uint NGSequence = 0;
            uint NodeSeq = 0;
            uint currNodeType = 0;
            foreach (DataRow row in tmpDataRows)
            {
                Node tmpNodeMsg = new Node();
                tmpNodeMsg.action = Node.NodeAction.Create;
                tmpNodeMsg.direction = Convert.ToUInt32(row["Direction"]);
                tmpNodeMsg.groupRuleId = Convert.ToUInt32(row["GroupingRuleID"]);
                tmpNodeMsg.nodeId = NodeIndex;
                // Every row uses up a node ID, including hidden nodes that end up with no Node
                // row.
                NodeIndex++;
                tmpNodeMsg.portLink = Convert.ToBoolean(row["PortLink"]);
                // Direction 1 places the node on the left edge. Example: block Y 10 and
                // headerHeight 2.5 put the first input at Y 12.5 and the second at 13.5.
                if (tmpNodeMsg.direction == 1)
                {
                    tmpNodeMsg.X = blockMsg.X;
                    tmpNodeMsg.Y = blockMsg.Y + headerHeight + inY;
                    inY++;
                }
                else
                {
                    // Any other direction sits on the right edge at X + width - 1, e.g. block X 4
                    // with width 6 gives X 9.
                    tmpNodeMsg.X = blockMsg.X + blockMsg.width - 1;
                    tmpNodeMsg.Y = blockMsg.Y + headerHeight + outY;
                    outY++;
                }
                tmpNodeMsg.nodeTypeID = Convert.ToUInt32(row["NodeTypeID"]);
                tmpNodeMsg.audioPortID = AudioPortID;
                tmpNodeMsg.visible = Convert.ToBoolean(row["Visible"]);

                // A new group starts when the node type differs from the previous row's, and
                // always for grouping rule 11, so rule 11 gives each of its nodes its own group.
                if (currNodeType != tmpNodeMsg.nodeTypeID || tmpNodeMsg.groupRuleId == 11)
                {
                    currNodeType = tmpNodeMsg.nodeTypeID;
                    tmpNGMsg = new NodeGroup();
                    tmpNGMsg.minGroupNodeCount = Convert.ToUInt32(row["MinGroupNodeCount"]);
                    tmpNGMsg.maxGroupNodeCount = Convert.ToUInt32(row["MaxGroupNodeCount"]);
                    tmpNGMsg.action = NodeGroup.NodeGroupAction.Create;
                    tmpNGMsg.nodeGroupId = NGIndex;
                    NGIndex++;
                    tmpNGMsg.sequence = NGSequence;
                    tmpNGMsg.nodeTypeID = tmpNodeMsg.nodeTypeID;
                    NGSequence++;
                    // The node that opens a group gets sequence 0.
                    NodeSeq = 0;
                    tmpNodeMsg.sequence = NodeSeq;
                    // Node types 5, 7 and 11 stay out of the group's node list, though they still
                    // get IDs and may still get SQL rows below.
                    if (tmpNodeMsg.nodeTypeID != 5 && tmpNodeMsg.nodeTypeID != 7 && tmpNodeMsg.nodeTypeID != 11)
                    {
                        tmpNGMsg.nodes.Add(tmpNodeMsg);
                    }
                    // Groups opened by node type 11 are not added to the block and get no
                    // NodeGroup row.
                    if (tmpNodeMsg.nodeTypeID != 11)
                    {
                        blockMsg.nodegroups.Add(tmpNGMsg);
                        blockMsg.sql += "INSERT INTO NodeGroup(NodeGroupID, BlockID, NodeTypeID, Sequence) VALUES(" + tmpNGMsg.nodeGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpNGMsg.nodeTypeID.ToString() + ", " + tmpNGMsg.sequence.ToString() + ");\n";
                    }
                }
                else
                {
                    // Later nodes of the same group count up from 1.
                    NodeSeq++;
                    tmpNodeMsg.sequence = NodeSeq;
                    // Type 8 is excluded here as well, so a type-8 node joins the list only when
                    // it opens its group.
                    if (tmpNodeMsg.nodeTypeID != 5 && tmpNodeMsg.nodeTypeID != 7 && tmpNodeMsg.nodeTypeID != 8 && tmpNodeMsg.nodeTypeID != 11)
                    {
                        tmpNGMsg.nodes.Add(tmpNodeMsg);
                    }
                }
                // Grouping rule 1 keeps the plain name; other rules add a 1-based number from
                // NodeSeq, e.g. the third node (NodeSeq 2) of a group named Input becomes "Input
                // 3".
                if (tmpNodeMsg.groupRuleId == 1)
                {
                    tmpNodeMsg.Name = row["Name"].ToString();
                }
                else
                {
                    tmpNodeMsg.Name = row["Name"].ToString() + " " + (NodeSeq + 1).ToString();
                }
                // Visible nodes are stored with coordinates written in the invariant culture, so
                // decimals always use a period.
                if (tmpNodeMsg.visible)
                {
                    blockMsg.sql += "INSERT INTO Node(NodeID, NodeTypeID, NodeGroupID, Sequence, Name, X, Y) VALUES(" + tmpNodeMsg.nodeId.ToString() + ", " + tmpNodeMsg.nodeTypeID.ToString() + ", " + tmpNGMsg.nodeGroupId.ToString() + ", " + tmpNodeMsg.sequence.ToString() + ", '" + SqlText(tmpNodeMsg.Name) + "', " + tmpNodeMsg.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + tmpNodeMsg.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\n";
                }
                else if (tmpNodeMsg.nodeTypeID == 3 || tmpNodeMsg.nodeTypeID == 4 || tmpNodeMsg.nodeTypeID == 6 || tmpNodeMsg.nodeTypeID == 8)
                {
                    // Hidden nodes of types 3, 4, 6 and 8 get a row without X and Y; other hidden
                    // nodes get no Node row at all.
                    blockMsg.sql += "INSERT INTO Node(NodeID, NodeTypeID, NodeGroupID, Sequence, Name) VALUES(" + tmpNodeMsg.nodeId.ToString() + ", " + tmpNodeMsg.nodeTypeID.ToString() + ", " + tmpNGMsg.nodeGroupId.ToString() + ", " + tmpNodeMsg.sequence.ToString() + ", '" + SqlText(tmpNodeMsg.Name) + "');\n";
                }
                // Port-linked nodes other than type 11 are tied to AudioPortID, which is 0 when
                // the caller passes none.
                if (tmpNodeMsg.portLink && tmpNodeMsg.nodeTypeID != 11)
                {
                    blockMsg.sql += "INSERT INTO AudioPortLink(NodeID, AudioPortID) VALUES(" + tmpNodeMsg.nodeId.ToString() + ", " + AudioPortID.ToString() + ");\n";
                }
            }
        }
        /// <summary>
        /// Creates one parameter per template row joined to its scene default value, ordered by
        /// index type and then index, and sorts the parameters into up to eight groups. Rows with
        /// grouping rule 1 go to a group chosen by ParameterIndexTypeID 1 to 7; rows with any other
        /// rule all share one group. Parameter rows are appended to blockMsg.sql as they are built,
        /// and the group rows follow after the loop.
        /// </summary>
        private void CreateParameters(ref Block blockMsg)
        {
            string sqlcmd = "\r\n                SELECT pt.ParameterTypeID, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, pt.Min, pt.Max, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, sv.Value, pt.TaperTypeID, pt.Resolution, pt.ReadOnly, sv.OffAtMin\r\n                FROM ParameterType pt, Scene s, SceneValue sv\r\n                WHERE pt.BlockTypeID = " + blockMsg.blockTypeId + "\r\n                AND s.BlockTypeID = " + blockMsg.blockTypeId + "\r\n                AND sv.SceneID = s.SceneID\r\n                AND sv.ParameterTypeID = pt.ParameterTypeID\r\n                ORDER BY pt.ParameterIndexTypeID ASC, pt.ParameterIndex ASC;";
            DataRowCollection tmpDataRows = readData(sqlcmd);

            // Each group is created only when its first parameter arrives, so a block gets groups
            // only for the index types its rows use.
            ParameterGroup tmpPGMsgCom = null;
            ParameterGroup tmpPGMsgCross = null;
            ParameterGroup tmpPGMsgDelay = null;
            ParameterGroup tmpPGMsgGEQ = null;
            ParameterGroup tmpPGMsgLPF = null;
            ParameterGroup tmpPGMsgMeter = null;
            ParameterGroup tmpPGMsgMix = null;
            ParameterGroup tmpPGMsgSig = null;
            // Every template row uses up one parameter ID, in query order.
            uint ParamIndex = getNextIndex("Parameter");
            // Starts one below the next index because each group creation increments it first, so
            // the first group gets exactly the value getNextIndex returned.
            uint PGIndex = getNextIndex("ParameterGroup") - 1;
            // Group sequences count in creation order, starting at 1.
            uint PGSequence = 0;
            foreach (DataRow row in tmpDataRows)
            {
                Parameter tmpParamMsg = new Parameter();
                tmpParamMsg.parameterId = ParamIndex;
                ParamIndex++;
                tmpParamMsg.action = Parameter.ParameterAction.Create;
                tmpParamMsg.parameterTypeID = Convert.ToUInt32(row["ParameterTypeID"]);
                tmpParamMsg.parameterIndex = Convert.ToUInt32(row["ParameterIndex"]);
                tmpParamMsg.parameterIndexTypeID = Convert.ToUInt32(row["ParameterIndexTypeID"]);
                tmpParamMsg.groupingRuleID = Convert.ToUInt32(row["GroupingRuleID"]);
                tmpParamMsg.grouping = Convert.ToUInt32(row["Grouping"]);
                tmpParamMsg.name = Convert.ToString(row["Name"]);
                tmpParamMsg.min = Convert.ToString(row["Min"]);
                tmpParamMsg.max = Convert.ToString(row["Max"]);
                tmpParamMsg.linkable = Convert.ToBoolean(row["Linkable"]);
                // A null ControlTypeID becomes 0.
                tmpParamMsg.controlTypeId = (uint)(row["ControlTypeID"] != DBNull.Value ? Convert.ToUInt32(row["ControlTypeID"]) : 0);
                tmpParamMsg.dataTypeID = Convert.ToUInt32(row["DataTypeID"]);
                tmpParamMsg.value = Convert.ToString(row["Value"]);
                tmpParamMsg.resolution = Convert.ToInt32(row["Resolution"]);
                tmpParamMsg.taper = Convert.ToUInt32(row["TaperTypeID"]);
                tmpParamMsg.readOnly = Convert.ToBoolean(row["ReadOnly"]);
                // The absolute limits start equal to the template Min and Max.
                tmpParamMsg.absoluteMin = tmpParamMsg.min;
                tmpParamMsg.absoluteMax = tmpParamMsg.max;
                tmpParamMsg.offAtMin = Convert.ToString(row["OffAtMin"]);

                // Per-row text for the ECMIndex column; it stays the word null unless an index
                // type below replaces it with the parameter index, and it is written unquoted, so
                // the column gets SQL NULL or a number.
                string ECMIndex = "null";

                // Grouping rule 1 picks a group by ParameterIndexTypeID; index types outside 1 to
                // 7 fall to default and join no group, though their Parameter row is still
                // written.
                if (tmpParamMsg.groupingRuleID == 1)
                {
                    switch (tmpParamMsg.parameterIndexTypeID)
                    {
                        case 1:
                            if (tmpPGMsgCross == null)
                            {
                                tmpPGMsgCross = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgCross.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgCross.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgCross.parameterGroupId = PGIndex;
                            }
                            tmpPGMsgCross.parameters.Add(tmpParamMsg);
                            break;
                        case 2:
                            if (tmpPGMsgMix == null)
                            {
                                tmpPGMsgMix = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgMix.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgMix.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgMix.parameterGroupId = PGIndex;
                            }

                            tmpPGMsgMix.parameters.Add(tmpParamMsg);
                            // Index type 2 records its own ParameterIndex as the ECM index, both
                            // in the SQL and on the message.
                            ECMIndex = tmpParamMsg.parameterIndex.ToString();
                            tmpParamMsg.ecmIndex = tmpParamMsg.parameterIndex;
                            break;
                        case 3:
                            if (tmpPGMsgCom == null)
                            {
                                tmpPGMsgCom = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgCom.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgCom.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgCom.parameterGroupId = PGIndex;
                            }
                            // Parameter type 650 takes its value from the block name's text
                            // between the first '(' and the first ')'. Example: "Mic (Stage)"
                            // gives start 5 and length 10 - 5 = 5, so the value is "Stage". With
                            // no ')' the length is negative and Substring throws
                            // ArgumentOutOfRangeException.
                            if (tmpParamMsg.parameterTypeID == 650)
                            {
                                int start = blockMsg.name.IndexOf('(') + 1;
                                int length = blockMsg.name.IndexOf(')') - start;
                                tmpParamMsg.value = blockMsg.name.Substring(start, length);
                            }
                            tmpPGMsgCom.parameters.Add(tmpParamMsg);
                            break;
                        case 4:
                            if (tmpPGMsgLPF == null)
                            {
                                tmpPGMsgLPF = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgLPF.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgLPF.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgLPF.parameterGroupId = PGIndex;
                            }

                            tmpPGMsgLPF.parameters.Add(tmpParamMsg);
                            break;
                        case 5:
                            if (tmpPGMsgMeter == null)
                            {
                                tmpPGMsgMeter = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgMeter.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgMeter.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgMeter.parameterGroupId = PGIndex;
                            }

                            tmpPGMsgMeter.parameters.Add(tmpParamMsg);
                            break;
                        case 6:
                            if (tmpPGMsgDelay == null)
                            {
                                tmpPGMsgDelay = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgDelay.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgDelay.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgDelay.parameterGroupId = PGIndex;
                            }

                            tmpPGMsgDelay.parameters.Add(tmpParamMsg);
                            // Index type 6 writes its ParameterIndex to the ECMIndex column but,
                            // unlike type 2, leaves the message's ecmIndex unchanged.
                            ECMIndex = tmpParamMsg.parameterIndex.ToString();
                            break;
                        case 7:
                            if (tmpPGMsgGEQ == null)
                            {
                                tmpPGMsgGEQ = new ParameterGroup();
                                PGSequence++;
                                tmpPGMsgGEQ.action = ParameterGroup.ParameterGroupAction.Create;
                                tmpPGMsgGEQ.sequence = PGSequence;
                                PGIndex++;
                                tmpPGMsgGEQ.parameterGroupId = PGIndex;
                            }
                            // Parameter type 633 goes by ref through CreateRoomCombination before
                            // it joins the group, so any changes made there are already in place
                            // when it is added.
                            if (tmpParamMsg.parameterTypeID == 633)
                            {
                                CreateRoomCombination(ref blockMsg, ref tmpParamMsg);
                            }
                            tmpPGMsgGEQ.parameters.Add(tmpParamMsg);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Every parameter whose grouping rule is not 1 lands in this one group,
                    // whatever its index type.
                    if (tmpPGMsgSig == null)
                    {
                        tmpPGMsgSig = new ParameterGroup();
                        PGSequence++;
                        tmpPGMsgSig.action = ParameterGroup.ParameterGroupAction.Create;
                        tmpPGMsgSig.sequence = PGSequence;
                        PGIndex++;
                        tmpPGMsgSig.parameterGroupId = PGIndex;
                    }
                    tmpPGMsgSig.parameters.Add(tmpParamMsg);
                    if ((tmpParamMsg.parameterIndexTypeID == 2) || (tmpParamMsg.parameterIndexTypeID == 4))
                    {
                        if (ECMIndex != "null")
                        {
                            tmpParamMsg.ecmIndex = Convert.ToUInt32(ECMIndex);
                            ECMIndex = tmpParamMsg.parameterIndex.ToString();
                        }
                    }
                }
                uint grouping = Convert.ToUInt32(row["Grouping"]);
                // The ParameterGroupID written is PGIndex, which is the ID of the group created
                // most recently at this point; WorkingValue takes the scene value.
                blockMsg.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin, ECMIndex) VALUES(" + tmpParamMsg.parameterId.ToString() + ", " + tmpParamMsg.parameterTypeID.ToString() + ", " + PGIndex.ToString() + ", '" + SqlText(tmpParamMsg.value) + "', '" + SqlText(tmpParamMsg.min) + "', '" + SqlText(tmpParamMsg.max) + "', '" + SqlText(tmpParamMsg.offAtMin) + "', " + ECMIndex + ");\n";
            }
            // Groups are added and inserted in the fixed order of these checks, while each keeps
            // the sequence number it got at creation; their rows come after all Parameter rows in
            // blockMsg.sql.
            if (tmpPGMsgCross != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgCross);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgCross.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgCross.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgMix != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgMix);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgMix.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgMix.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgCom != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgCom);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgCom.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgCom.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgLPF != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgLPF);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgLPF.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgLPF.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgMeter != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgMeter);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgMeter.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgMeter.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgDelay != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgDelay);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgDelay.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgDelay.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgGEQ != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgGEQ);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgGEQ.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgGEQ.sequence.ToString() + ");\n";
            }
            if (tmpPGMsgSig != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgSig);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgSig.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgSig.sequence.ToString() + ");\n";
            }
        }

        /// <summary>
        /// Builds a room processor block's parameters, repeating a template row once per auto
        /// input, once per manual input or once per selected room according to its grouping rule.
        /// It then adds the room control types 630 to 632 through CreateRoomControlParameters.
        /// RoomID is read as a bit mask of rooms, and only its low RoomCount bits count.
        /// </summary>
        private void CreateRoomProcessorParameters(ref Block blockMsg, uint RoomID, int AutoInCount, int ManualInCount, int RoomCount)
        {
            // Types 630, 631 and 632 are excluded here because CreateRoomControlParameters builds
            // them separately.
            string sqlcmd = @"
                SELECT pt.ParameterTypeID, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, pt.Min, pt.Max, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, sv.Value, pt.TaperTypeID, pt.Resolution, pt.ReadOnly, sv.OffAtMin
                FROM ParameterType pt, Scene s, SceneValue sv
                WHERE pt.BlockTypeID = " + blockMsg.blockTypeId.ToString() + @"
                AND pt.ParameterTypeID NOT IN (630, 631, 632)
                AND s.BlockTypeID = " + blockMsg.blockTypeId.ToString() + @"
                AND sv.SceneID = s.SceneID
                AND sv.ParameterTypeID = pt.ParameterTypeID
                ORDER BY pt.ParameterIndexTypeID ASC, pt.ParameterIndex ASC;";
            DataRowCollection tmpDataRows = readData(sqlcmd);
            ParameterGroup tmpPGMsgAttr = null;
            ParameterGroup tmpPGMsgSig = null;
            uint ParamIndex = getNextIndex("Parameter");
            uint PGIndex = getNextIndex("ParameterGroup") - 1;
            uint PGSequence = 0;
            foreach (DataRow row in tmpDataRows)
            {
                // A row is used once by default; rule 12 repeats it per auto input, 13 per manual
                // input, and 15 once per set bit in the low RoomCount bits of RoomID. Example:
                // RoomID 11 (binary 1011) with RoomCount 3 reads bits 1, 1, 0, so count is 2. A
                // count of 0 or less creates nothing for the row.
                int count = 1;
                uint GroupingRuleID = Convert.ToUInt32(row["GroupingRuleID"]);
                uint ParameterTypeID = Convert.ToUInt32(row["ParameterTypeID"]);
                if (GroupingRuleID == 12) { count = AutoInCount; }
                else if (GroupingRuleID == 13) { count = ManualInCount; }
                else if (GroupingRuleID == 15)
                {
                    count = 0;
                    for (int i = 0; i < RoomCount; i++)
                    {
                        count += (((int)RoomID >> i) & 0x01);
                    }
                }

                for (int i = 0; i < count; i++)
                {
                    Parameter tmpParamMsg = new Parameter();
                    tmpParamMsg.parameterId = ParamIndex;
                    ParamIndex++;
                    tmpParamMsg.action = Parameter.ParameterAction.Create;
                    tmpParamMsg.parameterTypeID = ParameterTypeID;
                    tmpParamMsg.parameterIndex = Convert.ToUInt32(row["ParameterIndex"]);
                    tmpParamMsg.parameterIndexTypeID = Convert.ToUInt32(row["ParameterIndexTypeID"]);
                    tmpParamMsg.groupingRuleID = Convert.ToUInt32(row["GroupingRuleID"]);
                    tmpParamMsg.grouping = Convert.ToUInt32(row["Grouping"]);
                    tmpParamMsg.name = Convert.ToString(row["Name"]);
                    tmpParamMsg.min = Convert.ToString(row["Min"]);
                    tmpParamMsg.max = Convert.ToString(row["Max"]);
                    tmpParamMsg.linkable = Convert.ToBoolean(row["Linkable"]);
                    tmpParamMsg.controlTypeId = (uint)(row["ControlTypeID"] != DBNull.Value ? Convert.ToUInt32(row["ControlTypeID"]) : 0);
                    tmpParamMsg.dataTypeID = Convert.ToUInt32(row["DataTypeID"]);
                    // Parameter type 639 stores the room mask itself as its value.
                    if (tmpParamMsg.parameterTypeID == 639)
                    {
                        tmpParamMsg.value = RoomID.ToString();
                    }
                    else
                    {
                        tmpParamMsg.value = Convert.ToString(row["Value"]);
                    }
                    tmpParamMsg.resolution = Convert.ToInt32(row["Resolution"]);
                    tmpParamMsg.taper = Convert.ToUInt32(row["TaperTypeID"]);
                    tmpParamMsg.readOnly = Convert.ToBoolean(row["ReadOnly"]);
                    tmpParamMsg.absoluteMin = tmpParamMsg.min;
                    tmpParamMsg.absoluteMax = tmpParamMsg.max;
                    tmpParamMsg.offAtMin = Convert.ToString(row["OffAtMin"]);
                    // Index type 7 goes to the first group, with type 633 passed through
                    // CreateRoomCombination; every other index type goes to the second group.
                    if (tmpParamMsg.parameterIndexTypeID == 7)
                    {
                        if (tmpPGMsgAttr == null)
                        {
                            tmpPGMsgAttr = new ParameterGroup();
                            PGSequence++;
                            tmpPGMsgAttr.action = ParameterGroup.ParameterGroupAction.Create;
                            tmpPGMsgAttr.sequence = PGSequence;
                            PGIndex++;
                            tmpPGMsgAttr.parameterGroupId = PGIndex;
                        }
                        if (tmpParamMsg.parameterTypeID == 633)
                        {
                            CreateRoomCombination(ref blockMsg, ref tmpParamMsg);
                        }
                        tmpPGMsgAttr.parameters.Add(tmpParamMsg);
                    }
                    else
                    {
                        if (tmpPGMsgSig == null)
                        {
                            tmpPGMsgSig = new ParameterGroup();
                            PGSequence++;
                            tmpPGMsgSig.action = ParameterGroup.ParameterGroupAction.Create;
                            tmpPGMsgSig.sequence = PGSequence;
                            PGIndex++;
                            tmpPGMsgSig.parameterGroupId = PGIndex;
                        }
                        tmpPGMsgSig.parameters.Add(tmpParamMsg);
                    }
                    uint grouping = Convert.ToUInt32(row["Grouping"]);
                    // As in CreateParameters, the group ID written is that of the group created
                    // last, and ECMIndex is always null here.
                    blockMsg.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin, ECMIndex) VALUES(" + tmpParamMsg.parameterId.ToString() + ", " + tmpParamMsg.parameterTypeID.ToString() + ", " + PGIndex.ToString() + ", '" + SqlText(tmpParamMsg.value) + "', '" + SqlText(tmpParamMsg.min) + "', '" + SqlText(tmpParamMsg.max) + "', '" + SqlText(tmpParamMsg.offAtMin) + "', null);\n";
                }
            }
            if (tmpPGMsgAttr != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgAttr);
                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgAttr.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgAttr.sequence.ToString() + ");\n";
            }
            // Room control parameters are built only when the second group exists, and they take
            // that group's ID.
            if (tmpPGMsgSig != null)
            {
                blockMsg.parameterGroups.Add(tmpPGMsgSig);
                // ParamIndex is the next ID after the parameters built above, so control
                // parameters continue that numbering; a nonzero start also makes the callee return
                // its SQL instead of running it, so it is appended here with the rest of the
                // block's statements.
                ParameterGroup pg = CreateRoomControlParameters(tmpPGMsgSig.parameterGroupId, (int)RoomID, RoomCount, ParamIndex);
                blockMsg.sql += pg.sql;
                foreach (Parameter param in pg.parameters)
                {
                    tmpPGMsgSig.parameters.Add(param);
                }

                blockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + tmpPGMsgSig.parameterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + tmpPGMsgSig.sequence.ToString() + ");\n";
            }
        }

        /// <summary>
        /// Builds parameters of types 630, 631 and 632 for the rooms set in the low RoomCount bits
        /// of RoomID, and every one of their SQL rows points at parameterGroupID. When parameterID
        /// is 0 the starting ID comes from getNextIndex and the SQL is executed before returning;
        /// otherwise numbering starts at parameterID and the returned group's sql is left for the
        /// caller. Only the parameters and sql of the returned group are set here.
        /// </summary>
        public ParameterGroup CreateRoomControlParameters(uint parameterGroupID, int RoomID, int RoomCount, uint parameterID = 0)
        {
            string sqlcmd = @"
                SELECT pt.ParameterTypeID, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, 
                        pt.Min, pt.Max, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, pt.TaperTypeID, pt.Resolution, pt.ReadOnly
                FROM ParameterType pt
                WHERE pt.ParameterTypeID IN (630, 631, 632);";
            DataRowCollection tmpDataRows = readData(sqlcmd);
            ParameterGroup tmpPGMsgSig = new ParameterGroup();
            uint ParamIndex = parameterID;
            if (parameterID == 0)
            {
                ParamIndex = getNextIndex("Parameter");
            }
            foreach (DataRow row in tmpDataRows)
            {
                if (Convert.ToUInt32(row["ParameterTypeID"]) == 630)
                {
                    // firstRoom is the lowest set room bit, or 0 if none is set. Example: RoomID 6
                    // (binary 0110) with RoomCount 4 gives firstRoom 1.
                    int firstRoom = 0;
                    for (int i = 0; i < RoomCount; i++)
                    {
                        if (((RoomID >> i) & 0x01) == 1)
                        {
                            firstRoom = i;
                            break;
                        }
                    }

                    // Type 630 gets one parameter per selected room, each built with firstRoom as
                    // the third argument; for RoomID 6 that is 2 parameters.
                    int count = 0;
                    for (int i = 0; i < RoomCount; i++)
                    {
                        count += ((RoomID >> i) & 0x01);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        Parameter tmpParamMsg = CreateParameterMessage(ParamIndex, row, firstRoom);
                        tmpPGMsgSig.parameters.Add(tmpParamMsg);
                        tmpPGMsgSig.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin, ECMIndex) VALUES(" + tmpParamMsg.parameterId.ToString() + ", " + tmpParamMsg.parameterTypeID.ToString() + ", " + parameterGroupID.ToString() + ", '" + SqlText(tmpParamMsg.value) + "', '" + SqlText(tmpParamMsg.min) + "', '" + SqlText(tmpParamMsg.max) + "', '" + SqlText(tmpParamMsg.offAtMin) + "', null);\n";
                        ParamIndex++;
                    }

                }
                else
                {
                    // For each selected room i, one parameter is made for each room j from i up to
                    // RoomCount - 1. The first selected room passes bit j of RoomID; later rooms
                    // pass 0 once firstprivate is set. Example: RoomID 6 with RoomCount 4 makes 3
                    // parameters for i = 1 (passing 1, 1, 0) and 2 for i = 2 (passing 0, 0), 5 per
                    // row.
                    bool firstprivate = false;
                    for (int i = 0; i < RoomCount; i++)
                    {
                        if (((RoomID >> i) & 0x01) == 1)
                        {
                            for (int j = i; j < RoomCount; j++)
                            {
                                Parameter tmpParamMsg = CreateParameterMessage(ParamIndex, row, firstprivate ? 0 : ((RoomID >> j) & 0x01));
                                tmpPGMsgSig.parameters.Add(tmpParamMsg);
                                tmpPGMsgSig.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin, ECMIndex) VALUES(" + tmpParamMsg.parameterId.ToString() + ", " + tmpParamMsg.parameterTypeID.ToString() + ", " + parameterGroupID.ToString() + ", '" + SqlText(tmpParamMsg.value) + "', '" + SqlText(tmpParamMsg.min) + "', '" + SqlText(tmpParamMsg.max) + "', '" + SqlText(tmpParamMsg.offAtMin) + "', null);\n";
                                ParamIndex++;
                            }
                            firstprivate = true;
                        }
                    }
                }
            }
            // Only a call without a starting ID runs its own SQL.
            if (parameterID == 0)
            {
                ExecuteSQL(tmpPGMsgSig.sql);
            }
            return tmpPGMsgSig;
            
        }

        /// <summary>
        /// Doubles single quotes so text fits inside a single-quoted SQL literal, e.g. it's becomes
        /// it''s. Null stays null, which string concatenation turns into an empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
