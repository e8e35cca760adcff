/*
 * Generates and runs SQLite statements that copy, rebuild, read and delete the database rows
 * behind blocks, their meter, node and parameter groups, room combinations, room processors and
 * wires, as part of the partial DBManager class. The Copy methods and the block ReCreate methods
 * only append INSERT text to a Block's sql string, so a caller must execute that text afterwards.
 * The public Create, Update and Delete methods, and ReCreateWire, call ExecuteSQL themselves, and
 * most return the text they ran. Copying a block relies on order: CopyParameter for type 633
 * stores the new room combinations in block.roomComboParam, and CopyRoomProcessor later searches
 * them by sequence. Read methods rebuild message objects from readData rows, and ReadWires hands
 * each wire to ReadWireEvent rather than returning them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using Elsalix.common.messages.model;


namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {

        /// <summary>
        /// Builds a copy of originalParameter under the new ParameterID and appends its INSERT to
        /// block.sql without running it. Most fields are copied as they are, and a few
        /// parameterTypeID values then change the value: 650 takes it from the block name, six
        /// listed types reset it to "0", and 633 also copies the room combinations.
        /// ParameterGroupID is written only into the SQL, not onto the returned object.
        /// </summary>
        public Parameter CopyParameter(Block block, Parameter originalParameter, uint ParameterGroupID, uint ParameterID)
        {
            Parameter newParameter = new Parameter();
            newParameter.action = originalParameter.action;
            newParameter.controlTypeId = originalParameter.controlTypeId;
            newParameter.dataTypeID = originalParameter.dataTypeID;
            newParameter.groupingRuleID = originalParameter.groupingRuleID;
            newParameter.grouping = originalParameter.grouping;
            newParameter.linkable = originalParameter.linkable;
            newParameter.max = originalParameter.max;
            newParameter.min = originalParameter.min;
            newParameter.name = originalParameter.name;
            newParameter.parameterIndex = originalParameter.parameterIndex;
            newParameter.parameterIndexTypeID = originalParameter.parameterIndexTypeID;
            newParameter.parameterTypeID = originalParameter.parameterTypeID;
            newParameter.value = originalParameter.value;

            int top, offset;

            // Type 650 takes the text between the first '(' and the first ')' of the block name.
            // For "Mixer (3)", top is 7 and offset is 8 - 7 = 1, giving "3". If ')' is missing or
            // comes before '(', offset is negative and Substring throws
            // ArgumentOutOfRangeException. If only '(' is missing, top is 0 and the value is all
            // the text before ')'.
            if (newParameter.parameterTypeID == 650)
            {
                top = block.name.IndexOf('(') + 1;
                offset = block.name.IndexOf(')') - top;
                newParameter.value = block.name.Substring(top, offset);
            }

            // These six parameter types never carry the original's value into the copy; they
            // always start at "0".
            if (newParameter.parameterTypeID == 513 ||
                newParameter.parameterTypeID == 514 ||
                newParameter.parameterTypeID == 591 ||
                newParameter.parameterTypeID == 599 ||
                newParameter.parameterTypeID == 561 ||
                newParameter.parameterTypeID == 562)
            {
                newParameter.value = "0";
            }

            // For type 633 the room combinations are copied with fresh IDs, and their INSERTs are
            // appended to block.sql ahead of this parameter's own INSERT. Storing the copy in
            // block.roomComboParam is what lets CopyRoomProcessor later map copied room processors
            // onto these new combination IDs by sequence.
            if (newParameter.parameterTypeID == 633)
            {
                block.sql += CopyRoomCombinations(ref newParameter, block.blockId, originalParameter);
                block.roomComboParam = newParameter;
            }

            // The new ID is assigned after the type-specific steps, and activeLinkId is reset to 0
            // rather than copied. readOnly, absoluteMin, absoluteMax, taper and resolution are set
            // only on the returned object; the INSERT below does not store them.
            newParameter.parameterId = ParameterID;
            newParameter.readOnly = originalParameter.readOnly;
            newParameter.activeLinkId = 0;
            newParameter.absoluteMin = originalParameter.absoluteMin;
            newParameter.absoluteMax = originalParameter.absoluteMax;
            newParameter.offAtMin = originalParameter.offAtMin;
            newParameter.ecmIndex = originalParameter.ecmIndex;
            newParameter.taper = originalParameter.taper;
            newParameter.resolution = originalParameter.resolution;

            // The INSERT lists no columns, so its values must follow the Parameter table's column
            // order, the same order ReCreateParameter names explicitly. Min, max, offAtMin and the
            // ECM index are quoted as text, and only the value goes through EscapeSqlText. The
            // trailing newline keeps successive statements in block.sql apart.
            block.sql += "INSERT INTO Parameter VALUES(" +
                                                        newParameter.parameterId.ToString() + ", " +
                                                        newParameter.parameterTypeID.ToString() + ", " +
                                                        ParameterGroupID + ", '" +
                                                        EscapeSqlText(newParameter.value.ToString()) + "', '" +
                                                        newParameter.min.ToString() + "', '" +
                                                        newParameter.max.ToString() + "', '" +
                                                        newParameter.offAtMin.ToString() + "', '" +
                                                        newParameter.ecmIndex.ToString() + "', " +
                                                        newParameter.activeLinkId.ToString() +
                                                        ");\n";

            return newParameter;
        }

        /// <summary>
        /// Copies a meter group under MeterGroupID and gives its meters consecutive IDs starting at
        /// MeterID, so three meters with MeterID 10 become 10, 11 and 12. MeterID is a value
        /// parameter, so the caller's counter does not advance. The caller must add the meter count
        /// itself before reusing it.
        /// </summary>
        public MeterGroup CopyMeterGroup(MeterGroup originalMeterGroup, Block block, uint MeterGroupID, uint MeterID)
        {
            MeterGroup newMeterGroup = new MeterGroup();
            newMeterGroup.action = originalMeterGroup.action;
            newMeterGroup.meterGroupId = MeterGroupID;
            newMeterGroup.sequence = originalMeterGroup.sequence;

            // Each CopyMeter call appends its Meter INSERT to block.sql inside this loop, so the
            // meter rows come before this group's MeterGroup row in the generated text.
            foreach (Meter originalMeter in originalMeterGroup.meters)
            {
                newMeterGroup.meters.Add(CopyMeter(block, originalMeter, newMeterGroup.meterGroupId, MeterID));
                MeterID = MeterID + 1;
            }           

            // Positional INSERT: the values are the group ID, the owning block ID and the
            // sequence, in that column order.
            block.sql += "INSERT INTO MeterGroup VALUES(" +
                                                        newMeterGroup.meterGroupId.ToString() + ", " +
                                                        block.blockId.ToString() + ", " +
                                                        newMeterGroup.sequence.ToString() +  ");\n";

            return newMeterGroup;
        }
        /// <summary>
        /// Copies a meter's fields under the new MeterID and appends a positional Meter INSERT to
        /// block.sql. The group ID is written only into the SQL, and meterIndex is stored as quoted
        /// text.
        /// </summary>
        public Meter CopyMeter(Block block, Meter originalMeter, uint MeterGroupID, uint MeterID)
        {
            Meter newMeter = new Meter();
            newMeter.action = originalMeter.action;
            newMeter.grouping = originalMeter.grouping;
            newMeter.groupingRuleID = originalMeter.groupingRuleID;
            newMeter.meterId = MeterID;
            newMeter.meterIndex = originalMeter.meterIndex;
            newMeter.meterTypeID = originalMeter.meterTypeID;
            newMeter.name = originalMeter.name;

            block.sql += "INSERT INTO Meter VALUES(" +
                                                        newMeter.meterId.ToString() + ", " +
                                                        MeterGroupID.ToString() + ", " +
                                                        newMeter.meterTypeID.ToString() + ", '" +
                                                        newMeter.meterIndex.ToString() +
                                                        "');\n";

            return newMeter;
        }

        /// <summary>
        /// Regenerates the INSERT text for a block the message already describes, reusing all of
        /// its existing IDs rather than allocating new ones. Assigning with = discards any earlier
        /// text in BlockMsg.sql, so this must run before anything else appends to it. Nothing is
        /// executed here.
        /// </summary>
        public void ReCreateBlock(Block BlockMsg)
        {
            BlockMsg.sql = "INSERT INTO Block(BlockID, BlockTypeID, Name, X, Y) VALUES(" +
                                                        BlockMsg.blockId.ToString() + ", " +
                                                        BlockMsg.blockTypeId.ToString() + ", '" +
                                                        EscapeSqlText(BlockMsg.name) + "', " +
                                                        BlockMsg.X.ToString() + ", " +
                                                        BlockMsg.Y.ToString() + ");\n"; 

             // Group rows are appended in a fixed order: meter groups with their meters, then node
             // groups with their nodes, then parameter groups with their parameters.
             foreach (MeterGroup meterGroup in BlockMsg.meterGroups)
             {
                 ReCreateMeterGroup(BlockMsg, meterGroup);
             }

             foreach (NodeGroup nodeGroup in BlockMsg.nodegroups)
             {
                 ReCreateNodeGroup(BlockMsg, nodeGroup);
             }

             foreach (ParameterGroup parameterGroup in BlockMsg.parameterGroups)
             {
                 ReCreateParameterGroup(BlockMsg, parameterGroup);
             }

             // Each child is rebuilt recursively into its own sql field. The parent's text
             // therefore holds none of the children's statements, and a caller must collect them
             // from every level of the tree.
             foreach (Block block in BlockMsg.children)
             {
                 ReCreateBlock(block);
             }
        }

        /// <summary>
        /// Appends the MeterGroup row, then one Meter row per meter, each tagged with this group's
        /// ID.
        /// </summary>
        public void ReCreateMeterGroup(Block BlockMsg, MeterGroup meterGroup)
        {

            BlockMsg.sql += "INSERT INTO MeterGroup(MeterGroupID, BlockID, Sequence) VALUES(" +
                                                        meterGroup.meterGroupId.ToString() + ", " +
                                                        BlockMsg.blockId.ToString() + ", " +
                                                        meterGroup.sequence.ToString() + ");\n";

            foreach (Meter meter in meterGroup.meters)
            {
                ReCreateMeter(BlockMsg, meter, meterGroup.meterGroupId);
            }
        }

        /// <summary>
        /// Uses an explicit column list, so the value order follows the names given here rather
        /// than the table layout. meterIndex is stored as quoted text.
        /// </summary>
        public void ReCreateMeter(Block BlockMsg, Meter meter, uint meterGroupID)
        {
            BlockMsg.sql += "INSERT INTO Meter(MeterID, MeterTypeID, MeterGroupID, MeterIndex) VALUES(" +
                                                        meter.meterId.ToString() + ", " +
                                                        meter.meterTypeID.ToString() + ", " +
                                                        meterGroupID.ToString() + ", '" +
                                                        meter.meterIndex.ToString() +
                                                        "');\n";
        }

        /// <summary>
        /// Appends the NodeGroup row, then a Node row for each node carrying the group's ID.
        /// </summary>
        public void ReCreateNodeGroup(Block BlockMsg, NodeGroup nodeGroup)
        {

            BlockMsg.sql += "INSERT INTO NodeGroup(NodeGroupID, BlockID, NodeTypeID, Sequence) VALUES(" +
                                                        nodeGroup.nodeGroupId.ToString() + ", " +
                                                        BlockMsg.blockId.ToString() + ", " +
                                                        nodeGroup.nodeTypeID.ToString() + ", " +
                                                        nodeGroup.sequence.ToString() + ");\n";

            foreach (Node node in nodeGroup.nodes)
            {
                ReCreateNode(BlockMsg, node, nodeGroup.nodeGroupId);
            }
        }

        /// <summary>
        /// Only the node name is escaped and quoted as text; IDs, sequence and coordinates are
        /// written unquoted.
        /// </summary>
        public void ReCreateNode(Block BlockMsg, Node node, uint nodeGroupID)
        {
            BlockMsg.sql += "INSERT INTO Node(NodeID, NodeTypeID, NodeGroupID, Sequence, Name, X, Y) VALUES(" +
                                                        node.nodeId.ToString() + ", " +
                                                        node.nodeTypeID.ToString() + ", " +
                                                        nodeGroupID.ToString() + ", " +
                                                        node.sequence.ToString() + ", '" +
                                                        EscapeSqlText(node.Name) + "', " +
                                                        node.X.ToString() + ", " +
                                                        node.Y.ToString() + ");\n";
        }

        /// <summary>
        /// Appends the ParameterGroup row before its parameters, in the same pattern as the meter
        /// and node group methods.
        /// </summary>
        public void ReCreateParameterGroup(Block BlockMsg, ParameterGroup parameterGroup)
        {
            BlockMsg.sql += "INSERT INTO ParameterGroup(ParameterGroupID, BlockID, Sequence) VALUES(" +
                                                        parameterGroup.parameterGroupId.ToString() + ", " +
                                                        BlockMsg.blockId.ToString() + ", " +
                                                        parameterGroup.sequence.ToString() + ");\n";

            foreach (Parameter parameter in parameterGroup.parameters)
            {
                ReCreateParameter(BlockMsg, parameter, parameterGroup.parameterGroupId);
            }
        }

        /// <summary>
        /// Writes the parameter's stored value, limits and active link ID as they are, unlike
        /// CopyParameter, which rewrites some values and resets the link. Min, max and offAtMin
        /// become quoted text through string concatenation.
        /// </summary>
        public void ReCreateParameter(Block BlockMsg, Parameter parameter, uint parameterGroupID)
        {
            BlockMsg.sql += "INSERT INTO Parameter(ParameterID, ParameterTypeID, ParameterGroupID, WorkingValue, Min, Max, OffAtMin, ECMIndex, ActiveLinkID) VALUES(" +
                                                        parameter.parameterId.ToString() + ", " +
                                                        parameter.parameterTypeID.ToString() + ", " +
                                                        parameterGroupID.ToString() + ", '" +
                                                        EscapeSqlText(parameter.value.ToString()) + "', '" +
                                                        parameter.min + "', '" +
                                                        parameter.max + "', '" +
                                                        parameter.offAtMin + "', '" +
                                                        parameter.ecmIndex.ToString() + "', " +
                                                        parameter.activeLinkId.ToString() +
                                                        ");\n"; 

        }

        #region RoomCombination and RoomProcessor methods

        /// <summary>
        /// Inserts a room combination for blockID and one RoomCombProcMap row per processor ID. The
        /// batch runs at once through ExecuteSQL, and the returned message holds the executed text
        /// in sql. Apart from sql, only the combination ID is set on the returned message.
        /// </summary>
        public RoomCombination CreateRoomCombination(
                                                     uint roomCombinationID,
                                                     uint blockID,
                                                     uint sequence,
                                                     ArrayList roomProcessorIDs
                                                     )
        {
            StringBuilder sql = new StringBuilder();
            RoomCombination rcMessage = new RoomCombination();
            rcMessage.roomCombinationId = roomCombinationID;

            sql.Append("INSERT INTO RoomCombination(RoomCombinationID, BlockID, Sequence) VALUES(");
            sql.Append(roomCombinationID.ToString());
            sql.Append(", ");
            sql.Append(blockID.ToString());
            sql.Append(", ");
            sql.Append(sequence.ToString());
            sql.Append(");");

            // Each ArrayList element is unboxed to uint, so every entry must be a boxed uint; a
            // boxed int or any other type throws InvalidCastException. An empty list yields only
            // the RoomCombination row.
            foreach (uint roomProcessorID in roomProcessorIDs)
            {
                sql.Append("INSERT INTO RoomCombProcMap(RoomCombinationID, RoomProcessorID) VALUES(");
                sql.Append(roomCombinationID.ToString());
                sql.Append(", ");
                sql.Append(roomProcessorID.ToString());
                sql.Append(");");
            }

            ExecuteSQL(sql.ToString());

            rcMessage.sql = sql.ToString();
            return rcMessage;
        }
        /// <summary>
        /// Allocates the next RoomCombination ID and adds a combination with that ID to the
        /// parameter's list. Its INSERT, with sequence 0, is appended to block.sql for the caller
        /// to execute later, and no processor mappings are written.
        /// </summary>
        private void CreateRoomCombination(ref Block block, ref Parameter parameter)
        {
            uint nextRoomComboID = getNextIndex("RoomCombination");

            RoomCombination roomCombo = new RoomCombination();
            roomCombo.roomCombinationId = nextRoomComboID;
            parameter.roomCombos.Add(roomCombo);

            string addRoomCombinationSQL = "INSERT INTO RoomCombination(RoomCombinationID, BlockID, Sequence) VALUES(" +
                                           roomCombo.roomCombinationId.ToString() + ", " +
                                           block.blockId.ToString() + ", 0);";

            block.sql += addRoomCombinationSQL;
        }

        /// <summary>
        /// Returns the INSERT for a RoomProcessor row whose ID is the block's own blockId, and
        /// records the same processor and room ID on the block. The caller must execute the
        /// returned text.
        /// </summary>
        private string CreateRoomProcessor(ref Block roomProcessorMessage, uint rcBlockID, uint roomID)
        {
            string sql = "INSERT INTO RoomProcessor(RoomProcessorID, RoomID) VALUES(" + roomProcessorMessage.blockId.ToString() + ", " + roomID.ToString() + ");";

            RoomProcessor roomProcessor = new RoomProcessor();
            roomProcessor.roomId = roomID;
            roomProcessor.roomProcessorId = roomProcessorMessage.blockId;
            roomProcessorMessage.roomProcessors.Add(roomProcessor);
            return sql;
        }

        /// <summary>
        /// Maps each wall parameter value (the key) to a room combination ID (the value), one
        /// WallRoomCombMap row per entry, then executes the whole batch and returns it. A
        /// dictionary holding 2→5 and 3→6 gives two INSERTs, (2, 5) and (3, 6).
        /// </summary>
        public string CreateWallRoomCombinations(Dictionary<int, int> wallRoomCombMap)
        {
            StringBuilder sql = new StringBuilder();

            foreach (KeyValuePair<int, int> kvp in wallRoomCombMap)
            {
                sql.Append("INSERT INTO WallRoomCombMap(WallParameterValue, RoomCombinationID) VALUES(");
                sql.Append(kvp.Key.ToString());
                sql.Append(", ");
                sql.Append(kvp.Value.ToString());
                sql.Append(");");
            }

            ExecuteSQL(sql.ToString());

            return sql.ToString();
        }

        /// <summary>
        /// Loads every room combination of the block into parameter.roomCombos, each filled with
        /// its processor IDs through the RoomCombination overload of ReadRoomProcessors. The query
        /// has no ORDER BY, so the list order is whatever the database returns. Sequence is kept on
        /// each combination so that copies can be matched by it.
        /// </summary>
        private void ReadRoomCombinations(uint blockId, ref Parameter parameter)
        {
            string read = "SELECT RoomCombinationID, Sequence FROM RoomCombination WHERE BlockID = " + blockId.ToString() + ";";           

            DataRowCollection drc = readData(read);
            RoomCombination roomCombo;

            foreach (DataRow dr in drc)
            {
                roomCombo = new RoomCombination();
                roomCombo.roomCombinationId = Convert.ToUInt32(dr["RoomCombinationID"]);
                roomCombo.sequence = Convert.ToUInt32(dr["Sequence"]);

                // One extra query runs for each combination row to fetch its processor IDs.
                ReadRoomProcessors(ref roomCombo);

                parameter.roomCombos.Add(roomCombo);
            }
        }

        /// <summary>
        /// Only blocks of type 85 are read as room processors; other blocks are left unchanged. The
        /// join returns one row for each combination this processor belongs to.
        /// </summary>
        private void ReadRoomProcessors(ref Block block)
        {
            if (block.blockTypeId == 85)
            {
                string read = @"SELECT rp.RoomID, rcpm.RoomCombinationID
                             FROM RoomProcessor rp, RoomCombProcMap rcpm
                             WHERE rp.RoomProcessorID = " + block.blockId.ToString() + @"
                             AND rcpm.RoomProcessorID = rp.RoomProcessorID;";
                DataRowCollection drc = readData(read);
                // A single RoomProcessor collects all the rows. roomId is overwritten on each row
                // with the same processor's room, and each row adds a combination holding only its
                // ID. The processor is added to the block even when no rows come back, leaving
                // roomId unassigned.
                RoomProcessor roomProcessor = new RoomProcessor();
                roomProcessor.roomProcessorId = block.blockId;
                foreach (DataRow dr in drc)
                {
                    roomProcessor.roomId = Convert.ToUInt32(dr["RoomID"]);
                    RoomCombination roomCombo = new RoomCombination();
                    roomCombo.roomCombinationId = Convert.ToUInt32(dr["RoomCombinationID"]);
                    roomProcessor.roomCombinations.Add(roomCombo);
                }
                block.roomProcessors.Add(roomProcessor);
            }
        }

        /// <summary>
        /// Adds one RoomProcessor per mapping row to the combination, each holding only its
        /// processor ID.
        /// </summary>
        private void ReadRoomProcessors(ref RoomCombination rc)
        {
            string read = @"SELECT RoomProcessorID
                             FROM RoomCombProcMap
                             WHERE RoomCombinationID = " + rc.roomCombinationId.ToString() + ";";
            DataRowCollection dcr = readData(read);
            foreach (DataRow dr in dcr)
            {
                RoomProcessor rp = new RoomProcessor();
                rp.roomProcessorId = Convert.ToUInt32(dr["RoomProcessorID"]);
                rc.roomProcessors.Add(rp);
            }
        }

        /// <summary>
        /// Gives each of the original parameter's room combinations a new consecutive ID, starting
        /// from a single getNextIndex call, and keeps its sequence. With a next ID of 20 and
        /// originals of sequence 0 and 1, the copies are 20 (0) and 21 (1). The INSERT text is
        /// returned without running it. Processor mappings are not copied here; CopyRoomProcessor
        /// rebuilds them.
        /// </summary>
        private string CopyRoomCombinations(ref Parameter p, uint blockId, Parameter originalParameter)
        {
            StringBuilder sb = new StringBuilder();

            uint nextRoomComboID = getNextIndex("RoomCombination");
            RoomCombination roomCombo;

            foreach (RoomCombination rc in originalParameter.roomCombos)
            {
                roomCombo = new RoomCombination();
                roomCombo.roomCombinationId = nextRoomComboID;
                nextRoomComboID = nextRoomComboID + 1;
                roomCombo.sequence = rc.sequence;

                sb.Append("INSERT INTO RoomCombination(RoomCombinationID, BlockID, Sequence) Values (" +
                          roomCombo.roomCombinationId.ToString() + ", " + blockId.ToString() + ", " + roomCombo.sequence.ToString() + ");");
                p.roomCombos.Add(roomCombo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies a room processor onto block b, whose blockId becomes the processor ID. Each
        /// original combination is mapped to the copied combination in parentBlock.roomComboParam
        /// that has the same sequence. parentBlock.roomComboParam must already be set, which
        /// CopyParameter does when it copies a type 633 parameter of the parent.
        /// </summary>
        private RoomProcessor CopyRoomProcessor(RoomProcessor rp, Block b, Block parentBlock)
        {
            string sql = "";
            string mapSql = "";
            RoomProcessor newRoomProcessor = new RoomProcessor();
            newRoomProcessor.roomId = rp.roomId;
            newRoomProcessor.roomProcessorId = b.blockId;
            foreach (RoomCombination roomCombo in rp.roomCombinations)
            {
                //get new room combo id
                RoomCombination newRC = new RoomCombination();
                // Matching is by sequence. If the original has combinations of sequence 0 and 2
                // and the parent's copies are 20 (0), 21 (1) and 22 (2), the new processor is
                // mapped to 20 and 22. An original with no match is still added, as a
                // RoomCombination with no ID or sequence assigned, and it produces no SQL.
                foreach (RoomCombination aRoomCombo in parentBlock.roomComboParam.roomCombos)
                {
                    if (aRoomCombo.sequence == roomCombo.sequence)
                    {
                        newRC.roomCombinationId = aRoomCombo.roomCombinationId;
                        newRC.sequence = aRoomCombo.sequence;
                        mapSql += "INSERT INTO RoomCombProcMap(RoomCombinationID, RoomProcessorID) VALUES(" +
                                  newRC.roomCombinationId.ToString() + ", " + b.blockId.ToString() + ");";
                        // The RoomProcessor INSERT is rebuilt on every match with identical text,
                        // so it appears only once. If nothing matches, sql stays empty and no
                        // processor row is written.
                        sql = "INSERT INTO RoomProcessor (RoomProcessorID, RoomID) Values(" +
                              b.blockId.ToString() + ", " + newRoomProcessor.roomId.ToString() + ");";
                        break;
                    }
                }
                newRoomProcessor.roomCombinations.Add(newRC);
            }

            b.roomProcessors.Add(newRoomProcessor);
            // The processor row is appended before its mappings, and nothing is executed here.
            b.sql += sql + mapSql;

            return newRoomProcessor;
        }

        /// <summary>
        /// Moves a room processor to another room, executes the UPDATE at once and returns the text
        /// it ran.
        /// </summary>
        public string UpdateRoomProcessor(uint roomProcessorID, uint roomID)
        {
            string sql = "UPDATE RoomProcessor SET RoomID = " + roomID.ToString() + " WHERE RoomProcessorID = " + roomProcessorID.ToString() + ";";            
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Removes a block's room combinations together with every row that refers to them. The
        /// mapping and wall-map rows are deleted first because their subqueries look up combination
        /// IDs in RoomCombination. Deleting RoomCombination first would leave those subqueries
        /// empty and the referring rows in place.
        /// </summary>
        public string DeleteRoomCombinations(uint blockID)
        {
            string sql = @"DELETE FROM RoomCombProcMap WHERE RoomCombinationID IN (SELECT RoomCombinationID FROM RoomCombination WHERE BlockID = " + blockID.ToString() + @");
                          DELETE FROM WallRoomCombMap WHERE RoomCombinationID IN (SELECT RoomCombinationID FROM RoomCombination WHERE BlockID = " + blockID.ToString() + @");
                          DELETE FROM RoomCombination WHERE BlockID = " + blockID.ToString() + ";";
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Removes a room processor's row, its combination mappings, its parameters, its parameter
        /// groups and its Block row, since the processor ID equals the block ID. Parameter rows go
        /// before ParameterGroup rows because their subquery finds the group IDs in ParameterGroup.
        /// </summary>
        public string DeleteRoomProcessor(uint roomProcessorID)
        {
            string sql = @"DELETE FROM RoomProcessor WHERE RoomProcessorID = " + roomProcessorID.ToString() + @";
                          DELETE FROM RoomCombProcMap WHERE RoomProcessorID = " + roomProcessorID.ToString() + @";
                          DELETE FROM Parameter WHERE ParameterGroupID in (SELECT ParameterGroupID FROM ParameterGroup WHERE BlockID = " + roomProcessorID.ToString() + @");
                          DELETE FROM ParameterGroup WHERE BlockID = " + roomProcessorID.ToString() + @";
                          DELETE FROM Block WHERE BlockID = " + roomProcessorID.ToString() + ";";

            ExecuteSQL(sql);
            return sql;
        }
        #endregion

        #region Wire specific methods

        /// <summary>
        /// Creates a visible wire from OutputNodeID to InputNodeID. It writes a new WiringHarness,
        /// one HarnessToInputNodes link and one WireSegment holding the drawn line, with harness
        /// and segment IDs taken from getNextIndex. The batch runs immediately, and the returned
        /// Wire carries the text in sql.
        /// </summary>
        public Wire CreateWire(uint InputNodeID, uint OutputNodeID, double X1, double Y1, double X2, double Y2)
        {
            Wire wire = new Wire();
            wire.inputNodeID = InputNodeID;
            wire.outputNodeID = OutputNodeID;
            wire.X1 = X1;
            wire.X2 = X2;
            wire.Y1 = Y1;
            wire.Y2 = Y2;
            wire.visible = true;
            wire.wireSegmentID = getNextIndex("WireSegment");
            wire.wiringHarnessID = getNextIndex("WiringHarness");

            string sql = "INSERT INTO WiringHarness(WiringHarnessID, OutputNodeID, Visible) VALUES(" +
                                          wire.wiringHarnessID + ", " +
                                          OutputNodeID.ToString() + ", 1);";

            sql += "INSERT INTO HarnessToInputNodes(WiringHarnessID, InputNodeID) VALUES(" +
                                          wire.wiringHarnessID + ", " +
                                          InputNodeID.ToString() + ");";

            // Coordinates use InvariantCulture so the decimal separator is always a dot. Under a
            // culture such as German, 1.5 would print as "1,5", and the comma would split it into
            // two SQL values.
            sql += "INSERT INTO WireSegment(WireSegmentID, WiringHarnessID, X1, Y1, X2, Y2) VALUES(" +
                                          wire.wireSegmentID.ToString() + ", " +
                                          wire.wiringHarnessID.ToString() + ", " +
                                          X1.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                                          Y1.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                                          X2.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                                          Y2.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");";

            ExecuteSQL(sql);

            wire.sql = sql;
            return wire;
        }

        /// <summary>
        /// Creates a hidden, valid wire with a harness and an input link but no WireSegment row.
        /// wireSegmentID and the coordinates are not assigned, and the statements run immediately.
        /// </summary>
        public Wire CreateWire(uint InputNodeID, uint OutputNodeID)
        {
            Wire wire = new Wire();
            wire.inputNodeID = InputNodeID;
            wire.outputNodeID = OutputNodeID;
            wire.visible = false;
            wire.valid = true;
            wire.wiringHarnessID = getNextIndex("WiringHarness");

            string sql = "INSERT INTO WiringHarness(WiringHarnessID, OutputNodeID, Visible, Valid) VALUES(" +
                                          wire.wiringHarnessID + ", " +
                                          OutputNodeID.ToString() + ", 0, 1);";

            sql += "INSERT INTO HarnessToInputNodes(WiringHarnessID, InputNodeID) VALUES(" +
                                          wire.wiringHarnessID + ", " +
                                          InputNodeID.ToString() + ");";

            ExecuteSQL(sql);

            wire.sql = sql;
            return wire;
        }

        /// <summary>
        /// Loads every wire and hands each one to ReadWireEvent; nothing is returned, so with no
        /// subscriber the rows are read and discarded. The query yields one row per harness and
        /// input node pair, so a harness linked to several input nodes produces several Wire
        /// objects sharing its ID. The LEFT JOIN keeps harnesses that have no segment, with null
        /// segment columns.
        /// </summary>
        public void ReadWires()
        {
            //can't get conversion of boolean valid and visible columns in SQLite
            string read = @"
                SELECT wh.WiringHarnessID, wh.OutputNodeID, wh.Valid, wh.Visible, htin.InputNodeID, ws.WireSegmentID, ws.X1,  ws.Y1,  ws.X2,  ws.Y2
                FROM WiringHarness wh, HarnessToInputNodes htin
                LEFT JOIN WireSegment ws ON ws.WiringHarnessID = wh.WiringHarnessID
                WHERE htin.WiringHarnessID = wh.WiringHarnessID;";

            DataRowCollection drc = readData(read);
            Wire wire;
            string valid, visible;

            foreach (DataRow dr in drc)
            {
                wire = new Wire();
                wire.inputNodeID = Convert.ToUInt32(dr["InputNodeID"]);
                wire.outputNodeID = Convert.ToUInt32(dr["OutputNodeID"]);

                // A harness without a segment leaves wireSegmentID unassigned, and the coordinate
                // checks below do the same for X1 to Y2.
                if (dr["WireSegmentID"] != System.DBNull.Value)
                {
                    wire.wireSegmentID = Convert.ToUInt32(dr["WireSegmentID"]);
                }

                wire.wiringHarnessID = Convert.ToUInt32(dr["WiringHarnessID"]);

                // Valid and Visible are read as strings and count as true only for "true" in any
                // letter case or for "1". Any other text becomes false, including the empty string
                // that Convert.ToString returns for DBNull.
                valid = Convert.ToString(dr["Valid"]);
                wire.valid = (valid.ToLower() == "true" || valid == "1") ? true : false;
                visible = Convert.ToString(dr["Visible"]);
                wire.visible = (visible.ToLower() == "true" || visible == "1") ? true : false;

                if (dr["X1"] != System.DBNull.Value)
                {
                    wire.X1 = Convert.ToDouble(dr["X1"]);
                }

                if (dr["Y1"] != System.DBNull.Value)
                {
                    wire.Y1 = Convert.ToDouble(dr["Y1"]);
                }

                if (dr["X2"] != System.DBNull.Value)
                {
                    wire.X2 = Convert.ToDouble(dr["X2"]);
                }

                if (dr["Y2"] != System.DBNull.Value)
                {
                    wire.Y2 = Convert.ToDouble(dr["Y2"]);
                }

                // Each wire is raised as soon as its row is parsed, so subscribers receive wires
                // in the query's row order.
                if (ReadWireEvent != null)
                {
                    ReadWireEvent(wire);
                }          
            }
        }

        /// <summary>
        /// Rewrites a wire's harness output node, its input node link and its segment coordinates,
        /// then executes the batch and returns it. The input node UPDATE matches on harness ID
        /// alone, so every input link of that harness gets the same input node.
        /// </summary>
        public string UpdateWire(Wire wire)
        {
            string sql = "UPDATE WiringHarness SET OutputNodeID = " + wire.outputNodeID +
                                            " WHERE WiringHarnessID = " + wire.wiringHarnessID + ";";

            sql += "UPDATE HarnessToInputNodes SET InputNodeID = " + wire.inputNodeID +
                           " WHERE WiringHarnessID = " + wire.wiringHarnessID + ";";

            sql += "UPDATE WireSegment SET X1 = " + wire.X1.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", Y1 = " + wire.Y1.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
                                        ", X2 = " + wire.X2.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", Y2 = " + wire.Y2.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                           "  WHERE WireSegmentID = " + wire.wireSegmentID + ";";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Deletes the harness, all of its input node links and the segment with the wire's segment
        /// ID, executes them at once and returns the text.
        /// </summary>
        public string DeleteWire(Wire wire)
        {
            string sql = "DELETE FROM WiringHarness WHERE WiringHarnessID = " + wire.wiringHarnessID + @";
                            DELETE FROM HarnessToInputNodes WHERE WiringHarnessID = " + wire.wiringHarnessID + @";
                            DELETE FROM WireSegment WHERE WireSegmentID = " + wire.wireSegmentID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Re-inserts a wire under the IDs it already carries instead of allocating new ones, and
        /// executes at once. Visible and Valid are written as 1 or 0.
        /// </summary>
        public void ReCreateWire(Wire wire)
        {
            string sql = "INSERT INTO WiringHarness(WiringHarnessID, OutputNodeID, Visible, Valid) VALUES(" +
                                               wire.wiringHarnessID + ", " + wire.outputNodeID + ", " +
                                               (wire.visible ? "1" : "0") + ", " + (wire.valid ? "1" : "0") + ");";

            sql += "INSERT INTO HarnessToInputNodes(WiringHarnessID, InputNodeID) VALUES(" +
                                          wire.wiringHarnessID + ", " + wire.inputNodeID + ");";

            // A wireSegmentID of 0 is taken to mean the wire has no segment, so only the harness
            // and input link are restored.
            if (wire.wireSegmentID != 0)
            {
                sql += "INSERT INTO WireSegment(WireSegmentID, WiringHarnessID, X1, Y1, X2, Y2) VALUES(" +
                                          wire.wireSegmentID.ToString() + ", " +
                                          wire.wiringHarnessID.ToString() + ", " +
                                          wire.X1.ToString() + ", " +
                                          wire.Y1.ToString() + ", " +
                                          wire.X2.ToString() + ", " +
                                          wire.Y2.ToString() + ");";
            }

            ExecuteSQL(sql);
        }

        #endregion

        /// <summary>
        /// Reads the DSP properties through the overload that takes a connection, passing this
        /// manager's _connection.
        /// </summary>
        public DSP ReadDSPProperties()
        {
                return ReadDSPProperties(_connection);
           
        }
    }
}
