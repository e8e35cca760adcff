/*
 * Creates and changes the rows of a block in a SQLite project database, and loads the top-level
 * blocks back into message-model objects. The Create methods read template rows for a block, node
 * type or meter type, take new IDs from getNextIndex, build model objects and their INSERT
 * statements together, run the whole batch with one ExecuteSQL call, and return the object with
 * that SQL in its sql field. The Update methods build one UPDATE statement, usually run it, and
 * return the SQL text. Two helpers pick free node and block names by adding numeric suffixes. Text
 * values are embedded with single quotes doubled, and doubles are written in invariant culture.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Collections;
using System.Linq;
using System.Globalization;

using Elsalix.common.messages;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Adds one parameter group to the block, holding the parameter types of its block type
        /// that have grouping rule 3, and returns the group with the executed SQL. Nothing is
        /// written until every row has been converted.
        /// </summary>
        public Elsalix.common.messages.model.ParameterGroup CreateBand(uint BlockID, uint Frequency)
        {
            // The comma joins act as inner joins, so a parameter type appears once for each scene
            // value it has in any scene of the block's type. A parameter type with no scene value
            // does not appear.
            string sqlSTmt = @"
                SELECT pt.ParameterTypeID, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, pt.Min, pt.Max, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, sv.Value, pt.TaperTypeID, pt.Resolution, sv.OffAtMin
                FROM Block b, ParameterType pt, Scene s, SceneValue sv
                WHERE b.BlockID = " + BlockID + @"
                AND pt.BlockTypeID = b.BlockTypeID
                AND pt.GroupingRuleID = 3
                AND s.BlockTypeID = b.BlockTypeID
                AND sv.SceneID = s.SceneID
                AND sv.ParameterTypeID = pt.ParameterTypeID;";

            // An empty result still produces a group row, but the group has no parameters.
            DataRowCollection dtr = this.readData(sqlSTmt);

            // The group ID comes from getNextIndex and the sequence is set one higher. For
            // example, 40 gives group 40 with sequence 41.
            uint nextGroupIndex = getNextIndex("ParameterGroup");
            ParameterGroup parameterGroup = new ParameterGroup
            {
                parameterGroupId = nextGroupIndex,
                action = Elsalix.common.messages.model.ParameterGroup.ParameterGroupAction.ADD,
                sequence = nextGroupIndex + 1
            };

            // The group INSERT goes first in the batch, so the Parameter rows that refer to this
            // ParameterGroupID come after it.
            parameterGroup.sql = "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + parameterGroup.parameterGroupId + ", " + BlockID + ", " + parameterGroup.sequence + ");\n";

            // Parameter IDs start from one value and are incremented locally, so each row gets the
            // next number. A start of 500 with three rows gives 500, 501 and 502.
            uint nextparamindex = getNextIndex("Parameter");

            foreach (DataRow dr in dtr)
            {
                // A null ControlTypeID becomes 0. The other numeric columns have no DBNull check,
                // so a null in one of them makes Convert throw, and the method exits before any
                // SQL runs.
                Parameter pm = new Parameter
                {
                    parameterId = nextparamindex++,
                    action = Elsalix.common.messages.model.Parameter.ParameterAction.ADD,
                    parameterTypeID = Convert.ToUInt32(dr["ParameterTypeID"]),
                    parameterIndex = Convert.ToUInt32(dr["ParameterIndex"]),
                    parameterIndexTypeID = Convert.ToUInt32(dr["ParameterIndexTypeID"]),
                    groupingRuleID = Convert.ToUInt32(dr["GroupingRuleID"]),
                    name = Convert.ToString(dr["Name"]),
                    min = Convert.ToString(dr["Min"]),
                    max = Convert.ToString(dr["Max"]),
                    linkable = Convert.ToBoolean(dr["Linkable"]),
                    controlTypeId = (uint)(dr["ControlTypeID"] != DBNull.Value ? Convert.ToUInt32(dr["ControlTypeID"]) : 0),
                    dataTypeID = Convert.ToUInt32(dr["DataTypeID"])
                };
                // Parameter types 14 and 287 take the Frequency argument as their working value.
                // All other types keep the scene's stored value.
                if (pm.parameterTypeID == 14 || pm.parameterTypeID == 287)
                {
                    pm.value = Frequency.ToString();
                }
                else
                {
                    pm.value = Convert.ToString(dr["Value"]);
                }
                pm.resolution = Convert.ToInt32(dr["Resolution"]);
                pm.taper = Convert.ToUInt32(dr["TaperTypeID"]);
                // Convert.ToString turns a DBNull OffAtMin into an empty string.
                pm.offAtMin = Convert.ToString(dr["OffAtMin"]);
                // The absolute bounds start equal to the type's Min and Max.
                pm.absoluteMin = pm.min;
                pm.absoluteMax = pm.max;
                parameterGroup.parameters.Add(pm);
                // Text values are quoted, with inner single quotes doubled and null written as an
                // empty string. For example, the value a'b is stored as 'a''b'.
                parameterGroup.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin) VALUES(" + pm.parameterId + ", " + pm.parameterTypeID + ", " + parameterGroup.parameterGroupId + ", '" + (pm.value ?? "").Replace("'", "''") + "', '" + (pm.min ?? "").Replace("'", "''") + "', '" + (pm.max ?? "").Replace("'", "''") + "', '" + (pm.offAtMin ?? "").Replace("'", "''") + "');\n";
            }

            this.ExecuteSQL(parameterGroup.sql);

            return parameterGroup;
        }

        /// <summary>
        /// Adds one parameter group for a mixer node. The set of Grouping values depends on whether
        /// the node is an input, and some rows are repeated count times. The group and its
        /// parameters are written in one batch.
        /// </summary>
        public Elsalix.common.messages.model.ParameterGroup CreateMixerNodeParms(uint BlockID, bool input, int count)
        {
            // This list is used for outputs. Input nodes replace it with a shorter list, and the
            // chosen list is placed directly inside the IN clause.
            string groupings = "1, 8, 9, 10, 11, 12, 15";

            if (input)
            {
                groupings = "7, 10, 11, 12";
            }

            // Only parameter types with ParameterIndexTypeID above 1 are read, joined with their
            // scene values as in CreateBand.
            string sqlSTmt = @"
                SELECT pt.ParameterTypeID, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, pt.Min, pt.Max, sv.OffAtMin, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, sv.Value, pt.TaperTypeID, pt.Resolution
                FROM Block b, ParameterType pt, Scene s, SceneValue sv
                WHERE b.BlockID = " + BlockID + @"
                AND pt.BlockTypeID = b.BlockTypeID
                AND pt.ParameterIndexTypeID > 1
                AND pt.Grouping IN (" + groupings + @")
                AND s.BlockTypeID = b.BlockTypeID
                AND sv.SceneID = s.SceneID
                AND sv.ParameterTypeID = pt.ParameterTypeID;";

            DataRowCollection dtr = this.readData(sqlSTmt);

            uint nextGroupIndex = getNextIndex("ParameterGroup");
            ParameterGroup pg = new ParameterGroup
            {
                parameterGroupId = nextGroupIndex,
                action = Elsalix.common.messages.model.ParameterGroup.ParameterGroupAction.ADD,
                sequence = nextGroupIndex + 1

            };
            pg.sql = "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" + pg.parameterGroupId + ", " + BlockID + ", " + pg.sequence + ");\n";

            uint nextparamindex = getNextIndex("Parameter");

            foreach (DataRow dr in dtr)
            {
                uint g = Convert.ToUInt32(dr["Grouping"]);

                int repeat = 1;

                // Rows with Grouping 10, 11 or 12 become count parameters, each with its own ID
                // but the same type and index. With count 4, such a row yields four parameters. A
                // count of 0 or less yields none for that row, while the other rows still yield
                // one each.
                if (g == 10 || g == 11 || g == 12)
                {
                    repeat = count;
                }

                for (int i = 0; i < repeat; i++)
                {

                    Parameter pm = new Parameter
                    {
                        parameterId = nextparamindex++,
                        action = Parameter.ParameterAction.ADD,
                        parameterTypeID = Convert.ToUInt32(dr["ParameterTypeID"]),
                        parameterIndex = Convert.ToUInt32(dr["ParameterIndex"]),
                        parameterIndexTypeID = Convert.ToUInt32(dr["ParameterIndexTypeID"]),
                        groupingRuleID = Convert.ToUInt32(dr["GroupingRuleID"]),
                        grouping = g,
                        name = Convert.ToString(dr["Name"]),
                        min = Convert.ToString(dr["Min"]),
                        max = Convert.ToString(dr["Max"]),
                        offAtMin = Convert.ToString(dr["OffAtMin"]),
                        linkable = Convert.ToBoolean(dr["Linkable"]),
                        controlTypeId = (uint)(dr["ControlTypeID"] != DBNull.Value ? Convert.ToUInt32(dr["ControlTypeID"]) : 0),
                        dataTypeID = Convert.ToUInt32(dr["DataTypeID"]),
                        value = Convert.ToString(dr["Value"]),
                        resolution = Convert.ToInt32(dr["Resolution"]),
                        taper = Convert.ToUInt32(dr["TaperTypeID"])
                    };
                    // Each copy gets its own Parameter object, so copies can later differ in value
                    // and bounds.
                    pm.absoluteMin = pm.min;
                    pm.absoluteMax = pm.max;
                    pg.parameters.Add(pm);
                    pg.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin) VALUES(" + pm.parameterId + ", " + pm.parameterTypeID + ", " + pg.parameterGroupId + ", '" + (pm.value ?? "").Replace("'", "''") + "', '" + (pm.min ?? "").Replace("'", "''") + "', '" + (pm.max ?? "").Replace("'", "''") + "', '" + (pm.offAtMin ?? "").Replace("'", "''") + "');\n";
                }
            }

            // One execution writes the group row followed by every parameter copy.
            this.ExecuteSQL(pg.sql);

            return pg;
        }

        /// <summary>
        /// Adds parameters for a room-processor mixer node to the group ID the caller supplies. No
        /// ParameterGroup row is inserted here and no sequence is set, so pg.sql holds only
        /// Parameter inserts.
        /// </summary>
        public Elsalix.common.messages.model.ParameterGroup CreateRoomProcessorMixerNodeParms(uint BlockID, uint groupID, bool automixer, int count)
        {
            string rule = "13"; //manual...
            if (automixer)
            {
                rule = "12";
            }

            string sqlSTmt = @"
                SELECT pt.ParameterTypeID, pt.ParameterIndex, pt.ParameterIndexTypeID, pt.GroupingRuleID, pt.Grouping, pt.Name, pt.Min, pt.Max, sv.OffAtMin, pt.Linkable, pt.ControlTypeID, pt.DataTypeID, sv.Value, pt.TaperTypeID, pt.Resolution
                FROM Block b, ParameterType pt, Scene s, SceneValue sv
                WHERE b.BlockID = " + BlockID + @"
                AND pt.BlockTypeID = b.BlockTypeID
                AND pt.ParameterIndexTypeID > 1
                AND pt.GroupingRuleID = " + rule + @"
                AND s.BlockTypeID = b.BlockTypeID
                AND sv.SceneID = s.SceneID
                AND sv.ParameterTypeID = pt.ParameterTypeID ";

            // The sort direction decides the order in which the consecutive parameter IDs are
            // given out. Automixer rows get IDs in descending type order, and manual rows in
            // ascending order.
            if (automixer)
            {
                sqlSTmt = sqlSTmt + "ORDER BY pt.ParameterTypeID DESC;";
            }
            else
            {
                sqlSTmt = sqlSTmt + "ORDER BY pt.ParameterTypeID ASC;";
            }

            DataRowCollection dtr = this.readData(sqlSTmt);

            // The group carries only its ID and action. It does not get a sequence or a
            // ParameterGroup INSERT.
            ParameterGroup pg = new ParameterGroup();
            pg.parameterGroupId = groupID;
            pg.action = ParameterGroup.ParameterGroupAction.ADD;

            uint nextparamindex = getNextIndex("Parameter");

            foreach (DataRow dr in dtr)
            {
                Parameter pm = new Parameter();
                pm.parameterId = nextparamindex++;
                pm.action = Parameter.ParameterAction.ADD;
                pm.parameterTypeID = Convert.ToUInt32(dr["ParameterTypeID"]);
                pm.parameterIndex = Convert.ToUInt32(dr["ParameterIndex"]);
                pm.parameterIndexTypeID = Convert.ToUInt32(dr["ParameterIndexTypeID"]);
                pm.groupingRuleID = Convert.ToUInt32(dr["GroupingRuleID"]);
                pm.grouping = Convert.ToUInt32(dr["Grouping"]);
                pm.name = Convert.ToString(dr["Name"]);
                pm.min = Convert.ToString(dr["Min"]);
                pm.max = Convert.ToString(dr["Max"]);
                pm.offAtMin = Convert.ToString(dr["OffAtMin"]);
                pm.linkable = Convert.ToBoolean(dr["Linkable"]);
                pm.controlTypeId = (uint)(dr["ControlTypeID"] != DBNull.Value ? Convert.ToUInt32(dr["ControlTypeID"]) : 0);
                pm.dataTypeID = Convert.ToUInt32(dr["DataTypeID"]);
                pm.value = Convert.ToString(dr["Value"]);
                pm.resolution = Convert.ToInt32(dr["Resolution"]);
                pm.taper = Convert.ToUInt32(dr["TaperTypeID"]);
                pm.absoluteMin = pm.min;
                pm.absoluteMax = pm.max;
                pg.parameters.Add(pm);
                pg.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin) VALUES(" + pm.parameterId + ", " + pm.parameterTypeID + ", " + pg.parameterGroupId + ", '" + (pm.value ?? "").Replace("'", "''") + "', '" + (pm.min ?? "").Replace("'", "''") + "', '" + (pm.max ?? "").Replace("'", "''") + "', '" + (pm.offAtMin ?? "").Replace("'", "''") + "');\n";
            }

            // The batch holds one INSERT for each returned row.
            this.ExecuteSQL(pg.sql);

            return pg;
        }

        /// <summary>
        /// Inserts one node of the given type into a node group at position X,Y. Its sequence is
        /// one past the highest sequence already in the group, and its name is made unique among
        /// the block's nodes of the same direction.
        /// </summary>
        public Elsalix.common.messages.model.Node CreateNode(uint BlockID, uint BlockTypeID, uint NodeGroupID, uint NodeTypeID, double X, double Y)
        {
            // The LEFT JOIN with max(n.Sequence) gives the group's highest node sequence, or NULL
            // when the group has no nodes yet. Grouping by group and direction keeps this to a
            // single aggregate row.
            string sqlSTmt = @"
                SELECT nt.Direction, max(n.Sequence), bnm.GroupingRuleID, bnm.Name, nt.Visible
                FROM NodeType nt, BlockNodeMap bnm, Block b, NodeGroup ng
                LEFT JOIN Node n ON n.NodeGroupID = ng.NodeGroupID
                WHERE nt.NodeTypeID = " + NodeTypeID + @"
                AND ng.NodeGroupID = " + NodeGroupID + @"
                AND b.BlockID = " + BlockID + @"
                AND bnm.BlockTypeID = " + BlockTypeID + @"
                AND bnm.NodeTypeID = " + NodeTypeID + @"
                GROUP BY n.NodeGroupID, nt.Direction;";

            DataRowCollection dtr = this.readData(sqlSTmt);
            // If the query returns no row, dtr[0] throws before a node ID is taken.
            DataRow dr = dtr[0]; //there will be only one row

            Node node = new Node();
            node.action = Node.NodeAction.ADD;
            node.nodeId = getNextIndex("Node");
            node.direction = Convert.ToUInt32(dr["Direction"]);
            node.groupRuleId = Convert.ToUInt32(dr["GroupingRuleID"]);
            // The suffix is always requested here, so even the first node of a name gets " 1".
            node.Name = UniquifyNodeName(BlockID, Convert.ToString(dr["Name"]), node.direction, true);
            node.nodeTypeID = NodeTypeID;
            node.portLink = false;
            node.visible = Convert.ToBoolean(dr["Visible"]);
            // SQLite names the aggregate column after its expression text, so it is read by that
            // exact string. An empty group starts at 0. Existing sequences 0, 1 and 2 give 3.
            if (dr["max(n.Sequence)"] == DBNull.Value)
                node.sequence = 0;
            else
                node.sequence = Convert.ToUInt32(dr["max(n.Sequence)"]) + 1;
            node.X = X;
            node.Y = Y;

            // Invariant culture keeps a dot as the decimal separator in any locale, so 12.5 is
            // written as 12.5 and not 12,5.
            node.sql = "INSERT INTO Node(NodeID, NodeTypeID, NodeGroupID, Sequence, Name, X, Y) VALUES(" +
                node.nodeId + ", " +
                NodeTypeID + ", " +
                NodeGroupID + ", " +
                node.sequence + ", " +
                "'" + (node.Name ?? "").Replace("'", "''") + "', " +
                X.ToString(CultureInfo.InvariantCulture) + ", " +
                Y.ToString(CultureInfo.InvariantCulture) + ");\n";

            this.ExecuteSQL(node.sql);

            return node;
        }

        /// <summary>
        /// Works the same as the overload above, but stores no position. The INSERT has no X or Y
        /// columns, and node.X and node.Y keep their defaults.
        /// </summary>
        public Elsalix.common.messages.model.Node CreateNode(uint BlockID, uint BlockTypeID, uint NodeGroupID, uint NodeTypeID)
        {
            string sqlSTmt = @"
                SELECT nt.Direction, max(n.Sequence), bnm.GroupingRuleID, bnm.Name, nt.Visible
                FROM NodeType nt, BlockNodeMap bnm, Block b, NodeGroup ng
                LEFT JOIN Node n ON n.NodeGroupID = ng.NodeGroupID
                WHERE nt.NodeTypeID = " + NodeTypeID + @"
                AND ng.NodeGroupID = " + NodeGroupID + @"
                AND b.BlockID = " + BlockID + @"
                AND bnm.BlockTypeID = " + BlockTypeID + @"
                AND bnm.NodeTypeID = " + NodeTypeID + @"
                GROUP BY n.NodeGroupID, nt.Direction;";

            DataRowCollection dtr = this.readData(sqlSTmt);
            DataRow dr = dtr[0]; //there will be only one row

            Node node = new Node();
            node.action = Node.NodeAction.ADD;
            node.nodeId = getNextIndex("Node");
            node.direction = Convert.ToUInt32(dr["Direction"]);
            node.groupRuleId = Convert.ToUInt32(dr["GroupingRuleID"]);
            node.Name = UniquifyNodeName(BlockID, Convert.ToString(dr["Name"]), node.direction, true);
            node.nodeTypeID = NodeTypeID;
            node.portLink = false;
            node.visible = Convert.ToBoolean(dr["Visible"]);
            if (dr["max(n.Sequence)"] == DBNull.Value)
                node.sequence = 0;
            else
                node.sequence = Convert.ToUInt32(dr["max(n.Sequence)"]) + 1;
            // Only the quoted name needs escaping. The other values are numbers.
            node.sql = "INSERT INTO Node(NodeID, NodeTypeID, NodeGroupID, Sequence, Name) VALUES(" +
                node.nodeId + ", " +
                NodeTypeID + ", " +
                NodeGroupID + ", " +
                node.sequence + ", " +
                "'" + (node.Name ?? "").Replace("'", "''") + "');\n";

            this.ExecuteSQL(node.sql);

            return node;
        }

        /// <summary>
        /// Returns a node name not yet used among the nodes it compares against, kept within
        /// MAX_NODE_NAME_LENGTH. With nodeGroupID 0, it compares against every node of the block in
        /// that direction. Otherwise it compares only against the nodes of that group, and
        /// direction is ignored.
        /// </summary>
        public string UniquifyNodeName(uint blockID, string name, uint direction, bool autoAppendSuffix, uint nodeGroupID = 0)
        {
            string sqlSTmt = "";

            if (nodeGroupID == 0)
            {
                sqlSTmt = @"
                    SELECT n.Name
                    FROM Node n, NodeGroup ng, NodeType nt
                    WHERE ng.BlockID = " + blockID + @"
                    AND nt.NodeTypeID = n.NodeTypeID
                    AND nt.Direction = " + direction + @"
                    AND n.NodeGroupID = ng.NodeGroupID;";
            }
            else
            {
                sqlSTmt = @"SELECT Name
                    FROM Node
                    WHERE NodeGroupID = " + nodeGroupID + ";";
            }

            DataRowCollection dtr = this.readData(sqlSTmt);

            // Names are compared with ArrayList.Contains, which is an exact, case-sensitive string
            // match.
            ArrayList nameList = new ArrayList();
            foreach (DataRow dr in dtr)
            {
                nameList.Add(Convert.ToString(dr[0]));
            }

            //let's start with the default name
            String checkName = name;
            //append a number if user set that flag
            if (autoAppendSuffix)
            {
                // The base name is cut one character at a time until the name plus " 1" fits. With
                // a limit of 8, "Output L" becomes "Output" and then "Output 1".
                checkName = checkName + " 1";
                while (checkName.Length > MAX_NODE_NAME_LENGTH)
                {
                    name = name.Substring(0, name.Length - 1);
                    checkName = name + " 1";
                }
            }

            // The first candidate is returned as-is if no compared name equals it, whether or not
            // it has a suffix.
            if (!nameList.Contains(checkName))
            {
                return checkName;
            }

            //shorten the name so that a numeric suffix still fits
            name = name.Substring(0, Math.Min(name.Length, MAX_NODE_NAME_LENGTH - 2));

            String checkName2 = name;
            // Numbers from 1 to Count+1 are tried in order, and the loop stops at the first
            // candidate not in the list.
            for (int newnum = 1; newnum <= nameList.Count + 1; newnum++)
            {
                if (newnum < 10)
                {
                    checkName2 = name + " " + newnum;
                }
                else if (newnum < 100)
                {
                    // Two-digit numbers need one more character, so the base is cut to the limit
                    // minus 3. Because name is reassigned, the shorter base stays for the numbers
                    // that follow.
                    name = name.Substring(0, Math.Min(name.Length, MAX_NODE_NAME_LENGTH - 3));
                    checkName2 = name + " " + newnum;
                }

                if (!nameList.Contains(checkName2))
                {
                    break;
                }
            }

            // This is the first free candidate, or the last one tried if none was free.
            return checkName2;
        }

        /// <summary>
        /// Inserts one meter of the given type into a meter group at the given index. The grouping
        /// rule and name come from the MeterType row, and dtr[0] throws if that type has no row.
        /// </summary>
        public Elsalix.common.messages.model.Meter CreateMeter(uint meterGroupID, uint meterTypeID, uint index)
        {
            string sqlSTmt = @"
                SELECT GroupingRuleID, Name
                FROM MeterType
                WHERE MeterTypeID = " + meterTypeID + ";";
            DataRowCollection dtr = this.readData(sqlSTmt);
            DataRow dr = dtr[0];

            Meter meter = new Meter
            {
                meterId = getNextIndex("Meter"),
                meterIndex = index,
                meterTypeID = meterTypeID,
                groupingRuleID = Convert.ToUInt32(dr["GroupingRuleID"]),
                name = Convert.ToString(dr["Name"])
            };

            // The INSERT is appended to whatever meter.sql already holds, and the combined text is
            // executed.
            meter.sql += "INSERT INTO Meter(MeterID, MeterTypeID, MeterGroupID, MeterIndex) VALUES(" + meter.meterId + ", " + meter.meterTypeID + ", " + meterGroupID + ", " + meter.meterIndex + ");\n";

            this.ExecuteSQL(meter.sql);

            return meter;
        }

        /// <summary>
        /// Unlike the other builders, this does not map a null name to an empty string, so a null
        /// name throws before any SQL runs.
        /// </summary>
        public string UpdateBlockName(uint blockID, string name)
        {
            string sql = "UPDATE Block SET Name = '" + name.Replace("'","''") + "' WHERE BlockID = " + blockID + ";\n";
            this.ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Writes a block's position, name, width, height and RelativeID, and returns the SQL it
        /// ran.
        /// </summary>
        public string UpdateBlock(Elsalix.common.messages.model.Block blockMsg)
        {
            string height;

            // An unspecified height is stored as SQL NULL and not as 0.
            if (!blockMsg.heightSpecified)
            {
                height = "null";
            }
            else
            {
                height = Convert.ToString(blockMsg.height, CultureInfo.InvariantCulture);
            }

            // Numbers use invariant culture, so a width of 0.75 is written as 0.75. RelativeID and
            // BlockID are unsigned integers and are written as plain digits.
            string sql = "UPDATE Block SET X = " + Convert.ToString(blockMsg.X, CultureInfo.InvariantCulture) + ", Y = " + Convert.ToString(blockMsg.Y, CultureInfo.InvariantCulture) + ", Name = '" + (blockMsg.name ?? "").Replace("'", "''") + "', Width = " + Convert.ToString(blockMsg.width, CultureInfo.InvariantCulture) + ", Height = " + height + ", RelativeID = " + blockMsg.relativeID + " WHERE BlockID = " + blockMsg.blockId+";\n";
            this.ExecuteSQL(sql);

            return sql;
        }

        public string UpdateNode(Elsalix.common.messages.model.Node nodeMsg)
        {
            // Updates the name, position and sequence, but not the node type or group.
            string sql = "UPDATE Node SET Name = '" + (nodeMsg.Name ?? "").Replace("'", "''") + "', X = " + nodeMsg.X.ToString(CultureInfo.InvariantCulture) + ", Y = " + nodeMsg.Y.ToString(CultureInfo.InvariantCulture) + " , Sequence = " + nodeMsg.sequence + " WHERE NodeID = " + nodeMsg.nodeId+";\n";
            this.ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Stores a node's DSP node ID through a parameterized command. The command is built the
        /// first time it is needed and kept in fields for later calls. The mutex covers both
        /// building and using it, because the command and its parameter objects are shared.
        /// </summary>
        public void UpdateNodeDspNodeID(Elsalix.common.messages.model.Node nodeMsg)
        {
            // The mutex is held for the whole call and released in finally, even if the command or
            // commit throws.
            _exeMutex.WaitOne();
            try
            {
            if (upNodeDspNodeIDCmd == null)
            {
                upNodeDspNodeIDCmd = _connection.CreateCommand();
                upNodeDspNodeIDCmd.CommandText = "UPDATE Node SET DSPNodeID = @dspID WHERE NodeID = @ID;";

                // The parameters are bound by name, so the order in which they are added does not
                // matter.
                upNodeIDParm = new SQLiteParameter("@ID", DbType.UInt32);
                upNodeDspNodeIDParm = new SQLiteParameter("@dspID", DbType.UInt32);

                upNodeDspNodeIDCmd.Parameters.Add(upNodeIDParm);
                upNodeDspNodeIDCmd.Parameters.Add(upNodeDspNodeIDParm);
            }

            // New values are placed into the same cached parameter objects on every call, which is
            // why they must not be shared without the mutex.
            upNodeDspNodeIDParm.Value = nodeMsg.dspNodeID;
            upNodeIDParm.Value = nodeMsg.nodeId;

            // The update runs and commits inside its own transaction. Disposing the transaction
            // without a commit, for example after an exception, rolls it back.
            using (SQLiteTransaction t = _connection.BeginTransaction())
            {
                int rowsAffected = upNodeDspNodeIDCmd.ExecuteNonQuery();
                t.Commit();
            }
            }
            finally
            {
                _exeMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Builds either an ECMIndex-only update, or an update of the working value, bounds and
        /// OffAtMin. With execute false the statement is only returned, so the caller can add it to
        /// a larger batch.
        /// </summary>
        public string UpdateParameter(Elsalix.common.messages.model.Parameter parameter, bool updateECMIndex, bool execute)
        {
            string sql = "";
            if (updateECMIndex)
            {
                sql = "UPDATE Parameter SET ECMIndex = " + parameter.ecmIndex + " WHERE ParameterID = " + parameter.parameterId.ToString() + ";\n";

            }
            else
            {
                sql = "UPDATE Parameter SET WorkingValue = '" + (parameter.value ?? "").Replace("'", "''") + "', Min = '" + (parameter.min ?? "").Replace("'", "''") + "', Max = '" + (parameter.max ?? "").Replace("'", "''") + "', OffAtMin = '" + (parameter.offAtMin ?? "").Replace("'", "''") + "' WHERE ParameterID = " + parameter.parameterId.ToString() + ";\n";
            }

            if (execute)
            {
                this.ExecuteSQL(sql);
            }
            return sql;
        }

        /// <summary>
        /// Only the meter's index changes. Its type and group stay as they are.
        /// </summary>
        public string UpdateMeter(Elsalix.common.messages.model.Meter meterMsg)
        {
            string sql = "UPDATE Meter SET MeterIndex = " + meterMsg.meterIndex + " WHERE MeterID = " + meterMsg.meterId + ";\n";
            this.ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Looks up the block type's base name and UniquenessID, then finds a free name for it.
        /// dtr2[0] throws if the block type has no row.
        /// </summary>
        public string GetUniqueBlockName(uint blockTypeID, bool autoAppendSuffix)
        {
            string sqlSTmt2 = @"SELECT Name, UniquenessID 
                                FROM BlockType 
                                WHERE BlockTypeID = " + blockTypeID + ";";
            DataRowCollection dtr2 = this.readData(sqlSTmt2);

            string name = Convert.ToString(dtr2[0]["Name"]);
            uint uniquenessID = Convert.ToUInt32(dtr2[0]["UniquenessID"]);

            return UniquifyBlockName(name, autoAppendSuffix, uniquenessID);
        }

        /// <summary>
        /// Returns a block name unused among blocks whose types share the given UniquenessID, so
        /// types with the same ID compete for the same names.
        /// </summary>
        public string UniquifyBlockName(string name, bool autoAppendSuffix, uint uniquenessID)
        {
            // LIKE '%name%' only narrows the list to names that contain the base. The exact
            // comparison is done by Contains below.
            string sqlSTmt = @"
                SELECT Name
                FROM Block
                WHERE Name LIKE '%" + (name ?? "").Replace("'", "''") + @"%'
                AND BlockTypeID IN (
                SELECT BlockTypeID FROM BlockType WHERE UniquenessID = " + uniquenessID + ");";

            DataRowCollection dtr = this.readData(sqlSTmt);

            ArrayList nameList = new ArrayList();
            foreach (DataRow dr in dtr)
            {
                nameList.Add(Convert.ToString(dr[0]));
            }

            String checkName = name;
            if (autoAppendSuffix)
                checkName = name + " (1)";
            // A base name found nowhere is returned at once.
            if (nameList.Count == 0 || !nameList.Contains(checkName)) return checkName;
            // The candidates "name (1)" through "name (Count+1)" are all different, while at most
            // Count names are taken, so one of them must be free. For example, with "Mixer" and
            // "Mixer (1)" taken, the result is "Mixer (2)".
            for (Int32 newnum = 1; newnum <= nameList.Count + 1; newnum++)
            {
                checkName = name + " (" + newnum + ")";
                if (!nameList.Contains(checkName)) break;
            }
            return checkName;
        }

        /// <summary>
        /// Loads every block without a parent, fills in its node, parameter and meter groups, child
        /// blocks and paging data, and hands each finished block to ReadBlockEvent.
        /// </summary>
        public void ReadBlocks()
        {
            string sqlSTmt = @"
                SELECT b.BlockID, b.BlockTypeID, bt.BlockFamilyID, bt.BType, bt.UniquenessID, b.RelativeID, b.Name, b.X, b.Y, b.Width, b.ParentBlockID
                FROM Block b, BlockType bt
                WHERE b.ParentBlockID IS NULL
                AND bt.BlockTypeID = b.BlockTypeID;";
            // Because the query keeps only rows with a NULL ParentBlockID, parentBlockID is always
            // mapped to 0 here. Height is not selected, so it is not set.
            DataRowCollection dtr = this.readData(sqlSTmt);

            foreach (DataRow dr in dtr)
            {
                Elsalix.common.messages.model.Block block = new Elsalix.common.messages.model.Block
                {
                    action = Elsalix.common.messages.model.Block.BlockAction.ADD,
                    blockFamilyId = Convert.ToUInt32(dr["BlockFamilyID"]),
                    blockId = Convert.ToUInt32(dr["BlockID"]),
                    blockTypeId = Convert.ToUInt32(dr["BlockTypeID"]),
                    BType = Convert.ToUInt32(dr["BType"]),
                    uniquenessID = Convert.ToUInt32(dr["UniquenessID"]),
                    name = Convert.ToString(dr["Name"]),
                    X = Convert.ToDouble(dr["X"]),
                    Y = Convert.ToDouble(dr["Y"]),
                    width = Convert.ToDouble(dr["Width"]),
                    relativeID = (uint)(dr["RelativeID"] != DBNull.Value ? Convert.ToUInt32(dr["RelativeID"]) : 0),
                    workspace = true,
                    parentBlockID = (uint)(dr["ParentBlockID"] != DBNull.Value ? Convert.ToUInt32(dr["ParentBlockID"]) : 0)
                };

                // Each helper receives the block by ref and fills in its part before the event
                // fires, so handlers get the fully populated block.
                this.ReadNodeGroups(ref block);
                this.ReadParameterGroups(ref block);
                this.ReadMeterGroups(ref block);
                this.ReadChildBlocks(ref block);
                this.ReadPagingZone(ref block);
                this.ReadPagingSource(ref block);

                // If nothing is subscribed to ReadBlockEvent, the block is built and then dropped.
                if (ReadBlockEvent != null)
                {
                    ReadBlockEvent(block);
                }
            }
        }
    }
}
