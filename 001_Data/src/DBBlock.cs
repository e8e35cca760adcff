/*
 * Loads a stored block tree from the database into message-model objects, deletes blocks and their
 * parts, and duplicates a block tree under new IDs. Reading starts at ReadBlock and recurses
 * through ReadChildBlocks; each block then fills its node groups (and nodes), parameter groups
 * (and parameters), meter groups (and meters) and paging links, each object marked ADD. Copying
 * starts at CopyBlock, which takes fresh ID counters and passes them to the CopyNodeGroup and
 * CopyParameterGroup helpers. Each copy step appends INSERT text to the shared block.sql string.
 * The block's own SQL is run before its children are copied, and the children's SQL is then
 * gathered into the parent's string. Every delete method builds SQL, runs it through ExecuteSQL
 * and returns the text it ran.
 */
using System;
using System.Linq;
using System.Data;
using Elsalix.common.messages.model;
using System.ComponentModel;
using System;
using System.Data.SQLite;
using Elsalix.common.messages;
using System.Text.RegularExpressions;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        #region private accessors for Block

        #region Public Data Methods
        /// <summary>
        /// READ ALL the data of a block and all of it's children
        /// </summary>
        /// <param name="block"></param>
        /// <returns></returns>
        public Block ReadBlock(Block block)
        {
            // The header fields are taken from the block passed in, not re-read from the database;
            // only the subtree below it is loaded, keyed by block.blockId and block.blockTypeId.
            Block newBlock = new Block();
            newBlock.action = Block.BlockAction.ADD;
            newBlock.blockFamilyId = block.blockFamilyId;
            newBlock.blockId = block.blockId;
            newBlock.blockTypeId = block.blockTypeId;
            newBlock.BType = block.BType;
            newBlock.uniquenessID = block.uniquenessID;
            newBlock.name = block.name;
            newBlock.X = block.X;
            newBlock.Y = block.Y;
            newBlock.width = block.width;
            newBlock.relativeID = block.relativeID;
            newBlock.workspace = true;  //  The top level block is always at the workspace.
            newBlock.parentBlockID = 0; //  The top level block always has a parentBlockID of 0
            // The same fill sequence as for children, except that room processors are read only
            // for child blocks, never for this top-level block.
            ReadNodeGroups(ref newBlock);
            ReadParameterGroups(ref newBlock);
            ReadMeterGroups(ref newBlock);
            ReadChildBlocks(ref newBlock);
            ReadPagingZone(ref newBlock);
            ReadPagingSource(ref newBlock);
            return newBlock;
        }

        /// <summary>
        /// Depth-first load: each child row becomes a Block that loads its own groups and
        /// grandchildren before it is appended to parent.children. Recursion stops at a block that
        /// no Block row names as its ParentBlockID. An empty result leaves parent.children
        /// unchanged.
        /// </summary>
        public void ReadChildBlocks(ref Block parent)
        {
            // BlockType is joined in to supply the family, BType and uniqueness values, which the
            // Block table does not hold itself.
            string sql = @"
                SELECT b.BlockID, b.BlockTypeID, bt.BlockFamilyID, bt.BType, bt.UniquenessID, b.RelativeID, b.Name, b.X, b.Y, b.Height, b.Width
                FROM Block b, BlockType bt
                WHERE b.ParentBlockID = " + parent.blockId.ToString() + @"
                AND bt.BlockTypeID = b.BlockTypeID;";

            DataRowCollection block = readData(sql);
            foreach (DataRow dr in block)
            {
                Block item = new Block();
                item.action = Block.BlockAction.ADD;
                item.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyID"]);
                item.blockId = Convert.ToUInt32(dr["BlockID"]);
                item.blockTypeId = Convert.ToUInt32(dr["BlockTypeID"]);
                item.BType = Convert.ToUInt32(dr["BType"]);
                item.uniquenessID = Convert.ToUInt32(dr["UniquenessID"]);
                item.name = Convert.ToString(dr["Name"]);
                item.workspace = false;  //  A child block is always off of the workspace.
                item.parentBlockID = parent.blockId;
                // A NULL RelativeID becomes 0, so 0 also stands for "no relative block".
                item.relativeID = dr["RelativeID"] != System.DBNull.Value ? Convert.ToUInt32(dr["RelativeID"]) : (uint)0;
                // X, Y, Height and Width are nullable; a NULL column leaves the Block's own
                // default value in place.
                if (dr["X"] != System.DBNull.Value)
                {
                    item.X = Convert.ToDouble(dr["X"]);
                }
                if (dr["Y"] != System.DBNull.Value)
                {
                    item.Y = Convert.ToDouble(dr["Y"]);
                }
                if (dr["Height"] != System.DBNull.Value)
                {
                    item.height = Convert.ToDouble(dr["Height"]);
                }
                if (dr["Width"] != System.DBNull.Value)
                {
                    item.width = Convert.ToDouble(dr["Width"]);
                }

                // The item is passed by ref so these readers can fill its collections before it is
                // added to the parent.
                ReadNodeGroups(ref item);
                ReadParameterGroups(ref item);
                ReadMeterGroups(ref item);
                ReadChildBlocks(ref item);
                ReadPagingZone(ref item);
                ReadPagingSource(ref item);
                ReadRoomProcessors(ref item);

                parent.children.Add(item);
            }
        }

        /// <summary>
        /// Loads the block's node groups in Sequence order, adding the min/max node counts that
        /// BlockNodeMap defines for this block type and node type. Each group's nodes are loaded
        /// before the group is added.
        /// </summary>
        public void ReadNodeGroups(ref Block block)
        {


            // DISTINCT collapses duplicate rows the join to BlockNodeMap can produce when the same
            // node type maps more than once for this block type.
            string sql = @"
                SELECT DISTINCT ng.NodeGroupID, ng.NodeTypeID, ng.Sequence, bnm.MinGroupNodeCount, bnm.MaxGroupNodeCount
                FROM NodeGroup ng, BlockNodeMap bnm
                WHERE ng.BlockID = " + block.blockId + @"
                AND bnm.BlockTypeID = " + block.blockTypeId + @"
                AND ng.NodeTypeID = bnm.NodeTypeID
                ORDER BY ng.Sequence ASC;";
            DataRowCollection nodeGroup = readData(sql);
            foreach (DataRow dr in nodeGroup)
            {

                NodeGroup item = new NodeGroup();
                item.action = NodeGroup.NodeGroupAction.ADD;
                item.nodeGroupId = Convert.ToUInt32(dr["NodeGroupID"]);
                item.nodeTypeID = Convert.ToUInt32(dr["NodeTypeID"]);
                item.sequence = Convert.ToUInt32(dr["Sequence"]);
                item.minGroupNodeCount = Convert.ToUInt32(dr["MinGroupNodeCount"]);
                item.maxGroupNodeCount = Convert.ToUInt32(dr["MaxGroupNodeCount"]);


                // The block type is passed down because the node query must also join BlockNodeMap
                // to get each node's grouping rule.
                ReadNodes(ref item, block.blockTypeId);

                block.nodegroups.Add(item);
            }
        }

        /// <summary>
        /// Adds the group's nodes in Sequence order, with direction, port-link and visibility flags
        /// taken from NodeType and the grouping rule from BlockNodeMap for the given block type.
        /// </summary>
        public void ReadNodes(ref NodeGroup nodeGroup, uint blockTypeID)
        {
            // The LEFT JOIN keeps nodes that have no AudioPortLink row; for those, AudioPortID
            // comes back as NULL.
            string sql = @"
                SELECT distinct n.NodeID, n.NodeTypeID, n.Sequence, n.Name, n.DSPNodeID, n.X, n.Y, apl.AudioPortID, nt.Direction, nt.PortLink, bnm.GroupingRuleID, nt.Visible
                FROM Node n, NodeType nt, BlockNodeMap bnm
                LEFT JOIN AudioPortLink apl ON apl.NodeID = n.NodeID
                WHERE n.NodeGroupID = " + nodeGroup.nodeGroupId + @"
                AND nt.NodeTypeID = n.NodeTypeID
                AND bnm.NodeTypeID = n.NodeTypeID
                AND bnm.BlockTypeID = " + blockTypeID.ToString() + @"
                ORDER BY n.Sequence ASC;";

            DataRowCollection node = readData(sql);
            foreach (DataRow dr in node)
            {
                Node item = new Node();
                item.action = Node.NodeAction.ADD;
                item.portLink = Convert.ToBoolean(dr["PortLink"]);
                // An audio port ID is recorded only when the node type is a port link and a link
                // row exists; otherwise audioPortID keeps its default.
                if (item.portLink && dr["AudioPortID"] != System.DBNull.Value)
                {
                    item.audioPortID = Convert.ToUInt32(dr["AudioPortID"]);
                }
                item.direction = Convert.ToUInt32(dr["Direction"]);
                item.groupRuleId = Convert.ToUInt32(dr["GroupingRuleID"]);
                item.Name = Convert.ToString(dr["Name"]);
                item.nodeId = Convert.ToUInt32(dr["NodeID"]);
                item.sequence = Convert.ToUInt32(dr["Sequence"]);
                if (dr["X"] != System.DBNull.Value)
                {
                    item.X = Convert.ToInt32(dr["X"]);
                }
                if (dr["Y"] != System.DBNull.Value)
                {
                    item.Y = Convert.ToInt32(dr["Y"]);
                }
                item.nodeTypeID = Convert.ToUInt32(dr["NodeTypeID"]);
                item.visible = Convert.ToBoolean(dr["Visible"]);
                if (dr["DSPNodeID"] != System.DBNull.Value)
                {
                    item.dspNodeID = Convert.ToUInt32(dr["DSPNodeID"]);
                }

                // The group's nodeTypeID is overwritten on every row, so after the loop it holds
                // the type of the last node read. With no rows it keeps the value from
                // ReadNodeGroups.
                nodeGroup.nodeTypeID = item.nodeTypeID;
                nodeGroup.nodes.Add(item);
            }
        }

        /// <summary>
        /// Loads the block's parameter groups in Sequence order and fills each one with its
        /// parameters before adding it.
        /// </summary>
        public void ReadParameterGroups(ref Block block)
        {
            string sql = @"
                SELECT ParameterGroupID, Sequence
                FROM ParameterGroup
                WHERE BlockID = " + block.blockId + @"
                ORDER BY Sequence ASC;";
            DataRowCollection parameterGroup = readData(sql);
            foreach (DataRow dr in parameterGroup)
            {

                ParameterGroup item = new ParameterGroup();

                item.action = ParameterGroup.ParameterGroupAction.ADD;
                item.parameterGroupId = Convert.ToUInt32(dr["ParameterGroupID"]);
                item.sequence = Convert.ToUInt32(dr["Sequence"]);

                // Both the block ID and the block type go down: the ID is used for room
                // combinations, and the type chooses the row order.
                ReadParameters(ref item, block.blockId, block.blockTypeId);

                block.parameterGroups.Add(item);
            }
        }

        /// <summary>
        /// Loads every parameter of one group, joining ParameterType for its fixed properties. The
        /// per-instance Min, Max and WorkingValue come from Parameter itself.
        /// </summary>
        public void ReadParameters(ref ParameterGroup parameterGroup, uint blockId, uint blockTypeID)
        {
            string sql = @"
                SELECT p.ParameterID, p.ParameterTypeID, p.WorkingValue, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, p.Min, p.Max, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, pt.TaperTypeID, pt.ReadOnly, pt.Resolution, p.ActiveLinkID, pt.Min as absMin, pt.Max as absMax, p.OffAtMin, p.ECMIndex
                FROM Parameter p, ParameterType pt
                WHERE p.ParameterGroupID = " + parameterGroup.parameterGroupId + @"
                AND pt.ParameterTypeID = p.ParameterTypeID ";
            // Only block type 85 gets an explicit ordering, by ECM index. For every other type the
            // statement has no ORDER BY, so rows come in the database's own order.
            if (blockTypeID == 85)
            {
                sql += "ORDER BY p.ecmindex ASC;";
            }
            else
            {
                sql += ";";
            }
            DataRowCollection parameter = readData(sql);
            foreach (DataRow dr in parameter)
            {
                Parameter item = new Parameter();

                item.action = Parameter.ParameterAction.ADD;
                // ControlTypeID and ActiveLinkID may be NULL; both then become 0.
                item.controlTypeId = dr["ControlTypeID"] != System.DBNull.Value ? Convert.ToUInt32(dr["ControlTypeID"]) : (uint)0;
                item.dataTypeID = Convert.ToUInt32(dr["DataTypeID"]);
                item.groupingRuleID = Convert.ToUInt32(dr["GroupingRuleID"]);
                item.grouping = Convert.ToUInt32(dr["Grouping"]);
                item.linkable = Convert.ToBoolean(dr["Linkable"]);
                // Min, Max, value, OffAtMin and the absolute limits are kept as strings.
                // Convert.ToString turns a NULL (DBNull) column into an empty string.
                item.max = Convert.ToString(dr["Max"]);
                item.min = Convert.ToString(dr["Min"]);
                item.name = Convert.ToString(dr["Name"]);
                item.parameterId = Convert.ToUInt32(dr["ParameterID"]);
                item.parameterIndex = Convert.ToUInt32(dr["ParameterIndex"]);
                item.parameterIndexTypeID = Convert.ToUInt32(dr["ParameterIndexTypeID"]);
                item.parameterTypeID = Convert.ToUInt32(dr["ParameterTypeID"]);
                item.value = Convert.ToString(dr["WorkingValue"]);
                item.taper = Convert.ToUInt32(dr["TaperTypeID"]);
                item.readOnly = Convert.ToBoolean(dr["ReadOnly"]);
                item.resolution = Convert.ToInt32(dr["Resolution"]);
				item.activeLinkId = dr["ActiveLinkID"] != System.DBNull.Value ? Convert.ToUInt32(dr["ActiveLinkID"]) : (uint)0;
                // absMin and absMax are the type-wide limits from ParameterType, aliased so they
                // do not clash with the instance's own Min and Max columns.
                item.absoluteMin = Convert.ToString(dr["absMin"]);
                item.absoluteMax = Convert.ToString(dr["absMax"]);
                item.offAtMin = Convert.ToString(dr["OffAtMin"]);

                // ecmIndex is set only when the column holds a value; otherwise the Parameter
                // default stays.
                if (dr["ECMIndex"] != System.DBNull.Value)
                {
                    item.ecmIndex = Convert.ToUInt32(dr["ECMIndex"]);
                }

                if (item.parameterTypeID == 633) //SND_MASTER.PAGING.ROOM
                {
                    ReadRoomCombinations(blockId, ref item);
                }

                parameterGroup.parameters.Add(item);
            }
        }

        /// <summary>
        /// Loads the block's meter groups in Sequence order, each filled with its meters by
        /// ReadMeters before it is added.
        /// </summary>
        public void ReadMeterGroups(ref Block block)
        {
            string sql = @"
                SELECT MeterGroupID, Sequence
                FROM MeterGroup
                WHERE BlockID = " + block.blockId + @"
                ORDER BY Sequence ASC;";
            DataRowCollection meterGroup = readData(sql);
            foreach (DataRow dr in meterGroup)
            {

                MeterGroup item = new MeterGroup();
                item.action = MeterGroup.MeterGroupAction.ADD;
                item.meterGroupId = Convert.ToUInt32(dr["MeterGroupID"]);
                item.sequence = Convert.ToUInt32(dr["Sequence"]);

                ReadMeters(ref item);

                block.meterGroups.Add(item);
            }
        }

        /// <summary>
        /// Adds the meters of one group, with grouping rule, grouping and name taken from
        /// MeterType.
        /// </summary>
        public void ReadMeters(ref MeterGroup meterGroup)
        {
            // The order follows MeterType's MeterIndex, while the value stored in item.meterIndex
            // comes from the Meter row.
            string sql = @"
                SELECT m.MeterID, m.MeterGroupID, m.MeterTypeID, m.MeterIndex, mt.GroupingRuleID, mt.Grouping, mt.Name
                FROM Meter m, MeterType mt
                WHERE m.MeterGroupID = " + meterGroup.meterGroupId + @"
                AND mt.MeterTypeID = m.MeterTypeID
                ORDER BY mt.MeterIndex ASC;";
            DataRowCollection meter = readData(sql);
            foreach (DataRow dr in meter)
            {

                Meter item = new Meter();
                item.action = Meter.MeterAction.ADD;
                item.grouping = Convert.ToUInt32(dr["Grouping"]);
                item.groupingRuleID = Convert.ToUInt32(dr["GroupingRuleID"]);
                item.meterId = Convert.ToUInt32(dr["MeterID"]);
                item.meterIndex = Convert.ToUInt32(dr["MeterIndex"]);
                item.meterTypeID = Convert.ToUInt32(dr["MeterTypeID"]);
                item.name = Convert.ToString(dr["Name"]);

                meterGroup.meters.Add(item);
            }
        }

        /// <summary>
        /// Finds a paging zone whose ActiveParameterID belongs to a parameter in any of this
        /// block's parameter groups.
        /// </summary>
        private void ReadPagingZone(ref Block block)
        {
            string sql = @"SELECT pz.PagingZoneID, pz.Name, pz.ActiveParameterID, pz.PageIndexParameterID 
                             FROM PagingZone pz, Parameter p, ParameterGroup pg
                             WHERE pg.BlockID = " + block.blockId.ToString() + @"
                             AND p.ParameterGroupID = pg.ParameterGroupID
                             AND pz.ActiveParameterID = p.ParameterID;";

            DataRowCollection pagingZone = readData(sql);

            // Only the first matching row is used. With no match, block.pagingZone is left as it
            // was.
            if (pagingZone.Count > 0)
            {
                DataRow dr = pagingZone[0];
                PagingZone item = new PagingZone();
                item.pagingZoneId = Convert.ToUInt32(dr["PagingZoneID"]);
                item.name = Convert.ToString(dr["Name"]);
                item.activeParameterId = Convert.ToUInt32(dr["ActiveParameterID"]);
                item.pageIndexParameterId = Convert.ToUInt32(dr["PageIndexParameterID"]);
                block.pagingZone = item;
            }
        }

        /// <summary>
        /// Same pattern as ReadPagingZone, matching a paging station through its
        /// ActivatedParameterID. Only the first row is kept, and with no match block.pagingSource
        /// is left as it was.
        /// </summary>
        private void ReadPagingSource(ref Block block)
        {
            string sql = @"SELECT ps.PagingStationID, ps.Name, ps.PagingBusIndex, ps.ScenarioIndexParameterID, ps.ActivatedParameterID, ps.DeviceID
                             FROM PagingStation ps, Parameter p, ParameterGroup pg
                             WHERE pg.BlockID = " + block.blockId.ToString() + @"
                             AND p.ParameterGroupID = pg.ParameterGroupID
                             AND ps.ActivatedParameterID = p.ParameterID;";
            DataRowCollection pagingSource = readData(sql);

            if (pagingSource.Count > 0)
            {
                DataRow dr = pagingSource[0];
                PagingSource item = new PagingSource();
                item.pagingStationId = Convert.ToUInt32(dr["PagingStationID"]);
                item.name = Convert.ToString(dr["Name"]);
                item.pagingBusIndex = Convert.ToUInt32(dr["PagingBusIndex"]);
                item.scenarioIndexParameterId = Convert.ToUInt32(dr["ScenarioIndexParameterID"]);
                item.activatedParameterId = Convert.ToUInt32(dr["ActivatedParameterID"]);
                // DeviceID may be NULL, and then deviceId keeps its default.
                if (dr["DeviceID"] != System.DBNull.Value)
                {
                    item.deviceId = Convert.ToUInt32(dr["DeviceID"]);
                }

                block.pagingSource = item;
            }
        }
        #endregion Public Data Methods
        #region Public Operation Methods

        /// <summary>
        /// Removes one block's rows in a single batch: port links, nodes, node groups, preset
        /// values, parameters, parameter groups, meters, meter groups and finally the Block row.
        /// Harness rows that point at its nodes are kept, with their node reference set to null.
        /// Child blocks and paging rows are not touched here.
        /// </summary>
        public string DeleteBlock(Block block)
        {
            // Dependent rows are deleted before the groups they hang on, because the nested
            // SELECTs find them through NodeGroup and ParameterGroup. Deleting a group first would
            // leave those subqueries with nothing to match.
            string sql =
                @"DELETE FROM AudioPortLink WHERE NodeID IN (SELECT NodeID FROM Node Where NodeGroupID in (SELECT NodeGroupID FROM NodeGroup WHERE BlockID = " + block.blockId + @"));
                            UPDATE HarnessToInputNodes SET InputNodeID = null WHERE InputNodeID in (SELECT NodeID FROM Node Where NodeGroupID in (SELECT NodeGroupID FROM NodeGroup WHERE BlockID = " + block.blockId + @"));
                            UPDATE WiringHarness SET OutputNodeID = null WHERE OutputNodeID in (SELECT NodeID FROM Node Where NodeGroupID in (SELECT NodeGroupID FROM NodeGroup WHERE BlockID = " + block.blockId + @"));
                            DELETE FROM Node WHERE NodeGroupID in (SELECT NodeGroupID FROM NodeGroup WHERE BlockID = " + block.blockId + @");
                            DELETE FROM NodeGroup WHERE BlockID = " + block.blockId + @";
                            DELETE FROM PresetParameter WHERE ParameterID in (SELECT p.ParameterID FROM Parameter p, ParameterGroup pg WHERE p.ParameterGroupID = pg.ParameterGroupID AND pg.BlockID = " + block.blockId + @");
                            DELETE FROM Parameter WHERE ParameterGroupID in (SELECT ParameterGroupID FROM ParameterGroup WHERE BlockID = " + block.blockId + @");
                            DELETE FROM ParameterGroup WHERE BlockID = " + block.blockId + @";
                            DELETE FROM Meter WHERE MeterGroupID in (SELECT MeterGroupID FROM MeterGroup WHERE BlockID = " + block.blockId + @");
                            DELETE FROM MeterGroup WHERE BlockID = " + block.blockId + @";
                            DELETE FROM Block WHERE BlockID = " + block.blockId + @";";

            ExecuteSQL(sql);

            // The returned string is the batch that has already been executed, not a statement for
            // the caller to run.
            return sql;
        }

        /// <summary>
        /// Deletes only the Block rows directly under the given parent. Their groups, nodes,
        /// parameters and deeper descendants are not removed here.
        /// </summary>
        public string DeleteChildBlocks(uint parentBlockID)
        {
            string sql =
                "DELETE FROM Block WHERE ParentBlockID = " + parentBlockID.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Deletes a band from the Database
        /// </summary>
        /// <param name="ParameterGroupID">The band you want to delete from the Database</param>
        public string DeleteBand(uint ParameterGroupID)
        {
            // Preset values are deleted first, because their subquery finds the band's parameters
            // through Parameter rows that the next statement removes.
            string sql = "DELETE FROM PresetParameter WHERE ParameterID IN (SELECT ParameterID FROM Parameter WHERE ParameterGroupID = " + ParameterGroupID.ToString() + ");\n";
            sql += "DELETE FROM Parameter WHERE ParameterGroupID = " + ParameterGroupID.ToString() + ";\n";
            sql += "DELETE FROM ParameterGroup WHERE ParameterGroupID = " + ParameterGroupID.ToString() + ";\n";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Removes only the NodeGroup row; Node rows that reference the group are not deleted here.
        /// </summary>
        public string DeleteNodeGroup(uint NodeGroupID)
        {
            string sql = "DELETE FROM NodeGroup WHERE NodeGroupID = " + NodeGroupID.ToString() + ";\n";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Both statements use the literal ID, so the Node row and its audio port link are removed
        /// whatever order they run in.
        /// </summary>
        public string DeleteNode(uint NodeID)
        {
            string sql = "DELETE FROM Node WHERE NodeID = " + NodeID.ToString() + @";
                          DELETE FROM AudioPortLink WHERE NodeID = " + NodeID.ToString() + ";\n";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Deletes one parameter and its preset values. When deleteGroupIfEmpty is true, it first
        /// removes the parameter's group if this parameter is the group's only member.
        /// </summary>
        public string DeleteParameter(uint ParameterID, bool deleteGroupIfEmpty = true)
        {
            string sql = "";
 			if (deleteGroupIfEmpty) {
	            // The self-join counts the parameters that share this parameter's group. For a
	            // group of 3 the count is 3 and the group survives; for a lone parameter it is 1
	            // and the group row is deleted. This must run before the Parameter row is gone, or
	            // the subquery finds no group.
	            sql += "DELETE FROM parametergroup WHERE parametergroupid = (SELECT ParameterGroupID FROM Parameter WHERE ParameterID = " + ParameterID.ToString() + " AND (SELECT count(*) FROM parameter p, parameter p2 WHERE p2.parametergroupid = p.parametergroupid AND p.parameterid = " + ParameterID.ToString() + ") = 1);\n"; 
			}
            sql += "DELETE FROM Parameter WHERE ParameterID = " + ParameterID.ToString() + ";\n";
            // The preset delete runs last but does not depend on the Parameter row, since it
            // matches on the literal ID.
            sql += "DELETE FROM PresetParameter WHERE ParameterID = " + ParameterID.ToString() + ";\n";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Deletes a single Meter row; its MeterGroup is left in place even if it becomes empty.
        /// </summary>
        public string DeleteMeter(uint MeterID)
        {
            string sql = "DELETE FROM Meter WHERE MeterID = " + MeterID.ToString() + ";\n";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Copies a block tree under new IDs. The header goes into block.sql, node, parameter and
        /// meter groups are copied with counters that advance per item, room processors are copied,
        /// and the SQL is executed. Children are then copied recursively with this block as their
        /// parent. originalX/originalY are the reference point for the offset applied to type-75
        /// blocks.
        /// </summary>
        public Block CopyBlock(Block originalBlock, double headerHeight, Block parentBlock, double originalX, double originalY)
        {
            Block block = new Block();
            uint parentBlockID = 0;
            if (parentBlock != null)
            {
                parentBlockID = parentBlock.blockId;
            }

            block.action = Block.BlockAction.ADD;
            block.blockFamilyId = originalBlock.blockFamilyId;
            // A new BlockID comes from getNextIndex, so the copy never reuses the original block's
            // ID.
            block.blockId = getNextIndex("Block");
            block.blockTypeId = originalBlock.blockTypeId;
            block.BType = originalBlock.BType;
            block.uniquenessID = originalBlock.uniquenessID;
            block.workspace = originalBlock.workspace;
            // With no parent (null or ID 0), the INSERT writes SQL null for ParentBlockID and
            // block.parentBlockID stays at its default.
            string parameter = "null";
            if (parentBlockID != 0)
            {
                block.parentBlockID = parentBlockID;
                parameter = parentBlockID.ToString();
            }

            // The regex strips any " (digits)" suffix before a new unique name is made. For
            // example, "Mixer (2)" becomes "Mixer", so copies of copies do not pile up suffixes
            // like "Mixer (2) (3)".
            string cleanName = Regex.Replace(originalBlock.name, @" [(]\d+[)]", "");

            block.name = UniquifyBlockName(cleanName, autoAppendSuffix: true, uniquenessID: block.uniquenessID);

            block.X = originalBlock.X;
            block.Y = originalBlock.Y;
            block.height = originalBlock.height;
            block.width = originalBlock.width;

            // Single quotes in the name are doubled, so O'Neil is written as 'O''Neil'.
            // Coordinates use InvariantCulture so 12.5 is written with a dot even under a locale
            // that uses a comma.
            block.sql = "INSERT INTO Block(BlockID, BlockTypeID, Name, ParentBlockID, X, Y, Width, Height) VALUES(" + block.blockId.ToString() + ", " + block.blockTypeId.ToString() + ", '" + (block.name ?? "").Replace("'", "''") + "', " + parameter + ", " + block.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + block.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + block.width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + block.height.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\n";

            if (block.blockTypeId == 75)
            {
                //  audiosignals need special handling!
                //copy the x and y of each node
                double offSetx = originalBlock.X - originalX;
                // Offset example: original block at X=120, Y=40 with originalX=100, originalY=30
                // gives an offset of (20, 10), added to every node of each type-84 child.
                double offSety = originalBlock.Y - originalY;

                foreach (Block child in originalBlock.children)
                {
                    if (child.blockTypeId == 84)
                    {
                        foreach (NodeGroup nodeGroup in child.nodegroups)
                        {
                            foreach (Node node in nodeGroup.nodes)
                            {
                                // This shifts the nodes of the original child objects. When that
                                // child is copied later, CopyNodeGroup skips repositioning for
                                // type 84, so the shifted X/Y are the values copied.
                                node.X += offSetx;
                                node.Y += offSety;
                            }
                        }
                    }
                }
            }

            // Each counter starts at the next free ID for its table and is advanced by hand below.
            // This keeps the IDs handed to the helpers consecutive and unique within this copy,
            // before any of the new rows exist in the database.
            uint NodeGroupID = getNextIndex("NodeGroup");
            uint NodeID = getNextIndex("Node");
            uint ParameterGroupID = getNextIndex("ParameterGroup");
            uint ParameterID = getNextIndex("Parameter");
            uint MeterGroupID = getNextIndex("MeterGroup");
            uint MeterID = getNextIndex("Meter");

            foreach (NodeGroup nodeGroup in originalBlock.nodegroups)
            {
                //  The pagesource will only have the page command, and the ECM PageCommand node will have already been
                //      coppied in with the nodegroup (if the ECM were copied)
                if (nodeGroup.nodeTypeID != 11)
                {
                    // The header height is the vertical offset of the first port below the block's
                    // Y. For type-74 blocks, groups of node type 1 start one row lower.
                    double height = headerHeight;
                    //  If we are dealing with an ECM, move port links down one.
                    if (block.blockTypeId == 74 && nodeGroup.nodeTypeID == 1)
                    {
                        height += 1;
                    }

                    NodeGroup newNodeGroup = CopyNodeGroup(nodeGroup, block, NodeGroupID, NodeID, height);
                    block.nodegroups.Add(newNodeGroup);
                    NodeGroupID++;
                    // The node counter moves by the number of nodes actually copied. Nodes skipped
                    // inside CopyNodeGroup used no ID, so the next group continues with no gap.
                    NodeID = NodeID + (uint)newNodeGroup.nodes.Count;
                }
            }
            foreach (ParameterGroup parameterGroup in originalBlock.parameterGroups)
            {
                ParameterGroup newParameterGroup = CopyParameterGroup(parameterGroup, block, ParameterGroupID, ParameterID);
                block.parameterGroups.Add(newParameterGroup);
                ParameterGroupID++;
                // Each parameter group uses one group ID and as many parameter IDs as it holds.
                // For example, groups of 4 and 2 parameters starting at 500 get IDs 500–503 and
                // 504–505.
                ParameterID = ParameterID + (uint)newParameterGroup.parameters.Count;
            }
            foreach (MeterGroup meterGroup in originalBlock.meterGroups)
            {
                MeterGroup newMeterGroup = CopyMeterGroup(meterGroup, block, MeterGroupID, MeterID);
                block.meterGroups.Add(newMeterGroup);
                MeterGroupID++;
                // Meter IDs advance by the number of meters in the copied group, in the same way
                // as parameters.
                MeterID = MeterID + (uint)newMeterGroup.meters.Count;
            }
            foreach (RoomProcessor processor in originalBlock.roomProcessors)
            {
                // parentBlock may be null for a top-level copy; it is passed through to
                // CopyRoomProcessor as is.
                RoomProcessor newRoomProcessor = CopyRoomProcessor(processor, block, parentBlock);
                block.roomProcessors.Add(newRoomProcessor);
            }
            //  exec the SQL so all of the child blocks have their parents.
            ExecuteSQL(block.sql);

            //  This will ensure that child blocks maintain their relative location.
            foreach (Block child in originalBlock.children)
            {
                // originalX and originalY are passed down unchanged, so every level computes its
                // offset from the same reference point.
                Block newChildBlock = CopyBlock(child, headerHeight, block, originalX, originalY);
                block.children.Add(newChildBlock);
                // Each child's SQL has already been executed inside its own CopyBlock call. It is
                // appended here so the returned root holds the full script, and it is cleared on
                // the child so each statement appears only once in the tree.
                block.sql += newChildBlock.sql;
                newChildBlock.sql = "";
            }

            return block;
        }

        /// <summary>
        /// Copies one node group under NodeGroupID, giving its nodes consecutive IDs from NodeID.
        /// Before copying, it lays out input and output ports along the block's left and right
        /// edges. The NodeGroup INSERT is appended to block.sql after the nodes have been handled.
        /// </summary>
        public NodeGroup CopyNodeGroup(NodeGroup originalNodeGroup, Block block, uint NodeGroupID, uint NodeID, double headerHeight)
        {
            uint inputCounter = 0;
            uint outputCounter = 0;
            NodeGroup nodeGroup = new NodeGroup();

            nodeGroup.action = originalNodeGroup.action;
            nodeGroup.nodeGroupId = NodeGroupID;
            nodeGroup.sequence = originalNodeGroup.sequence;
            nodeGroup.maxGroupNodeCount = originalNodeGroup.maxGroupNodeCount;
            nodeGroup.minGroupNodeCount = originalNodeGroup.minGroupNodeCount;
            nodeGroup.nodeTypeID = originalNodeGroup.nodeTypeID;

            foreach (Node node in originalNodeGroup.nodes)
            {
                //  If the Block is a source, the ports are taken care of on the UI Side
                //  uiDirectionID == 1 is input uiDirectionID == 2 is output
                if (block.blockTypeId != 84)
                {
                    // Layout example: a block at X=10, Y=5, width=8 with headerHeight=2 gets
                    // inputs at (10,7), (10,8) and outputs at (17,7), (17,8). Positions are
                    // written onto the original node objects and then copied, and the counters
                    // restart for each group.
                    if (node.direction == 1)
                    {
                        node.X = block.X;
                        node.Y = block.Y + headerHeight + inputCounter;
                        inputCounter++;
                    }
                    else
                    {
                        node.X = block.X + block.width - 1;
                        node.Y = block.Y + headerHeight + outputCounter;
                        outputCounter++;
                    }
                }

                //  These guys are created above in the server farm, DO NOT SEND
                if (node.nodeTypeID != 5 && node.nodeTypeID != 7)
                {
                    // The node ID is advanced only when a node is actually copied, which keeps it
                    // in step with CopyBlock's count of nodes.
                    nodeGroup.nodes.Add(CopyNode(block, node, nodeGroup.nodeGroupId, NodeID));
                    NodeID++;
                }
            }

            // The group's minimum and maximum node counts are kept on the object but are not part
            // of this INSERT.
            block.sql += "INSERT INTO NodeGroup(NodeGroupID, BlockID, NodeTypeID, Sequence) VALUES(" + nodeGroup.nodeGroupId.ToString() + ", " + block.blockId.ToString() + ", " + nodeGroup.nodeTypeID.ToString() + ", " + nodeGroup.sequence.ToString() + ");\n";

            return nodeGroup;
        }

        /// <summary>
        /// Builds the copied Node with a new ID, always marked ADD, and appends its row to
        /// block.sql. DSP node ID and audio port ID are not carried over.
        /// </summary>
        public Node CopyNode(Block block, Node originalNode, uint NodeGroupID, uint NodeID)
        {
            Node node = new Node();

            node.action = Node.NodeAction.ADD;
            node.portLink = originalNode.portLink;
            node.direction = originalNode.direction;
            node.groupRuleId = originalNode.groupRuleId;
            node.Name = originalNode.Name;
            node.nodeId = NodeID;
            node.nodeTypeID = originalNode.nodeTypeID;
            node.sequence = originalNode.sequence;
            node.visible = originalNode.visible;
            node.X = originalNode.X;
            node.Y = originalNode.Y;

            // A positional INSERT, so the value order must match the Node table's column order;
            // the sixth value is written as null. The name is quote-escaped and X/Y use
            // InvariantCulture, as in the block INSERT.
            block.sql += "INSERT INTO Node VALUES(" + node.nodeId.ToString() + ", " + node.nodeTypeID.ToString() + ", " + NodeGroupID.ToString() + ", " + node.sequence.ToString() + ", '" + (node.Name ?? "").Replace("'", "''") + "', null, " + node.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + node.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\n";

            return node;
        }

        /// <summary>
        /// Copies one parameter group under ParameterGroupID, copying each parameter with
        /// consecutive IDs starting at ParameterID. The caller advances its own counter by the
        /// returned group's parameter count.
        /// </summary>
        public ParameterGroup CopyParameterGroup(ParameterGroup originalParameterGroup, Block block, uint ParameterGroupID, uint ParameterID)
        {
            ParameterGroup parameterGroup = new ParameterGroup();

            parameterGroup.action = originalParameterGroup.action;
            parameterGroup.parameterGroupId = ParameterGroupID;
            parameterGroup.sequence = originalParameterGroup.sequence;

            foreach (Parameter parameter in originalParameterGroup.parameters)
            {
                parameterGroup.parameters.Add(CopyParameter(block, parameter, parameterGroup.parameterGroupId, ParameterID));
                ParameterID++;
            }

            // A positional three-value INSERT (group ID, block ID, sequence), appended after the
            // loop, so it follows whatever the parameter copies added to block.sql.
            block.sql += "INSERT INTO ParameterGroup VALUES(" + parameterGroup.parameterGroupId.ToString() + ", " + block.blockId.ToString() + ", " + parameterGroup.sequence.ToString() + ");\n";

            return parameterGroup;
        }
        #endregion Public Operation Methods
        #endregion private accessors for Block
    }
}
