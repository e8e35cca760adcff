/*
 * Creates new blocks and their parts for DBManager. Each public block creator reads the block's
 * BlockType row and fills a Block message with ids from getNextIndex. It then appends INSERT
 * statements for the block, its nodes, parameters and meters to the message's sql string, and
 * writes them all with one ExecuteSQL call. CreateNodes and CreateMeters only append SQL and
 * attach groups to the message, so they must run before that ExecuteSQL call. Except for walls,
 * CreateChildBlocks then walks the block type hierarchy, creating, writing and recursing into one
 * child block per child type. CreateCascadingAutomixerNodes and CreateRoomEnables each build and
 * write a single node group or parameter group for an existing block id.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Xml.Serialization;
using Elsalix.common.messages.model;

// If you are missing the reference assemblies or get 
//missing members errors try right clicking the Elsalix.common 
//in the reference tab and selecting "Update Reference File"

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Builds a NEW Parameter message in memory from one ParameterType row and a
        /// caller-supplied value, without touching the database. Min and max are copied from the
        /// row as text and also serve as the absolute limits.
        /// </summary>
        private Parameter CreateParameterMessage(uint parameterId, DataRow dr, float value)
        {
            Parameter parameterMsg = new Parameter();

            parameterMsg.parameterId = parameterId;
            parameterMsg.action = Parameter.ParameterAction.NEW;
            parameterMsg.parameterTypeID = Convert.ToUInt32(dr[Tables.ParameterType.COL_ParameterTypeID]);
            parameterMsg.parameterIndex = Convert.ToUInt32(dr[Tables.ParameterType.COL_ParameterIndex]);
            parameterMsg.parameterIndexTypeID = Convert.ToUInt32(dr[Tables.ParameterType.COL_ParameterIndexTypeID]);
            parameterMsg.groupingRuleID = Convert.ToUInt32(dr[Tables.ParameterType.COL_GroupingRuleID]);
            parameterMsg.grouping = Convert.ToUInt32(dr[Tables.ParameterType.COL_Grouping]);
            parameterMsg.name = Convert.ToString(dr[Tables.ParameterType.COL_Name]);
            parameterMsg.min = Convert.ToString(dr[Tables.ParameterType.COL_Min]);
            parameterMsg.max = Convert.ToString(dr[Tables.ParameterType.COL_Max]);
            parameterMsg.linkable = Convert.ToBoolean(dr[Tables.ParameterType.COL_Linkable]);
            // Convert.ToUInt32 throws on DBNull, so a NULL ControlTypeID is mapped to 0 instead.
            parameterMsg.controlTypeId = dr[Tables.ParameterType.COL_ControlTypeID] != DBNull.Value ? Convert.ToUInt32(dr[Tables.ParameterType.COL_ControlTypeID]) : 0; 
            parameterMsg.dataTypeID = Convert.ToUInt32(dr[Tables.ParameterType.COL_DataTypeID]);
            // float.ToString() formats with the current culture's number format.
            parameterMsg.value = value.ToString();
            parameterMsg.resolution = Convert.ToInt32(dr[Tables.ParameterType.COL_Resolution]);
            parameterMsg.taper = Convert.ToUInt32(dr[Tables.ParameterType.COL_TaperTypeID]);
            parameterMsg.readOnly = Convert.ToBoolean(dr[Tables.ParameterType.COL_ReadOnly]);
			//Init Parameter attributes that require further logic to produce correct values
            parameterMsg.absoluteMin = parameterMsg.min;
            parameterMsg.absoluteMax = parameterMsg.max;
            parameterMsg.offAtMin = "False";
			parameterMsg.ecmIndex = 0;
            return parameterMsg;
        }

        /// <summary>
        /// Reads the meter types of the block's type in MeterIndex order and turns each into a NEW
        /// Meter. It sorts them into at most two meter groups and appends Meter and MeterGroup
        /// INSERTs to blockMsg.sql. Nothing is written here; the caller's ExecuteSQL runs the text.
        /// A block type with no meter types adds no groups and no SQL.
        /// </summary>
        private void CreateMeters(ref Block blockMsg)
        {
            string sql = @"
                SELECT " + Tables.MeterType.COL_MeterTypeID + ", " + Tables.MeterType.COL_GroupingRuleID + ", " + Tables.MeterType.COL_Name + ", " + Tables.MeterType.COL_MeterIndex + @"
                FROM " + Tables.MeterType.Name + @"
                WHERE " + Tables.MeterType.COL_BlockTypeID + " = " + blockMsg.blockTypeId.ToString() + @"
                ORDER BY " + Tables.MeterType.COL_MeterIndex + " ASC;";
            System.Data.DataRowCollection drc = readData(sql);
            MeterGroup groupInputs = null;
            MeterGroup groupOutputs = null;
            // Meter ids run consecutively from the next free index, one per row, in MeterIndex
            // order.
            uint meterId = getNextIndex(Tables.Meter.Name);
            // This starts one below the next group index because the counter is incremented before
            // each group takes it. With a next index of 20, the first group created gets 20 and a
            // second gets 21.
            uint meterGroupId = getNextIndex(Tables.MeterGroup.Name) - 1;
            // Counts groups in creation order. Whichever group is created first gets sequence 1
            // and the other gets 2.
            uint sequence = 0;
            foreach (DataRow dr in drc)
            {
                Meter meterMsg = new Meter();
                meterMsg.meterId = meterId;
                meterId++;
                meterMsg.action = Meter.MeterAction.NEW;
                meterMsg.meterTypeID = Convert.ToUInt32(dr[Tables.MeterType.COL_MeterTypeID]);
                meterMsg.meterIndex = Convert.ToUInt32(dr[Tables.MeterType.COL_MeterIndex]);
                meterMsg.groupingRuleID = Convert.ToUInt32(dr[Tables.MeterType.COL_GroupingRuleID]);
                meterMsg.name = Convert.ToString(dr[Tables.MeterType.COL_Name]);
                // Meters with grouping rule 1, and every meter of a ROOM_COMBINER_BACKGROUND
                // block, go to the inputs group. All other meters go to the outputs group.
                if(meterMsg.groupingRuleID == 1 || blockMsg.blockTypeId == BlockType.ROOM_COMBINER_BACKGROUND)
                {
                    //all meters for the same block that need to be in the same meter group get put in the same meter group msg
                    if (groupInputs == null)
                    {
                        // The group is created on its first meter, so a kind with no meters gets
                        // no group, id or sequence.
                        groupInputs = new MeterGroup();
                        sequence++;
                        groupInputs.action = MeterGroup.MeterGroupAction.NEW;
                        groupInputs.sequence = sequence;
                        meterGroupId++;
                        groupInputs.meterGroupId = meterGroupId;
                    }
                    groupInputs.meters.Add(meterMsg);
                }
                else
                {
                    //all meters for the same block that need to be in the same meter group get put in the same meter group msg
                    if (groupOutputs == null)
                    {
                        groupOutputs = new MeterGroup();
                        sequence++;
                        groupOutputs.action = MeterGroup.MeterGroupAction.NEW;
                        groupOutputs.sequence = sequence;
                        meterGroupId++;
                        groupOutputs.meterGroupId = meterGroupId;
                    }
                    groupOutputs.meters.Add(meterMsg);
                }
                // The group id is picked by the same test as the branch above. Because the group
                // INSERTs are appended only after the loop, meter rows precede their group rows in
                // the SQL text.
                blockMsg.sql += "INSERT INTO " + Tables.Meter.Name + "(" + Tables.Meter.COL_MeterID + ", " + Tables.Meter.COL_MeterTypeID + ", " + Tables.Meter.COL_MeterGroupID + ", " + Tables.Meter.COL_MeterIndex + ") VALUES(" + meterMsg.meterId.ToString() + ", " + meterMsg.meterTypeID.ToString() + ", " + ((meterMsg.groupingRuleID == 1 || blockMsg.blockTypeId == BlockType.ROOM_COMBINER_BACKGROUND) ? groupInputs : groupOutputs).meterGroupId.ToString() + ", " + meterMsg.meterIndex.ToString() + ");\n";
            }
            // Groups are attached inputs first, whichever one received the lower sequence.
            if (groupInputs != null)
            {
                blockMsg.meterGroups.Add(groupInputs);
                blockMsg.sql += "INSERT INTO " + Tables.MeterGroup.Name + "(" + Tables.MeterGroup.COL_MeterGroupID + ", " + Tables.MeterGroup.COL_BlockID + ", " + Tables.MeterGroup.COL_Sequence + ") VALUES(" + groupInputs.meterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + groupInputs.sequence.ToString() + ");\n";
            }
            if (groupOutputs != null)
            {
                blockMsg.meterGroups.Add(groupOutputs);
                blockMsg.sql += "INSERT INTO " + Tables.MeterGroup.Name + "(" + Tables.MeterGroup.COL_MeterGroupID + ", " + Tables.MeterGroup.COL_BlockID + ", " + Tables.MeterGroup.COL_Sequence + ") VALUES(" + groupOutputs.meterGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + groupOutputs.sequence.ToString() + ");\n";
            }
        }

        //hack for case 1523 - added optional param relativeID so we can obey rules 102 for relative IDs for custom panels
        private void CreateChildBlocks(ref Block topBlockMsg, ref Block parentBlockMsg, int relativeID = -1)
        {
            string sql = @"
                SELECT " + Tables.BlockType.COL_BlockTypeID + ", " + Tables.BlockType.COL_BlockFamilyID + ", "+ Tables.BlockType.COL_BType + ", " + Tables.BlockType.COL_UniquenessID + @"
                FROM " + Tables.BlockType.Name + @"
                WHERE " + Tables.BlockType.COL_ParentBlockTypeID + @" = " + parentBlockMsg.blockTypeId.ToString() + ";";
            // An empty result ends this branch of the recursion.
            System.Data.DataRowCollection drc = readData(sql);
            foreach (DataRow dr in drc)
            {
                uint blockTypeId = Convert.ToUInt32(dr[Tables.BlockType.COL_BlockTypeID]);
                //let custom panel not create room backgrounds
                if (blockTypeId == BlockType.ROOM_BACKGROUND_RECT)
                    continue;
                Block blockMsg = new Block();
                blockMsg.action = Block.BlockAction.NEW;
                // The previous sibling's rows were already executed at the end of its iteration,
                // so this getNextIndex call runs after them.
                blockMsg.blockId = getNextIndex(Tables.Block.Name);
                blockMsg.blockTypeId = blockTypeId;
                // Child names come from GetUniqueBlockName for the block type, not from any
                // caller-given name.
                blockMsg.name = GetUniqueBlockName(blockMsg.blockTypeId, true);
                blockMsg.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
                blockMsg.BType = Convert.ToUInt32(dr[Tables.BlockType.COL_BType]);
                blockMsg.uniquenessID = Convert.ToUInt32(dr[Tables.BlockType.COL_UniquenessID]);
                blockMsg.parentBlockID = parentBlockMsg.blockId;
				// Every descendant copies the top block's X and Y, not its direct parent's.
				// CreateNodes uses these values to place the nodes of room combiner background
				// blocks.
				blockMsg.X = topBlockMsg.X;
                blockMsg.Y = topBlockMsg.Y;
                // Only this branch puts RelativeID into the INSERT; otherwise the column is
                // omitted.
                if(relativeID >= 0)
                {
                    blockMsg.relativeID = (uint)relativeID;
                    blockMsg.sql = "INSERT INTO " + Tables.Block.Name + "(" + Tables.Block.COL_BlockID + ", " + Tables.Block.COL_BlockTypeID + ", " + Tables.Block.COL_RelativeID + ", " + Tables.Block.COL_Name + ", " + Tables.Block.COL_ParentBlockID + ") VALUES(" + blockMsg.blockId.ToString() + ", " + blockMsg.blockTypeId.ToString() + ", " + blockMsg.relativeID.ToString() + ", '" + blockMsg.name + "', " + parentBlockMsg.blockId.ToString() + ");\n";
                }
                else
                   blockMsg.sql = "INSERT INTO " + Tables.Block.Name + "(" + Tables.Block.COL_BlockID + ", " + Tables.Block.COL_BlockTypeID + ", " + Tables.Block.COL_Name + ", " + Tables.Block.COL_ParentBlockID + ") VALUES(" + blockMsg.blockId.ToString() + ", " + blockMsg.blockTypeId.ToString() + ", '" + blockMsg.name + "', " + parentBlockMsg.blockId.ToString() + ");\n";

                // Nodes and meters are appended first. Unlike CreateBlock, parameters follow the
                // meters here.
                CreateNodes(ref blockMsg);
                //case 873 we need to create room procesor parameters independent of other parameters in same block
                CreateMeters(ref blockMsg);
                // Room processor children get CreateRoomProcessorParameters with all four counts
                // set to 1 instead of CreateParameters. CreateRoomProcessor receives the top
                // block's id where CreateRoomProcessorBlock passes the parent id, and 1 as the
                // room id.
                if (blockMsg.blockTypeId == BlockType.ROOM_PROCESSOR)
                {
                    CreateRoomProcessorParameters(ref blockMsg, 1, 1, 1, 1);
                    foreach (ParameterGroup pg in topBlockMsg.parameterGroups)
                    {
                        if (pg.sequence == 3)
                        {
                            foreach (Parameter p in pg.parameters)
                            {
                                if (p.parameterTypeID == ParameterType.ROOM_ID)
                                    break;
                            }
                            break;
                        }
                    }
                    // CreateRoomProcessor returns SQL text that is appended here and runs with the
                    // child's other statements.
                    blockMsg.sql += CreateRoomProcessor(ref blockMsg, topBlockMsg.blockId, 1);
                }
                else
                   CreateParameters(ref blockMsg);
                
                // The child's rows are written before recursing, so its own children are created
                // after the row they name as parent exists.
                ExecuteSQL(blockMsg.sql);
                // The top block's sql collects the text of every descendant's statements after
                // they have already run; nothing here executes it again.
                topBlockMsg.sql += blockMsg.sql;
                //make the block available
                parentBlockMsg.children.Add(blockMsg);
                //and recurse to create childen                     
                CreateChildBlocks( ref topBlockMsg, ref blockMsg, relativeID);
            }
        }

        /// <summary>
        /// Creates a NEW block of the given type under ParentBlockID, together with its nodes,
        /// parameters, meters and the whole child block tree. It returns the message with children
        /// attached. The name is made unique for the type's uniqueness id.
        /// </summary>
        public Block CreateBlock(uint ParentBlockID, uint BlockTypeID, string Name, uint RoomID = 0, double X = 0, double Y = 0)
        {
            Block blockMsg = new Block();
            blockMsg.action = Block.BlockAction.NEW;
            blockMsg.blockId = getNextIndex(Tables.Block.Name);
            blockMsg.blockTypeId = BlockTypeID;
            blockMsg.workspace = false;

            string sql = @"
                SELECT " + Tables.BlockType.COL_BlockFamilyID + ", " + Tables.BlockType.COL_BType + ", " + Tables.BlockType.COL_UniquenessID + @"
                FROM " + Tables.BlockType.Name + @"
                WHERE " + Tables.BlockType.COL_BlockTypeID + " = " + BlockTypeID.ToString() + ";";

            System.Data.DataRowCollection drc = readData(sql);
            // The BlockType row must exist; indexing an empty DataRowCollection throws
            // IndexOutOfRangeException.
            DataRow dr = drc[0];
            blockMsg.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
            blockMsg.BType = Convert.ToUInt32(dr[Tables.BlockType.COL_BType]);
            blockMsg.uniquenessID = Convert.ToUInt32(dr[Tables.BlockType.COL_UniquenessID]);
            blockMsg.name = UniquifyBlockName(Name, false, blockMsg.uniquenessID); 
            // X and Y are stored on the message only when RoomID is above 0, and children copy
            // them from the message. The INSERT below writes the X and Y arguments in both cases.
            if (RoomID > 0)
            {
                blockMsg.X = X;
                blockMsg.Y = Y;
            }

            // Single quotes in the name are doubled and a null name becomes empty. The coordinates
            // use the invariant culture, so the decimal separator in the SQL is always a dot.
            blockMsg.sql = "INSERT INTO " + Tables.Block.Name + "(" + Tables.Block.COL_BlockID + ", " + Tables.Block.COL_BlockTypeID + ", " + Tables.Block.COL_Name + ", " + Tables.Block.COL_ParentBlockID + ", " + Tables.Block.COL_X + ", " + Tables.Block.COL_Y + ") VALUES(" + blockMsg.blockId.ToString() + ", " + blockMsg.blockTypeId.ToString() + ", '" + (blockMsg.name ?? "").Replace("'", "''") + "', " + ParentBlockID.ToString() + ", " + X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\n";

            // These three calls only append to blockMsg.sql. The next ExecuteSQL writes the block
            // row and all its parts together, before any child is made.
            CreateNodes(ref blockMsg);
            CreateParameters(ref blockMsg);
            CreateMeters(ref blockMsg);
            ExecuteSQL(blockMsg.sql);
            // The new block is passed as both top and parent, so its children copy its X and Y and
            // get no RelativeID.
            CreateChildBlocks(ref blockMsg, ref blockMsg);

            return blockMsg;
        }

        /// <summary>
        /// Works like CreateBlock, with three differences. It writes RelativeID, stores no
        /// coordinates, and builds parameters with CreateRoomProcessorParameters from the room id
        /// and the auto input, manual input and room counts. It also appends CreateRoomProcessor's
        /// SQL before the meters.
        /// </summary>
        public Block CreateRoomProcessorBlock(uint ParentBlockID, uint BlockTypeID, string Name, uint RoomID, int AutoInCount, int ManualInCount, int RoomCount, uint RelativeID)
        {
            Block blockMsg = new Block();
            blockMsg.action = Block.BlockAction.NEW;
            blockMsg.blockId = getNextIndex(Tables.Block.Name);
            blockMsg.blockTypeId = BlockTypeID;
            blockMsg.workspace = false;
            blockMsg.relativeID = RelativeID;

            string sql = @"
                SELECT " + Tables.BlockType.COL_BlockFamilyID + ", " + Tables.BlockType.COL_BType + ", " + Tables.BlockType.COL_UniquenessID + @"
                FROM " + Tables.BlockType.Name + @"
                WHERE " + Tables.BlockType.COL_BlockTypeID + " = " + BlockTypeID.ToString() + ";";

            System.Data.DataRowCollection drc = readData(sql);
            // Indexing the rows throws when BlockTypeID has no BlockType row.
            DataRow dr = drc[0];
            blockMsg.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
            blockMsg.BType = Convert.ToUInt32(dr[Tables.BlockType.COL_BType]);
            blockMsg.uniquenessID = Convert.ToUInt32(dr[Tables.BlockType.COL_UniquenessID]);
            blockMsg.name = UniquifyBlockName(Name, false, blockMsg.uniquenessID); 
            // Unlike CreateBlock, this INSERT has no X or Y columns.
            blockMsg.sql = "INSERT INTO " + Tables.Block.Name + "(" + Tables.Block.COL_BlockID + ", " + Tables.Block.COL_BlockTypeID + ", " + Tables.Block.COL_RelativeID + ", " + Tables.Block.COL_Name + ", " + Tables.Block.COL_ParentBlockID + ") VALUES(" + blockMsg.blockId.ToString() + ", " + blockMsg.blockTypeId.ToString() + ", " + blockMsg.relativeID.ToString() + ", '" + (blockMsg.name ?? "").Replace("'", "''") + "', " + ParentBlockID.ToString() + ");\n";

            CreateNodes(ref blockMsg);
            CreateRoomProcessorParameters(ref blockMsg, RoomID, AutoInCount, ManualInCount, RoomCount);

            string roomSql = @"SELECT p." + Tables.Parameter.COL_ParameterID + @" FROM 
                            " + Tables.Parameter.Name + @" p, " + Tables.ParameterGroup.Name + @" pg 
                            WHERE pg." + Tables.ParameterGroup.COL_BlockID + " = " + ParentBlockID.ToString() + @"
                            AND pg." + Tables.ParameterGroup.COL_Sequence + @" = 3
                            AND p." + Tables.Parameter.COL_ParameterTypeID + " = " + Tables.ParameterType.ROOM_ID + ";";
            // Convert.ToUInt32 turns a null scalar into 0.
            object o = readScalar(roomSql);
            uint roomParmID = Convert.ToUInt32(o);

            // CreateRoomProcessor gets the parent block's id and the RoomID argument. Its returned
            // SQL is appended, not executed, at this point.
            blockMsg.sql += CreateRoomProcessor(ref blockMsg, ParentBlockID, RoomID);
            CreateMeters(ref blockMsg);
            ExecuteSQL(blockMsg.sql);
            // The explicit -1 means child blocks get no RelativeID, even though this block has
            // one.
            CreateChildBlocks(ref blockMsg, ref blockMsg, -1);

            return blockMsg;
        }

        /// <summary>
        /// Creates a wall: a block with position and size. It gets parameters but no nodes, no
        /// meters and no child blocks, and all its rows are written by one ExecuteSQL.
        /// </summary>
        public Block CreateWallBlock(uint ParentBlockID, uint BlockTypeID, double X, double Y, double Width, double Height)
        {
            Block blockMsg = new Block();
            blockMsg.action = Block.BlockAction.NEW;
            blockMsg.blockId = getNextIndex(Tables.Block.Name);
            blockMsg.blockTypeId = BlockTypeID;
            blockMsg.workspace = false;

            string sql = @"
                SELECT " + Tables.BlockType.COL_BlockFamilyID + ", " + Tables.BlockType.COL_BType + ", " + Tables.BlockType.COL_UniquenessID + @"
                FROM " + Tables.BlockType.Name + @"
                WHERE " + Tables.BlockType.COL_BlockTypeID + " = " + BlockTypeID.ToString() + ";";

            System.Data.DataRowCollection drc = readData(sql);
            // Indexing the rows throws when BlockTypeID has no BlockType row.
            DataRow dr = drc[0];
            blockMsg.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
            blockMsg.BType = Convert.ToUInt32(dr[Tables.BlockType.COL_BType]);
            blockMsg.uniquenessID = Convert.ToUInt32(dr[Tables.BlockType.COL_UniquenessID]);
            // The name is built from "Wall" with true as the second argument, where the other
            // creators pass false.
            blockMsg.name = UniquifyBlockName("Wall", true, blockMsg.uniquenessID); //case 1338 change walls to base64 for case 2054 and 996
            blockMsg.X = X;
            blockMsg.Y = Y;
            blockMsg.width = Width;
            blockMsg.height = Height;

            // The row carries X, Y, Width and Height, all formatted with the invariant culture.
            blockMsg.sql = "INSERT INTO " + Tables.Block.Name
                + @"(" + Tables.Block.COL_BlockID + ", " + Tables.Block.COL_BlockTypeID + ", " + Tables.Block.COL_Name + ", " + Tables.Block.COL_ParentBlockID + ", " + Tables.Block.COL_X + ", " + Tables.Block.COL_Y + ", " + Tables.Block.COL_Width + ", " + Tables.Block.COL_Height + @") 
                        VALUES("
                + blockMsg.blockId.ToString() + ", " + blockMsg.blockTypeId.ToString() + ", '" + blockMsg.name + "', "
                + ParentBlockID.ToString() + ", " + blockMsg.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + blockMsg.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + blockMsg.width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + blockMsg.height.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\n";

            CreateParameters(ref blockMsg);

            ExecuteSQL(blockMsg.sql);

            return blockMsg;
        }

        /// <summary>
        /// here we create a block that has an audio port in it associated with a node 
        /// case 277 - for the nested automixer we make it add nodes to a btree that the higher level cascading automixer will use to connect pin to bps, mix, and mic inputs
        /// </summary>
        /// <param name="ParentBlockID"></param>
        /// <param name="BlockTypeID"></param>
        /// <param name="AudioPortID"></param>
        /// <param name="Name"></param>
        public Block CreateBlock(uint ParentBlockID, uint BlockTypeID, uint AudioPortID, string Name)
        {
            Block blockMsg = new Block();
            blockMsg.action = Block.BlockAction.NEW;
            blockMsg.blockId = getNextIndex(Tables.Block.Name);
            blockMsg.blockTypeId = BlockTypeID;
            blockMsg.workspace = false;

            string sql = @"
                SELECT " + Tables.BlockType.COL_BlockFamilyID + ", " + Tables.BlockType.COL_BType + ", " + Tables.BlockType.COL_UniquenessID + @"
                FROM " + Tables.BlockType.Name + @"
                WHERE " + Tables.BlockType.COL_BlockTypeID + " = " + BlockTypeID.ToString() + ";";

            System.Data.DataRowCollection drc = readData(sql);
            // Indexing the rows throws when BlockTypeID has no BlockType row.
            DataRow dr = drc[0];
            blockMsg.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
            blockMsg.BType = Convert.ToUInt32(dr[Tables.BlockType.COL_BType]);
            blockMsg.uniquenessID = Convert.ToUInt32(dr[Tables.BlockType.COL_UniquenessID]);
            blockMsg.name = UniquifyBlockName(Name, false, blockMsg.uniquenessID); 
            blockMsg.sql = "INSERT INTO " + Tables.Block.Name + "(" + Tables.Block.COL_BlockID + ", " + Tables.Block.COL_BlockTypeID + ", " + Tables.Block.COL_Name + ", " + Tables.Block.COL_ParentBlockID + ") VALUES(" + blockMsg.blockId.ToString() + ", " + blockMsg.blockTypeId.ToString() + ", '" + (blockMsg.name ?? "").Replace("'", "''") + "', " + ParentBlockID.ToString() + ");\n";

            // AudioPortID reaches the nodes only through this CreateNodes overload, called here
            // with 0 and AudioPortID.
            CreateNodes(ref blockMsg, 0, AudioPortID);
            CreateParameters(ref blockMsg);
            CreateMeters(ref blockMsg);
            ExecuteSQL(blockMsg.sql);
            // Children are made after this block's rows are written, with the block serving as
            // both top and parent.
            CreateChildBlocks(ref blockMsg, ref blockMsg);

            return blockMsg;
        }

        /// <summary>
        /// Builds node groups and nodes from one BlockNodeMap row per node, joined with its
        /// NodeType, for the block's type. Consecutive rows of the same type share a group.
        /// NodeGroup and Node INSERTs are appended to blockMsg.sql and the groups are attached to
        /// blockMsg.nodegroups; nothing is executed here.
        /// </summary>
        private void CreateNodes(ref Block blockMsg)
        {
            // The query has no ORDER BY, so grouping follows the order in which SQLite returns the
            // rows. Two runs of one node type separated by another type become two groups.
            string sql = @"
                SELECT bnm." + Tables.BlockNodeMap.COL_NodeTypeID + ", bnm." + 
Tables.BlockNodeMap.COL_GroupingRuleID + ", bnm." + 
Tables.BlockNodeMap.COL_MinGroupNodeCount + ", bnm." + 
Tables.BlockNodeMap.COL_MaxGroupNodeCount + ", bnm." + 
Tables.BlockNodeMap.COL_Name + ", nt." + 
Tables.NodeType.COL_Direction + ", nt." + 
Tables.NodeType.COL_PortLink + ", nt." + 
Tables.NodeType.COL_Visible + @"
                FROM " + Tables.BlockNodeMap.Name + " bnm, " + Tables.NodeType.Name + @" nt
                WHERE bnm." + Tables.BlockNodeMap.COL_BlockTypeID + " = " + blockMsg.blockTypeId.ToString() + @"
                AND nt." + Tables.NodeType.COL_NodeTypeID + " = bnm." + Tables.BlockNodeMap.COL_NodeTypeID + ";";
            System.Data.DataRowCollection drc = readData(sql);
            // This is a placeholder that the first row replaces when it starts a group.
            NodeGroup nodeGroupMsg = new NodeGroup();
            // Every row uses up a node id, including rows whose node is never written.
            uint nodeId = getNextIndex(Tables.Node.Name);
            uint nodeGroupId = getNextIndex(Tables.NodeGroup.Name);
            uint nodeGroupSequence = 0;
            uint nodeSequence = 0;
            // Starting at 0 makes the first row of any non-zero node type open a new group.
            uint previousNodeTypeID =0;
            /* for case 1210 create bti groups on background for network blocks
             * | bp | amp | mic |
             */
            double nodeInY = 0, nodeAmpY = 0, nodeMicY = 0;
            foreach (DataRow dr in drc)
            {
                Node nodeMsg = new Node();
                nodeMsg.action = Node.NodeAction.NEW;
                nodeMsg.direction = Convert.ToUInt32(dr[Tables.NodeType.COL_Direction]);
                nodeMsg.groupRuleId = Convert.ToUInt32(dr[Tables.BlockNodeMap.COL_GroupingRuleID]);
                nodeMsg.nodeId = nodeId;
                nodeId++;
                nodeMsg.portLink = Convert.ToBoolean(dr[Tables.NodeType.COL_PortLink]);
                nodeMsg.nodeTypeID = Convert.ToUInt32(dr[Tables.BlockNodeMap.COL_NodeTypeID]);
                nodeMsg.visible = Convert.ToBoolean(dr[Tables.NodeType.COL_Visible]);

                // Input nodes sit at the block's X and others 11 to the right. BTI_IN nodes stack
                // downward from Y+4 and all other nodes from Y+3, one unit apart. Amp nodes sit at
                // Y+7 plus the number of BTI_IN nodes placed so far; for a block at Y 10 with two
                // BTI_IN nodes placed, that is 19. nodeAmpY is not advanced in this method. Nodes
                // of other block types keep Node's default X and Y.
                if (blockMsg.blockTypeId == BlockType.ROOM_COMBINER_BACKGROUND)
                {
                    if (nodeMsg.direction == Node.DIRECTION_IN)
                        nodeMsg.X = blockMsg.X;
                    else
                        nodeMsg.X = blockMsg.X + 11;
                    if (nodeMsg.nodeTypeID == NodeType.BTI_IN)
                    {
                        nodeMsg.Y = blockMsg.Y + 4 +  nodeInY;
                        nodeInY++;
                    }
                    else if (nodeMsg.nodeTypeID == NodeType.BTI_AMP_IN)
                    {
                        nodeMsg.Y = blockMsg.Y + 7 + nodeInY + nodeAmpY;
                    }
                    else
                    {
                        nodeMsg.Y = blockMsg.Y + 3 + nodeMicY;
                        nodeMicY++;
                    }


                }
                // A group starts when the node type changes or the rule is
                // ONE_NODE_PER_NODE_GROUP. Its min and max node counts come from this first row.
                // Group sequences count from 0 and node sequence resets to 0 in each new group.
                if (previousNodeTypeID != nodeMsg.nodeTypeID || nodeMsg.groupRuleId == NodeGroupingRuleID.ONE_NODE_PER_NODE_GROUP)
                {
                    previousNodeTypeID = nodeMsg.nodeTypeID;
                    nodeGroupMsg = new NodeGroup();
                    nodeGroupMsg.minGroupNodeCount = Convert.ToUInt32(dr[Tables.BlockNodeMap.COL_MinGroupNodeCount]);
                    nodeGroupMsg.maxGroupNodeCount = Convert.ToUInt32(dr[Tables.BlockNodeMap.COL_MaxGroupNodeCount]);
                    nodeGroupMsg.action = NodeGroup.NodeGroupAction.NEW;
                    nodeGroupMsg.nodeGroupId = nodeGroupId;
                    nodeGroupId++;
                    nodeGroupMsg.sequence = nodeGroupSequence;
                    nodeGroupMsg.nodeTypeID = nodeMsg.nodeTypeID;
                    nodeGroupSequence++;
                    nodeSequence = 0;
                    nodeMsg.sequence = nodeSequence;
                    // Traverser in, traverser out and automixer pin nodes are kept out of the
                    // group's node list and get no Node row.
                    if(nodeMsg.nodeTypeID != NodeType.BTI_TRAVERSER_IN && nodeMsg.nodeTypeID != NodeType.BTI_TRAVERSER_OUT && nodeMsg.nodeTypeID != NodeType.AUTOMIXER_PIN)
                        nodeGroupMsg.nodes.Add(nodeMsg);
                    // An automixer pin group is neither attached nor inserted, yet it still uses a
                    // group id and a sequence number. For groups A, pin, B, the written sequences
                    // are 0 and 2.
                    if(nodeMsg.nodeTypeID != NodeType.AUTOMIXER_PIN)
                    {
                        blockMsg.nodegroups.Add(nodeGroupMsg);
                        blockMsg.sql += "INSERT INTO " + Tables.NodeGroup.Name + "(" + Tables.NodeGroup.COL_NodeGroupID + ", " + Tables.NodeGroup.COL_BlockID + ", " + Tables.NodeGroup.COL_NodeTypeID + ", " + Tables.NodeGroup.COL_Sequence + ") VALUES(" + nodeGroupMsg.nodeGroupId.ToString() + ", " + blockMsg.blockId.ToString() + ", " + nodeGroupMsg.nodeTypeID.ToString() + ", " + nodeGroupMsg.sequence.ToString() + ");\n";
                    }
                }
                else
                {
                    // A node continuing the current group takes the next node sequence: 1, 2 and
                    // so on.
                    nodeSequence++;
                    nodeMsg.sequence = nodeSequence;
                    if (nodeMsg.nodeTypeID != NodeType.BTI_TRAVERSER_IN && nodeMsg.nodeTypeID != NodeType.BTI_TRAVERSER_OUT && nodeMsg.nodeTypeID != NodeType.AUTOMIXER_PIN)
                        nodeGroupMsg.nodes.Add(nodeMsg);
                }

                // Nodes under MANY_NODES_PER_NODE_GROUP use the map's name as is. Other nodes get
                // the name plus nodeSequence+1, so the third consecutive node of a type ends in "
                // 3". Under ONE_NODE_PER_NODE_GROUP every node has sequence 0 and so ends in " 1".
                if (nodeMsg.groupRuleId == NodeGroupingRuleID.MANY_NODES_PER_NODE_GROUP)
                    nodeMsg.Name = dr[Tables.BlockNodeMap.COL_Name].ToString();
                else
                    nodeMsg.Name = dr[Tables.BlockNodeMap.COL_Name].ToString() + " " + (nodeSequence + 1).ToString();
                // The Node row references the current group's id, which is set for both new and
                // continuing groups.
                if (nodeMsg.nodeTypeID != NodeType.BTI_TRAVERSER_IN && nodeMsg.nodeTypeID != NodeType.BTI_TRAVERSER_OUT && nodeMsg.nodeTypeID != NodeType.AUTOMIXER_PIN)
                    blockMsg.sql += "INSERT INTO " + Tables.Node.Name + "(" + Tables.Node.COL_NodeID + ", " + Tables.Node.COL_NodeTypeID + ", " + Tables.Node.COL_NodeGroupID + ", " + Tables.Node.COL_Sequence + ", " + Tables.Node.COL_Name + ", " + Tables.Node.COL_X + ", " + Tables.Node.COL_Y + ") VALUES(" + nodeMsg.nodeId.ToString() + ", " + nodeMsg.nodeTypeID.ToString() + ", " + nodeGroupMsg.nodeGroupId.ToString() + ", " + nodeMsg.sequence.ToString() + ", '" + nodeMsg.Name + "', " + nodeMsg.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + nodeMsg.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");\n";
            }
        }

        /// <summary>
        /// here we create a node group of automixer nodes that have an audio port id in them, and hook up
        /// each node to the incoming and outgoing mix buses 
        /// </summary>
        /// <param name="BlockID"></param>
        /// <param name="Sequence"></param>
        /// <param name="mixAudioPortID"></param>
        /// <param name="amplitudeAudioPortID"></param>
        public NodeGroup CreateCascadingAutomixerNodes(uint BlockID, int Sequence, uint mixAudioPortID, uint amplitudeAudioPortID)
        {
            NodeGroup nodeGroupMsg = new NodeGroup();

            nodeGroupMsg.nodeGroupId = getNextIndex(Tables.NodeGroup.Name);
            nodeGroupMsg.nodeTypeID = NodeType.AUTOMIXER_PIN;
            // Sequence must be non-negative: the message stores a uint cast while the SQL writes
            // the int as given.
            nodeGroupMsg.sequence = (uint)Sequence;
            nodeGroupMsg.sql = "INSERT INTO " + Tables.NodeGroup.Name +
                                " (" + Tables.NodeGroup.COL_NodeGroupID + ", " + Tables.NodeGroup.COL_BlockID + ", " + Tables.NodeGroup.COL_NodeTypeID + ", " + Tables.NodeGroup.COL_Sequence + @") Values(" +
                                nodeGroupMsg.nodeGroupId + ", " + BlockID + ", " + nodeGroupMsg.nodeTypeID + ", " + Sequence + ");\n";

            //the islet 
            Node nodeAmplituteMsg = new Node();
            nodeAmplituteMsg.audioPortID = amplitudeAudioPortID;
            nodeAmplituteMsg.direction = Node.DIRECTION_IN;
            nodeAmplituteMsg.groupRuleId = 0;
            // Names are made unique among input nodes of BlockID.
            nodeAmplituteMsg.Name = UniquifyNodeName(BlockID, "Amplitude Node", Node.DIRECTION_IN, true, 0);
            // The amplitude node takes the next free Node index.
            nodeAmplituteMsg.nodeId = getNextIndex(Tables.Node.Name);
            nodeAmplituteMsg.nodeTypeID = NodeType.AUTOMIXER_PIN;
            nodeAmplituteMsg.portLink = true;
            nodeAmplituteMsg.sequence = 1;
            nodeAmplituteMsg.visible = false;
            // DSPNodeID, X and Y are all written as 0.
            nodeGroupMsg.sql += "INSERT INTO " + Tables.Node.Name +
                                " (" + Tables.Node.COL_NodeID + ", " + Tables.Node.COL_NodeTypeID + ", " + Tables.Node.COL_NodeGroupID + ", " + Tables.Node.COL_Sequence + ", " + Tables.Node.COL_Name +
                                ", " + Tables.Node.COL_DSPNodeID + ", " + Tables.Node.COL_X + ", " + Tables.Node.COL_Y + @") Values(" +
                                nodeAmplituteMsg.nodeId + ", " + nodeAmplituteMsg.nodeTypeID + ", " + nodeGroupMsg.nodeGroupId + ", " + nodeAmplituteMsg.sequence + ", '" + nodeAmplituteMsg.Name +
                                "', 0, 0, 0);\n";
            // Each node gets exactly one AudioPortLink row, tying its id to the audio port passed
            // in.
            nodeGroupMsg.sql += "INSERT INTO " + Tables.AudioPortLink.Name +
                                " (" + Tables.AudioPortLink.COL_NodeID + ", " + Tables.AudioPortLink.COL_AudioPortID + @") Values(" +
                                nodeAmplituteMsg.nodeId + ", " + amplitudeAudioPortID + ");\n";
            //the other islet
            Node nodeMixMsg = new Node();
            nodeMixMsg.audioPortID = mixAudioPortID;
            nodeMixMsg.direction = Node.DIRECTION_IN;
            nodeMixMsg.groupRuleId = 0;
            nodeMixMsg.Name = UniquifyNodeName(BlockID, "Mix Node", Node.DIRECTION_IN, true, 0);
            // The mix node takes the id right after the amplitude node rather than a second
            // getNextIndex result, which would be read before the first node's row is written.
            nodeMixMsg.nodeId = nodeAmplituteMsg.nodeId + 1;
            nodeMixMsg.nodeTypeID = NodeType.AUTOMIXER_PIN;
            nodeMixMsg.portLink = true;
            nodeMixMsg.sequence = 2;
            nodeMixMsg.visible = false;
            nodeGroupMsg.sql += "INSERT INTO " + Tables.Node.Name +
                                " (" + Tables.Node.COL_NodeID + ", " + Tables.Node.COL_NodeTypeID + ", " + Tables.Node.COL_NodeGroupID + ", " + Tables.Node.COL_Sequence + ", " + Tables.Node.COL_Name +
                                ", " + Tables.Node.COL_DSPNodeID + ", " + Tables.Node.COL_X + ", " + Tables.Node.COL_Y + @") Values(" +
                                nodeMixMsg.nodeId + ", " + nodeMixMsg.nodeTypeID + ", " + nodeGroupMsg.nodeGroupId + ", " + nodeMixMsg.sequence + ", '" + nodeMixMsg.Name +
                                "', 0, 0, 0);\n";
            nodeGroupMsg.sql += "INSERT INTO " + Tables.AudioPortLink.Name +
                                " (" + Tables.AudioPortLink.COL_NodeID + ", " + Tables.AudioPortLink.COL_AudioPortID + @") Values(" +
                                nodeMixMsg.nodeId + ", " + mixAudioPortID + ");\n";
            // The nodes are listed amplitude first, then mix, matching their sequences 1 and 2.
            nodeGroupMsg.nodes.Add(nodeAmplituteMsg);
            nodeGroupMsg.nodes.Add(nodeMixMsg);
            // One ExecuteSQL writes the group row, both node rows and both port links.
            ExecuteSQL(nodeGroupMsg.sql);

            return nodeGroupMsg;
        }

        /// <summary>
        /// Create group of Room Enable buttons before the room fader on room processor
        /// </summary>
        /// <param name="BlockID"></param>
        /// <returns></returns>
        public ParameterGroup CreateRoomEnables(uint BlockID)
        {
            // The join yields one row per matching SceneValue. A parameter type with values in
            // several scenes of the block type therefore produces several parameters.
            string sql = @"
                SELECT pt." + Tables.ParameterType.COL_ParameterTypeID + ", pt." + Tables.ParameterType.COL_ParameterIndex + ", pt." + Tables.ParameterType.COL_ParameterIndexTypeID + ", pt." + Tables.ParameterType.COL_GroupingRuleID + ", pt." + Tables.ParameterType.COL_Grouping + ", pt." + Tables.ParameterType.COL_Name + ", pt." + Tables.ParameterType.COL_Min + ", pt." + Tables.ParameterType.COL_Max + ", pt." + Tables.ParameterType.COL_Linkable + ", pt." + Tables.ParameterType.COL_ControlTypeID + ", pt." + Tables.ParameterType.COL_DataTypeID + ", sv." + Tables.SceneValue.COL_Value + ", pt." + Tables.ParameterType.COL_TaperTypeID + ", pt." + Tables.ParameterType.COL_Resolution + ", sv." + Tables.SceneValue.COL_OffAtMin + @"
                FROM " + Tables.Block.Name + " b, " + Tables.ParameterType.Name + " pt, " + Tables.Scene.Name + " s, " + Tables.SceneValue.Name + @" sv
                WHERE b." + Tables.Block.COL_BlockID + " = " + BlockID.ToString() + @"
                AND pt." + Tables.ParameterType.COL_BlockTypeID + " = b." + Tables.Block.COL_BlockTypeID + @"
                AND pt." + Tables.ParameterType.COL_GroupingRuleID + @" = 14
                AND s." + Tables.Scene.COL_BlockTypeID + " = b." + Tables.Block.COL_BlockTypeID + @"
                AND sv." + Tables.SceneValue.COL_SceneID + " = s." + Tables.Scene.COL_SceneID + @"
                AND sv." + Tables.SceneValue.COL_ParameterTypeID + " = pt." + Tables.ParameterType.COL_ParameterTypeID + ";";
            System.Data.DataRowCollection drc = readData(sql);
            ParameterGroup parameterGroupMsg = new ParameterGroup();
            uint parameterGroupId = getNextIndex(Tables.ParameterGroup.Name);
            parameterGroupMsg.parameterGroupId = parameterGroupId;
            parameterGroupMsg.action = ParameterGroup.ParameterGroupAction.NEW;
            // The sequence is derived from the new group id plus one, not from the block's
            // existing groups; a next id of 40 gives sequence 41.
            parameterGroupMsg.sequence = parameterGroupId + 1;
            parameterGroupMsg.sql = "INSERT INTO " + Tables.ParameterGroup.Name + "(" + Tables.ParameterGroup.COL_ParameterGroupID + ", " + Tables.ParameterGroup.COL_BlockID + ", " + Tables.ParameterGroup.COL_Sequence + ") VALUES(" + parameterGroupMsg.parameterGroupId.ToString() + ", " + BlockID.ToString() + ", " + parameterGroupMsg.sequence.ToString() + ");\n";

            // Parameter ids run consecutively from the next free index, in row order.
            uint parameterId = getNextIndex(Tables.Parameter.Name);
            foreach (DataRow dr in drc)
            {
                Parameter parameterMsg = new Parameter();
                parameterMsg.parameterId = parameterId;
                parameterId++;
                parameterMsg.action = Parameter.ParameterAction.NEW;
                parameterMsg.parameterTypeID = Convert.ToUInt32(dr[Tables.ParameterType.COL_ParameterTypeID]);
                parameterMsg.parameterIndex = Convert.ToUInt32(dr[Tables.ParameterType.COL_ParameterIndex]);
                parameterMsg.parameterIndexTypeID = Convert.ToUInt32(dr[Tables.ParameterType.COL_ParameterIndexTypeID]);
                parameterMsg.groupingRuleID = Convert.ToUInt32(dr[Tables.ParameterType.COL_GroupingRuleID]);
                parameterMsg.name = Convert.ToString(dr[Tables.ParameterType.COL_Name]);
                parameterMsg.min = Convert.ToString(dr[Tables.ParameterType.COL_Min]);
                parameterMsg.max = Convert.ToString(dr[Tables.ParameterType.COL_Max]);
                parameterMsg.linkable = Convert.ToBoolean(dr[Tables.ParameterType.COL_Linkable]);
                // A NULL ControlTypeID becomes 0 instead of reaching Convert.ToUInt32.
                parameterMsg.controlTypeId = dr[Tables.ParameterType.COL_ControlTypeID] != DBNull.Value ? Convert.ToUInt32(dr[Tables.ParameterType.COL_ControlTypeID]) : 0;
                parameterMsg.dataTypeID = Convert.ToUInt32(dr[Tables.ParameterType.COL_DataTypeID]);
                // The value and offAtMin come from the scene value row rather than from the
                // parameter type.
                parameterMsg.value = Convert.ToString(dr[Tables.SceneValue.COL_Value]);
                parameterMsg.resolution = Convert.ToInt32(dr[Tables.ParameterType.COL_Resolution]);
                parameterMsg.taper = Convert.ToUInt32(dr[Tables.ParameterType.COL_TaperTypeID]);
                parameterMsg.offAtMin = Convert.ToString(dr[Tables.SceneValue.COL_OffAtMin]);
                parameterMsg.absoluteMin = parameterMsg.min;
                parameterMsg.absoluteMax = parameterMsg.max;
                parameterGroupMsg.parameters.Add(parameterMsg);
                // WorkingValue, Min and Max go into the SQL unquoted as their stored text, so they
                // must be numeric literals; OffAtMin is quoted. With no matching rows, only the
                // group row is inserted.
                parameterGroupMsg.sql += "INSERT INTO " + Tables.Parameter.Name + "(" + Tables.Parameter.COL_ParameterID + ", " + Tables.Parameter.COL_ParameterTypeID + ", " + Tables.Parameter.COL_ParameterGroupID + ", " + Tables.Parameter.COL_WorkingValue + ", " + Tables.Parameter.COL_Min + ", " + Tables.Parameter.COL_Max + ", " + Tables.Parameter.COL_OffAtMin + ") VALUES(" + parameterMsg.parameterId.ToString() + ", " + parameterMsg.parameterTypeID.ToString() + ", " + parameterGroupMsg.parameterGroupId.ToString() + ", " + parameterMsg.value.ToString() + ", " + parameterMsg.min.ToString() + ", " + parameterMsg.max.ToString() + ", '" + parameterMsg.offAtMin.ToString() + "');\n";
            }
            // The group row and all its parameter rows are written in one ExecuteSQL before the
            // message is returned.
            ExecuteSQL(parameterGroupMsg.sql);

            return parameterGroupMsg;
        }
    }
}
