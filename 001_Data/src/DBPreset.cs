using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Text;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        #region Public API

        /// <summary>
        /// Reads all presets for the current project.
        /// </summary>
        public void ReadPresets()
        {
            String sql =
                @"
                SELECT PresetID, PresetTypeID, PresetGroupID, Name, Priority, Sequence, Scratchpad, PriorityActiveLinkID, SPEnabledActiveLinkID, SPResetActiveLinkID, RoomControl, RoomProcessorID, PreviousPriority, ReadOnly
                FROM Preset
                ORDER BY Sequence ASC;";

            ArrayList resultsArray = new ArrayList();
            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Preset preset = new Preset();

                // PresetID, PresetTypeID and Priority have no DBNull check, so a NULL there throws
                // InvalidCastException. The nullable columns below default to 0 or false.
                preset.presetId = Convert.ToUInt32(row["PresetID"]);
                preset.type = (Preset.PresetType)Convert.ToInt32(row["PresetTypeID"]);
                preset.presetGroupId = row["PresetGroupID"] != DBNull.Value ? Convert.ToUInt32(row["PresetGroupID"]) : 0;
                preset.priority = Convert.ToUInt32(row["Priority"]);
                preset.name = Convert.ToString(row["Name"]);
                preset.sequence = row["Sequence"] != DBNull.Value ? Convert.ToInt32(row["Sequence"]) : 0;
                // Scratchpad may come back as text or integer. CreatePreset and UpdatePreset write
                // bool.ToString(), i.e. 'True' or 'False', so the test lowercases first. Anything
                // other than "true" or "1", including NULL (which converts to ""), reads as false.
                preset.scratchpadEnabled = (Convert.ToString(row["Scratchpad"]).ToLower() == "true" || Convert.ToString(row["Scratchpad"]).ToLower() == "1") ? true : false;
                preset.priorityActiveLinkId = row["PriorityActiveLinkID"] != DBNull.Value ? Convert.ToUInt32(row["PriorityActiveLinkID"]) : 0;
                preset.spEnabledActiveLinkId = row["SPEnabledActiveLinkID"] != DBNull.Value ? Convert.ToUInt32(row["SPEnabledActiveLinkID"]) : 0;
                preset.spResetActiveLinkId = row["SPResetActiveLinkID"] != DBNull.Value ? Convert.ToUInt32(row["SPResetActiveLinkID"]) : 0;
                preset.roomControl = row["RoomControl"] != DBNull.Value ? Convert.ToBoolean(row["RoomControl"]) : false;
                preset.roomProcId = row["RoomProcessorID"] != DBNull.Value ? Convert.ToUInt32(row["RoomProcessorID"]) : 0;
                preset.previousPriority = row["PreviousPriority"] != DBNull.Value ? Convert.ToUInt32(row["PreviousPriority"]) : 0;
                preset.readOnly = row["ReadOnly"] != DBNull.Value ? Convert.ToBoolean(row["ReadOnly"]) : false;

                // Three further queries run per preset, so N presets cost 3N + 1 queries.
                this.ReadPresetBlocks(preset);
                this.ReadPresetLinks(preset);
                this.ReadPresetControls(preset);

                resultsArray.Add(preset);
            }

            //fire event
            if (ReadPresetsEvent != null)
            {
                // The event fires once, after all rows, even with an empty list. Without a
                // subscriber the results are dropped.
                ReadPresetsEvent(resultsArray);
            }
        }

        /// <summary>
        /// Reads the PresetGroups for the current project.
        /// </summary>
        public void ReadPresetGroups()
        {
            //query to get all preset selectors from the DB
            String sql =
                @"
                SELECT PresetGroupID, Name, NoSelection, ActiveLinkID, SelectedIndex, RoomProcessorID
                FROM PresetGroup;";

            ArrayList resultsArray = new ArrayList();
            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                PresetGroup presetSelector = new PresetGroup();
                presetSelector.presetGroupId = Convert.ToUInt32(row["PresetGroupID"]);
                presetSelector.name = Convert.ToString(row["Name"]);
                // NoSelection, ActiveLinkID and SelectedIndex have no DBNull check, so a NULL in
                // any of them throws.
                presetSelector.noSelectionEnabled = Convert.ToBoolean(row["NoSelection"]);
                presetSelector.activeLinkId = Convert.ToUInt32(row["ActiveLinkID"]);
                presetSelector.index = Convert.ToInt32(row["SelectedIndex"]);
                presetSelector.roomProcId = row["RoomProcessorID"] != DBNull.Value ? Convert.ToUInt32(row["RoomProcessorID"]) : 0;

                resultsArray.Add(presetSelector);
            }

            //fire event
            if (ReadPresetGroupsEvent != null)
            {
                ReadPresetGroupsEvent(resultsArray);
            }
        }

        /// <summary>
        /// Retrieves all the links that are associated with the specified preset.
        /// </summary>
        /// <param name="preset">The preset whos links you want to get.</param>
        private void ReadPresetLinks(Preset preset)
        {
            //get all of the DB links in the preset (and link type)
            String sql =
            @"
                SELECT lip.LinkInPresetID, lip.LinkID, lip.Active, lip.WorkingActive, l.ControlTypeID
                FROM LinkInPreset lip, Link l
                WHERE PresetID = " + preset.presetId.ToString() + " AND l.LinkID = lip.LinkID;";

            //read the DB links that are in the preset. Create PresetLinks data from this
            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Preset.PresetLink presetLink = new Preset.PresetLink();
                presetLink.action = Preset.PresetLink.PresetLinkAction.CREATE_OR_DONT_MODIFY;
                // Active is compared as text against "0". Any other value, including NULL, reads
                // as active.
                presetLink.Active = Convert.ToString(row["Active"]) == "0" ? false : true;
                presetLink.linkId = Convert.ToUInt32(row["LinkID"]);
                // The type id is cast to the enum without a range check, so an unknown id is kept
                // as an unnamed enum value.
                presetLink.linkType = (Link.LinkType)(int)Convert.ToUInt32(row["ControlTypeID"]);

                preset.presetLinks.Add(presetLink);
            }
        }

        /// <summary>
        /// Retrieves all the blocks that are associated with the specified preset.
        /// </summary>
        /// <param name="preset">The preset whos blocks you want to get.</param>
        private void ReadPresetBlocks(Preset preset)
        {
            //get the block IDs for every DB block in the preset
            String sql =
            @"
                SELECT DISTINCT BlockID 
                FROM PresetParameter
                WHERE PresetID = " + preset.presetId.ToString() + ";";

            //read all DB block ids that are in this preset. Create Block data for them
            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Preset.PresetBlock presetBlock = new Preset.PresetBlock();
                presetBlock.action = Preset.PresetBlock.PresetBlockAction.CREATE_OR_DONT_MODIFY;
                presetBlock.blockId = Convert.ToUInt32((row["BlockID"]));

                preset.presetBlocks.Add(presetBlock);
            }
        }

        /// <summary>
        /// Control membership is derived from PresetControlParameter rows, so a control appears
        /// once here only after AddControlToPreset has created its rows. DISTINCT collapses its
        /// many parameters to one id.
        /// </summary>
        private void ReadPresetControls(Preset preset)
        {
            //get the control IDs for every DB control in the preset
            String sql =
            @"
                SELECT DISTINCT cp.ControlID
                FROM ControlParameter cp, PresetControlParameter pcp
                WHERE cp.ControlParameterID = pcp.ControlParameterID
                AND pcp.PresetID = " + preset.presetId.ToString() + ";";

            //read all DB control ids that are in this preset and add them to the preset
            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                UInt32 controlId = Convert.ToUInt32(row["ControlID"]);
                preset.presetControlIds.Add(controlId);
            }
        }

        /// <summary>
        /// Gets a preset parameter's current working value.
        /// </summary>
        /// <param name="presetId">The id of the preset in which we want to query for the parameter</param>
        /// <param name="parameterId">The parameter id of the parameter we want to query for</param>
        public String ReadParameterValueFromPreset(UInt32 presetId, UInt32 parameterId)
        {
            String value = "";

            //query to get the parameter's value from preset parameter table
            String sql = "SELECT Value FROM PresetParameter WHERE PresetID = " + presetId.ToString() + " AND ParameterID = " + parameterId.ToString() + ";";
            object resultObj = readScalar(sql);
            // A direct cast. A Value that does not come back as a string object, such as an
            // integer or DBNull, throws InvalidCastException.
            value = (String)resultObj;

            return value;
        }

        /// <summary>
        /// Updates the current value of the preset parameter.
        /// </summary>
        /// <param name="presetID">The preset containing the specified parameter.</param>
        /// <param name="parameterID">The ID of the parameter to update.</param>
        /// <param name="value">The new value of the preset parameter.</param>
        public String UpdatePresetParameterValue(UInt32 presetID, UInt32 parameterID, String value)
        {
            // Value and WorkingValue are set together, so the working copy matches the stored
            // value after this call.
            String sql = @"UPDATE PresetParameter SET Value = '" + EscapeSqlText(value) + "', WorkingValue = '" + EscapeSqlText(value) + "' WHERE PresetID = " + presetID.ToString() + " AND ParameterID = " + parameterID.ToString() + ";";
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// checks the presetParameter table for the max value of the given parameter in any preset.
        /// </summary>
        /// <returns> Returns the max value of the given parameter in presetParameter table</returns>
        public float GetMaxValueInPresets(UInt32 parameterId)
        {

            // Starting from 0 means the result is never negative. With no rows, or only negative
            // values (e.g. -3 and -1), it returns 0.
            float parameterMax = 0f;

            //get the parameter max value if it exists in a preset
            String sql = "SELECT Value\r\n" +
                           "FROM PresetParameter \r\n" +
                           "WHERE ParameterID = " + parameterId.ToString() + ";";

            DataRowCollection rows = readData(sql);

            //find the max of the values in the presetParams table if any
            foreach (DataRow row in rows)
            {
                // Convert.ToSingle parses text with the current culture, and a NULL Value throws
                // InvalidCastException.
                float presetMax = Convert.ToSingle(row["Value"]);
                //check if current presetParameter value is higher than the previous max
                if (presetMax > parameterMax)
                {
                    parameterMax = presetMax;
                }
            }

            //scratchpad values
            sql = "SELECT pp.WorkingValue\r\n" +
                            "FROM PresetParameter pp, Preset p\r\n" +
                            "WHERE ParameterID = " + parameterId.ToString() + "\r\n" +
                            "AND p.PresetID = pp.PresetID\r\n" +
                            "AND (p.Scratchpad like 'true' OR p.Scratchpad = 1);";

            rows = readData(sql);

            //find the max of the values in the scratchpads of all presets if any
            foreach (DataRow row in rows)
            {
                float scratchMax = Convert.ToSingle(row["WorkingValue"]);
                //check if current preset's scratchpad value  is higher than the previous max
                if (scratchMax > parameterMax)
                {
                    parameterMax = scratchMax;
                }
            }

            return parameterMax;
        }

        /// <summary>
        /// returns true if the string param is a preset name that exists in the DB
        /// </summary>
        /// <param name="name"> must be a string</param>
        public bool PresetNameExists(String name)
        {
            // Only the argument is trimmed, and = uses SQLite's case-sensitive default comparison.
            // So "Preset" and "preset " (trimmed) match, but "preset" and "Preset" do not. A null
            // name throws on Trim.
            String sql =
                @"
                SELECT Name
                FROM Preset
                WHERE Name = '" + EscapeSqlText(name.Trim()) + "';";

            DataRowCollection rows = readData(sql);
            if (rows.Count > 0)
            {
                return true;
            }
            return false;
        }//end PresetNameExists

        /// <summary>
        /// Checks if the name of an existing preset exactly matches the name the user specified
        /// Returns a name given a base preset name.
        /// </summary>
        /// <param name="name">A name to base the uniquification off of.</param>
        /// <param name="autoAppend">If false, does not append " (1)" to the string, 
        /// and instead returns the string passed in as unique.</param>
        /// <returns>A unique preset name.</returns>
        public String UniquifyPresetName(String name, bool autoAppend = true)
        {
            // LIKE '%name%' only narrows the candidate set. It is case-insensitive for ASCII, and
            // % or _ in the name act as wildcards. The exact collision test is the case-sensitive
            // ArrayList.Contains below, so over-matching here only adds candidates.
            String sql =
                 @"
                SELECT Name
                FROM Preset
                WHERE Name LIKE '%" + EscapeSqlText(name) + "%';";

            DataRowCollection rows = readData(sql);
            ArrayList presetList = new ArrayList();
            foreach (DataRow rowData in rows)
            {
                presetList.Add(Convert.ToString(rowData[0]));
            }

            String defaultName = name;
            //start the uniquifying with " (1)" post-fix.
            //Calls to these calls assume that they'll always get a name back
            //that doesn't already conflict with a database entry
            if (autoAppend)
            {
                defaultName += " (1)";
            }
            if (presetList.Count == 0)
            {
                return defaultName;
            }

            // When autoAppend is false and the name is free, the name is returned unchanged. When
            // it is taken, numbering starts at (1).
            if (!presetList.Contains(defaultName))
            {
                return defaultName;
            }

            //uniquify it
            String potentialName = name;
            // The bound of Count + 1 guarantees a break. The list holds at most Count names, so at
            // least one of the Count + 1 candidates is free. Example: with "Preset (1)" and
            // "Preset (2)" taken, Count is 2, so it tries (1), (2), (3) and returns "Preset (3)".
            for (int i = 1; i <= presetList.Count + 1; ++i)
            {
                potentialName = name + " (" + i.ToString() + ")";
                if (!presetList.Contains(potentialName))
                {
                    break;
                }
            }//end for i

            return potentialName;

        }//end UniquifyPresetName

        /// <summary>
        /// Uniquifies the given name by searching for colliding names in the db.
        /// </summary>
        /// <param name="name">The name to uniquify, such as 'Preset'.</param>
        /// <param name="autoAppendSuffix">If true, automatically appends a suffix like ' (1)' to the end of the specified name. 
        /// If false and the name specified is unique, then appending a suffix is overridden.</param>
        /// <returns>An alternate preset name that is guaranteed not to collides.</returns>
        public String UniquifyPresetGroupName(String name, bool autoAppendSuffix)
        {
            String sql =
                @"
                SELECT Name
                FROM PresetGroup
                WHERE Name LIKE '%" + EscapeSqlText(name) + "%';";

            DataRowCollection rows = readData(sql);
            ArrayList namesList = new ArrayList();
            foreach (DataRow rowData in rows)
            {
                namesList.Add(Convert.ToString(rowData[0]));
            }

            String defaultName = name;
            //start the uniquifying with " (1)" post-fix.
            //Calls to these calls assume that they'll always get a name back
            //that doesn't already conflict with a database entry
            if (autoAppendSuffix)
            {
                defaultName += " (1)";
            }

            if (namesList.Count == 0)
            {
                return defaultName;
            }

            if (!namesList.Contains(defaultName))
            {
                return defaultName;
            }

            //uniquify it
            String potentialName = name;
            // Same bound as UniquifyPresetName: Count + 1 candidates against at most Count names
            // always yields a free one.
            for (int i = 1; i <= namesList.Count + 1; ++i)
            {
                potentialName = name + " (" + i.ToString() + ")";
                if (!namesList.Contains(potentialName))
                {
                    break;
                }
            }//end for i

            return potentialName;

        }//end UniquifyPresetGroupName()

        /// <summary>
        /// Creates an new empty preset selector in the database and returns an PresetGroup object
        /// </summary>
        /// <returns>A PresetGroup object containing the ID of the preset selector that was created</returns>
        public PresetGroup CreatePresetGroup(UInt32 roomProcessorID)
        {
            PresetGroup presetSelector = new PresetGroup();
            presetSelector.presetGroupAction = PresetGroup.PresetGroupAction.CREATE_OR_DONT_MODIFY;
            presetSelector.name = UniquifyPresetGroupName("Preset Selector", true);
            presetSelector.presetGroupId = getNextIndex("PresetGroup");
            presetSelector.noSelectionEnabled = false;
            presetSelector.activeLinkId = 0;
            presetSelector.roomProcId = roomProcessorID;

            // The literal zeros for NoSelection, ActiveLinkID and SelectedIndex must stay in step
            // with the fields set above.
            presetSelector.sql = @"INSERT INTO PresetGroup (PresetGroupID, Name, NoSelection, ActiveLinkID, SelectedIndex, RoomProcessorID) VALUES (" + presetSelector.presetGroupId.ToString() + ", '" + presetSelector.name.ToString() + "', 0, 0, 0, " + roomProcessorID.ToString() + ");";
            ExecuteSQL(presetSelector.sql);

            return presetSelector;
        }

        /// <summary>
        /// Creates a new preset of the specified type.
        /// Updates the db to reflect the new preset.
        /// </summary>
        /// <param name="presetType">The desired type of the new preset.</param>
        /// <param name="groupID">The ID of the PresetGroup that the new Preset will belong to (optional).</param>
        /// <param name="sequence">The position of the new preset within the list of presets (optional).</param>
        /// <returns>A Preset object containing the ID of the preset that was created.</returns>
        public Preset CreatePreset(Preset.PresetType presetType, UInt32 groupID = 0, int sequence = 0, UInt32 roomProcessorID = 0, bool readOnly = false, bool roomControl = false)
        {
            Preset preset = new Preset();
            preset.action = Preset.PresetAction.CREATE;
            preset.autoGenerated = false;

            String baseName;

            // Room control takes precedence over read-only for the base name.
            if (roomControl)
            {
                baseName = "Room Control";
            }
            else if (readOnly)
            {
                baseName = "Room";
            }
            else
            {
                baseName = "Preset";
            }

            preset.name = UniquifyPresetName(baseName, true);

            preset.presetId = getNextIndex("Preset");
            // Priority 1 is given only to read-only presets that are not room control.
            if (readOnly && !roomControl)
            {
                preset.priority = 1;
            }
            else
            {
                preset.priority = 0;
            }
            preset.previousPriority = 0;
            preset.scratchpadEnabled = false;
            preset.type = presetType;
            preset.priorityActiveLinkId = 0;
            preset.presetGroupId = groupID;
            preset.sequence = sequence;
            preset.roomProcId = roomProcessorID;
            preset.readOnly = readOnly;
            preset.roomControl = roomControl;
            // Scratchpad is written as bool.ToString(), so 'False', which ReadPresets reads back
            // as false. All three active-link columns take priorityActiveLinkId, which is 0 here.
            // RoomControl and ReadOnly go in as 1 or 0 so Convert.ToBoolean can read them back.
            preset.sql = "INSERT INTO Preset (PresetID, PresetTypeID, PresetGroupID, Name, Priority, Sequence, Scratchpad, PriorityActiveLinkID, SPEnabledActiveLinkID, SPResetActiveLinkID, RoomControl, RoomProcessorID, ReadOnly, PreviousPriority) " +
                         "VALUES (" + preset.presetId.ToString() + ", " + Convert.ToUInt32(preset.type).ToString() + ", " + groupID.ToString() + ", '" + preset.name.ToString() + "', " + preset.priority.ToString() +
                         ", " + sequence.ToString() + ", '" + preset.scratchpadEnabled.ToString() + "', " + preset.priorityActiveLinkId.ToString() + ", " + preset.priorityActiveLinkId.ToString() + ", " + preset.priorityActiveLinkId.ToString() + ", " + (preset.roomControl ? 1 : 0) + ", " + preset.roomProcId.ToString() + ", " + (preset.readOnly ? 1 : 0) + ", " + preset.previousPriority.ToString() + ");";
            ExecuteSQL(preset.sql);

            return preset;
        }

        /// <summary>
        /// Adds all the parameters of a block to the specified preset.
        /// Updates the DB to reflect the change.
        /// </summary>
        /// <param name="blockID">The parameters of the block with this ID should be added to the preset.</param>
        /// <param name="presetID">The parameters should be added to the preset with this ID.</param>
        public String AddParameterToPreset(UInt32 blockID, UInt32[] parameterIDs, UInt32 presetID)
        {
            String sql = "";
            StringBuilder paramIdBuilder = new StringBuilder();
            // parameterIDs must hold at least one id. Index 0 is read unconditionally, so an empty
            // array throws IndexOutOfRangeException.
            paramIdBuilder.Append(parameterIDs[0].ToString());
            for (int i = 1; i < parameterIDs.Length; i++)
            {
                paramIdBuilder.Append(", ");
                paramIdBuilder.Append(parameterIDs[i]);
            }

            // Fetch the pre-existing parameter
            sql = "SELECT PresetParameterID FROM PresetParameter WHERE PresetID = " + presetID.ToString()
                + " AND ParameterID IN (" + paramIdBuilder.ToString() + ");";
            // Only whether any of the parameters already exists in the preset matters here. It
            // picks REPLACE over a plain INSERT. Example: with two ids and only one already
            // present, the REPLACE branch refreshes that one and adds the other.
            object obj = readScalar(sql);

            if (obj != null)
            {
                // In rare cases, we may only have one preset parameter out of a desired set of two. In this case
                // we want to selectively replace the one existing parameter rather than all two.
                UInt32 presetParameterID = Convert.ToUInt32(obj);
                // This REPLACE keeps each existing PresetParameterID through the correlated
                // subselect. For a parameter not yet in the preset the subselect yields NULL, so
                // only the missing rows get new ids. Both the stored and working sets are reset
                // from Parameter.WorkingValue, Min, Max and OffAtMin.
                sql = @"REPLACE INTO PresetParameter (PresetParameterID, PresetID, ParameterID, Value, Min, Max, OffAtMin, WorkingValue, WMin, WMax, WOffAtMin, BlockID)
                            SELECT (SELECT pp.PresetParameterID FROM PresetParameter pp WHERE pp.PresetID = " + presetID.ToString() + " AND pp.ParameterID = p.ParameterID), " + presetID.ToString()
                    + @", p.ParameterID, p.WorkingValue, p.Min, p.Max, p.OffAtMin, p.WorkingValue, p.Min, p.Max, p.OffAtMin, " + blockID.ToString()
                    + @"
                            FROM Parameter p, ParameterType pt
                            WHERE p.ParameterID IN (" + paramIdBuilder + @")
                            AND pt.ParameterTypeID = p.ParameterTypeID;";
            }
            else
            {
                // Reached only when none of the parameters is in the preset yet. Unlike the
                // REPLACE branch, this one does not join ParameterType.
                sql = "INSERT INTO PresetParameter (PresetID, ParameterID, Value, Min, Max, OffAtMin, WorkingValue, WMin, WMax, WOffAtMin, BlockID) SELECT "
                    + presetID.ToString() + ", ParameterID, WorkingValue, Min, Max, OffAtMin, WorkingValue, Min, Max, OffAtMin, " +
                blockID.ToString() + " FROM Parameter WHERE ParameterID IN (" + paramIdBuilder + ");\n";
            }
            ExecuteSQL(sql);

            return sql;
        }// end AddParameterToPreset

        /// <summary>
        /// Adds all ECM (Parameter Group) parameters to the specified preset.
        /// Updates the DB to reflect the change.
        /// </summary>     
        /// <param name="presetID">The parameters should be added to the preset with this ID.</param>
        public String AddECMParametersToPreset(UInt32 blockID, UInt32 presetID)
        {
            // Adds every parameter of the block's groups whose type has ParameterIndexTypeID 2,
            // minus the listed type ids. No existing-row check is made here, unlike
            // AddPresetParameters.
            String sql =
                @"INSERT INTO PresetParameter (PresetID, ParameterID, Value, Min, Max, OffAtMin, WorkingValue, WMin, WMax, WOffAtMin, BlockID)
                        SELECT " + presetID.ToString() + @", p.ParameterID, p.WorkingValue, p.Min, p.Max, p.OffAtMin, p.WorkingValue, p.Min, p.Max, p.OffAtMin, pg.BlockID
                        FROM Parameter p, ParameterGroup pg, ParameterType pt
                        WHERE pg.BlockID = " + blockID.ToString() + @"
                        AND p.ParameterGroupID = pg.ParameterGroupID
                        AND pt.ParameterTypeID = p.ParameterTypeID
                        AND pt.ParameterIndexTypeID = 2
                        AND p.ParameterTypeID NOT IN (564, 569, 590, 626, 630, 631, 632);";
            ExecuteSQL(sql);

            return sql;
        }// end AddECMParametersToPreset

        /// <summary>
        /// Adds the specified room control parameter, blockID.
        /// </summary>
        public String AddRoomControlParameterToPreset(UInt32 blockID, UInt32 parameterID, UInt32 presetID, Int32 value)
        {
            // Min, Max and OffAtMin are fixed to '0', '5' and '0' for both the stored and the
            // working set. The value is stored as text and is not clamped to that range.
            String sql = "INSERT INTO PresetParameter (PresetID, ParameterID, Value, Min, Max, OffAtMin, WorkingValue, WMin, WMax, WOffAtMin, BlockID)\n" +
                         "VALUES (" + presetID.ToString() + ", " + parameterID.ToString() + ", '" + value.ToString() +
                         "', '0', '5', '0', '" + value.ToString() + "', '0', '5', '0', " + blockID.ToString() + ");";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Adds the specified paging zone to the preset.
        /// </summary>
        public String AddPresetPagingZone(UInt32 PresetID, UInt32 pagingZoneID, UInt32 activeParameterID, UInt32 pageIndexParameterID)
        {
            UInt32 presetPagingZoneID = getNextIndex("PresetPagingZone");

            String sql = @"INSERT INTO PresetPagingZone (PresetPagingZoneID, PresetID, PagingZoneID, ActiveParameterID, PageIndexParameterID)
                           VALUES (" + presetPagingZoneID.ToString() + ", " + PresetID.ToString() + ", " + pagingZoneID.ToString() + ", " + activeParameterID.ToString() + ", " + pageIndexParameterID.ToString() + ");";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Removes the block with the specified id from the preset.
        /// </summary>
        /// <param name="blockID">The unique id of the block that will be removed from the preset.</param>
        /// <param name="presetID">The unique id of the preset from which the block will be removed.</param>
        public String RemoveBlockFromPreset(UInt32 blockID, UInt32 presetID)
        {
            // Block membership is only the PresetParameter rows (see ReadPresetBlocks), so
            // deleting them removes the block from the preset.
            String sql =
                @"DELETE FROM PresetParameter
                            WHERE PresetID = " + presetID.ToString() + @"
                            AND BlockID = " + blockID.ToString() + ";";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Adds all the control parameters of the specified control to the preset.
        /// </summary>
        /// <param name="controlMsg">The control to add.</param>
        /// <param name="presetID">ID of the preset to add.</param>
        public String AddControlToPreset(Device.Control controlMsg, UInt32 presetID)
        {
            String sql = "";
            // Initial Value and WorkingValue come from PeripheralParameter. The inner join leaves
            // out control parameters with no matching peripheral parameter, and
            // ControlParameterTypeID 2 is excluded.
            sql = @"INSERT INTO PresetControlParameter (PresetID, ControlParameterID, Value, WorkingValue)
                        SELECT " + presetID.ToString() + @", cp.ControlParameterID, pp.Value, pp.Value
                        FROM ControlParameter cp, PeripheralParameter pp
                        WHERE cp.ControlID = " + controlMsg.controlId.ToString() + @"
                        AND pp.PeripheralParameterID = cp.PeripheralParameterID
                        AND cp.ControlParameterTypeID <> 2;";
            ExecuteSQL(sql);

            return sql;
        } // end AddControlToPreset

        /// <summary>
        /// Removes all the control parameters of the specified control from the preset.
        /// </summary>
        /// <param name="controlID">ID of the control to remove.</param>
        /// <param name="presetID">ID of the preset to remove.</param>
        public String RemoveControlFromPreset(UInt32 controlID, UInt32 presetID)
        {
            String sql =
                @"DELETE FROM  PresetControlParameter
                            WHERE PresetID = " + presetID.ToString() + @"
                            AND ControlParameterID in (
                                  SELECT cp.ControlParameterID
                                  FROM ControlParameter cp
                                  WHERE cp.ControlID = " + controlID.ToString() + ");";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Adds the link with the specified id to the preset.
        /// </summary>
        /// <param name="linkMsg">The link to add.</param>
        /// <param name="presetID">The id of the preset</param>
        public String AddLinkToPreset(Link linkMsg, UInt32 presetID)
        {
            String activeStr = linkMsg.active ? "1" : "0";
            // Active and WorkingActive start equal and are stored as integers 1 or 0, which
            // ReadPresetLinks reads back by comparing the text to "0".
            String sql = "INSERT INTO LinkInPreset (PresetID, LinkID, Active, WorkingActive)" +
                         "VALUES (" + presetID.ToString() + ", " + linkMsg.controlLinkId.ToString() + ", " + activeStr + ", " + activeStr + ");";
            ExecuteSQL(sql);

            return sql;
        } // end AddLinkToPreset

        /// <summary>
        /// Removes the link from the specified preset.
        /// </summary>
        /// <param name="linkID">ID of the link to remove.</param>
        /// <param name="presetID">ID of the preset to remove.</param>
        public String RemoveLinkFromPreset(UInt32 linkID, UInt32 presetID)
        {
            String sql =
                @"DELETE FROM  LinkInPreset WHERE PresetID = " + presetID.ToString() + @"
                            AND LinkID = " + linkID.ToString() + ";";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Updates the properties of an existing preset in the db.
        /// </summary>
        public String UpdatePreset(Preset preset)
        {
            // Scratchpad is stored as 'True' or 'False' text. Priority, ReadOnly, RoomControl,
            // RoomProcessorID and the active-link ids are left unchanged by this update.
            String sql = @"UPDATE Preset SET Name = '" + EscapeSqlText(preset.name) + @"', Scratchpad = '" + preset.scratchpadEnabled
            + @"', Sequence = " + preset.sequence.ToString() + ", PresetTypeID = "
            + ((Int32)preset.type).ToString()
            + ", PresetGroupID = " + preset.presetGroupId.ToString()
            + " WHERE PresetID = " + preset.presetId.ToString() + ";";
            ExecuteSQL(sql);

            return sql;
        } // end UpdatePreset

        /// <summary>
        /// Updates the current values of the blocks in the specified preset.
        /// </summary>
        /// <param name="preset">The preset that contains the blocks whos values need to be updated.</param>
        /// <param name="blocks">The blocks that have updated values.</param>
        public String UpdatePresetBlocks(Preset preset, Block[] blocks)
        {
            // An empty blocks array leaves blockIDs empty, and a null array throws.
            StringBuilder blockIDs = new StringBuilder();
            String sql = "";

            //build up a list of blocks 
            for (int j = 0; j < blocks.LongLength; ++j)
            {
                Block b = blocks[j];
                blockIDs.Append(b.blockId);
                if (j < blocks.LongLength - 1)
                {
                    blockIDs.Append(", ");
                }
            }//END build up list of block ids

            //update the values of the parameters in the blocks
            sql = @"REPLACE INTO PresetParameter (PresetParameterID, PresetID, ParameterID, Value, Min, Max, OffAtMin, WorkingValue, WMin, WMax, WOffAtMin, BlockID)
                    SELECT pp.PresetParameterID, pp.PresetID, p.ParameterID, p.WorkingValue, p.Min, p.Max, p.OffAtMin, p.WorkingValue, p.Min, p.Max, p.OffAtMin, pp.BlockID
                    FROM PresetParameter pp, Parameter p
                    WHERE pp.BlockID IN (" + blockIDs.ToString() + @")
                    AND pp.ParameterID = p.ParameterID
                    AND pp.PresetID = " + preset.presetId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }// end UpdatePresetBlocks

        /// <summary>
        /// Updates the current values of the control parameters in the specified preset.
        /// </summary>
        /// <param name="preset">The preset that contains the control parameters whos values need to be updated.</param>
        /// <param name="controls">The controls that have updated param values.</param>
        public String UpdatePresetControls(Preset preset, Device.Control[] controls)
        {
            String sql = "";
            for (int j = 0; j < controls.Length; ++j)
            {
                Device.Control c = controls[j];
                foreach (Device.ControlParameter paramMsg in c.controlParameters)
                {
                    // Parameters with no peripheral parameter are skipped. If none qualify, the
                    // batch passed to ExecuteSQL is an empty string.
                    if (paramMsg.peripheralParameterId != 0)
                    {
                        sql += "UPDATE PresetControlParameter SET Value = '" + EscapeSqlText(paramMsg.value) + "', WorkingValue = '" + EscapeSqlText(paramMsg.value) + "' WHERE PresetID = " + preset.presetId.ToString() + " AND ControlParameterID = " + paramMsg.controlParameterId.ToString() + ";";
                    }
                }
            }
            ExecuteSQL(sql);

            return sql;
        }// end UpdatePresetControls

        /// <summary>
        /// Updates wether or not the links are on or off when this preset is actives.
        /// </summary>
        /// <param name="preset">The preset that contains the links that need to be updated.</param>
        /// <param name="links">The links whos active state needs to be updated.</param>
        public String UpdatePresetLinks(Preset preset, Link[] links, ArrayList linkActives)
        {
            String sql = "";

            for (int j = 0; j < links.Length; ++j)
            {
                Link link = links[j];
                // linkActives is parallel to links by index. It needs at least links.Length
                // entries, each a boxed Boolean, or the cast or index throws.
                String active = ((Boolean)linkActives[j]) == false ? "0" : "1";

                sql += "UPDATE LinkInPreset SET Active = " + active
                        + ", WorkingActive = " + active
                        + " WHERE PresetID = " + preset.presetId.ToString()
                        + " AND LinkID = " + link.controlLinkId.ToString() + ";";
            }

            ExecuteSQL(sql);

            return sql;
        }// end UpdatePresetLinks

        /// <summary>
        /// Updates a preset selector.
        /// </summary>
        /// <param name="presetGroup">The preset selector to update.</param>
        public String UpdatePresetSelector(PresetGroup presetGroup)
        {
            String noSelectionStr = presetGroup.noSelectionEnabled ? "1" : "0";
            // SelectedIndex and RoomProcessorID are not touched by this update.
            String sql = "UPDATE PresetGroup SET Name = '" + EscapeSqlText(presetGroup.name) + "', NoSelection = " + noSelectionStr + ", ActiveLinkID = " + presetGroup.activeLinkId.ToString()
                     + " WHERE PresetGroupID = " + presetGroup.presetGroupId.ToString() + ";";
            ExecuteSQL(sql);

            return sql;
        }// end UpdatePresetSelector

        /// <summary>
        /// Updates the max value of this parameter in presets
        /// </summary>
        public String UpdatePresetParameterMax(Parameter p, ref UInt32[] presetIDs)
        {
            //update any presets with this parameter
            String sql = "UPDATE PresetParameter SET Max = '" + EscapeSqlText(p.max) + "', WMax = '" + EscapeSqlText(p.max) + "' WHERE ParameterID = " + p.parameterId.ToString() + ";";
            // Changes Max and WMax in every preset that holds this parameter, not in a single
            // preset.
            ExecuteSQL(sql);

            //get the parameters for each preset it has been updated in and send it back
            String selectSql = "SELECT PresetID FROM PresetParameter WHERE ParameterID = " + p.parameterId.ToString() + ";";
            DataRowCollection rows = readData(selectSql);
            // The caller's array is replaced. There is no DISTINCT, so a preset holding the
            // parameter in more than one row appears more than once.
            presetIDs = new UInt32[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                presetIDs[i] = Convert.ToUInt32(rows[i]["PresetID"]);
            }

            return sql;
        }

        /// <summary>
        /// Adds the parameters of a block to a set of presets
        /// </summary>
        /// <param name="blockID">the Block ID whose parameters will be added</param>
        /// <param name="presetIDs">the list of Preset IDs that the parameters will be added to</param>
        public String AddPresetParameters(uint blockID, ArrayList presetIDs)
        {
            // presetIDs must hold at least one entry. Index 0 is read unconditionally.
            StringBuilder presetIDStr = new StringBuilder();
            presetIDStr.Append(presetIDs[0]);
            for (int i = 1; i < presetIDs.Count; ++i)
            {
                presetIDStr.Append(",");
                presetIDStr.Append(presetIDs[i]);
            }

            // The NOT IN subquery skips any parameter of this block that already appears in any
            // preset, not just in the target presets. So a parameter already held by one preset is
            // not added to any of them. The CROSS JOIN yields one row per target preset per
            // remaining parameter.
            String sql = @"INSERT INTO PresetParameter (PresetID, ParameterID, Value, Min, Max, OffAtMin, WorkingValue, WMin, WMax, WOffAtMin, BlockID)
                            SELECT pr.PresetID, p.ParameterID, p.WorkingValue, p.Min, p.Max, p.OffAtMin, p.WorkingValue, p.Min, p.Max, p.OffAtMin, pg.BlockID
                            FROM Preset pr CROSS JOIN ParameterGroup pg, Parameter p, ParameterType pt
                            WHERE pr.PresetID IN (" + presetIDStr.ToString() + @")
                            AND pg.BlockID = " + blockID.ToString() + @"
                            AND p.ParameterGroupID = pg.ParameterGroupID
                            AND p.ParameterTypeID NOT IN (630, 631, 632)
                            AND p.parameterid NOT IN (SELECT DISTINCT pp.ParameterID FROM PresetParameter pp, Parameter p, ParameterGroup pg WHERE pg.BlockID = " + blockID.ToString() + @" AND p.ParameterGroupID = pg.ParameterGroupID AND pp.ParameterID = p.ParameterID)
                            AND pt.parametertypeid = p.parametertypeid
                            AND (pt.groupingRuleID = 2 OR pt.groupingRuleID = 3 OR pt.groupingRuleID = 6 OR pt.groupingRuleID = 7 OR pt.groupingRuleID = 11 OR pt.groupingRuleID = 12 OR pt.groupingRuleID = 13);";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Deletes the specified preset group from the database.
        /// </summary>
        /// <param name="presetGroup">The preset group to delete.</param>
        /// <returns>The executed SQL.</returns>
        public String DeletePresetGroup(PresetGroup presetGroup)
        {
            // Only the PresetGroup row is removed. Presets keep their PresetGroupID.
            String sql = "DELETE FROM PresetGroup WHERE PresetGroupID = " + presetGroup.presetGroupId.ToString() + ";";
            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Deletes the preset from the database along with everything in it. 
        /// Definiton of a preset in the context of this question is
        /// the presetID, PresetType, Name, Priority, Sequence, and
        /// ScratchPad value for a particular preset.
        /// </summary>
        public String DeletePreset(Preset preset)
        {
            //this a higher order command that deletes a preset
            String sql =
                @"DELETE FROM Preset WHERE PresetID = " + preset.presetId.ToString() + @";
                          DELETE FROM PresetPagingZone WHERE PresetID = " + preset.presetId.ToString() + @";
                          DELETE FROM PresetScene WHERE PresetID = " + preset.presetId.ToString() + @";
                          DELETE FROM LinkInPreset WHERE PresetID = " + preset.presetId.ToString() + @";
                          DELETE FROM PresetInLink WHERE PresetID = " + preset.presetId.ToString() + @";
                          DELETE FROM PresetParameter WHERE PresetID = " + preset.presetId.ToString() + @";
                          DELETE FROM PresetControlParameter WHERE PresetID = " + preset.presetId.ToString() + @";";
            // Every table keyed by PresetID is cleared in one batch. A new table holding
            // per-preset rows must be added to this list, or its rows outlive the preset.
            ExecuteSQL(sql);

            return sql;
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so that text can be placed inside a quoted SQL literal.
        /// </summary>
        private static String EscapeSqlText(String text)
        {
            // Doubling quotes turns it's into it''s. A null result concatenates as empty, so
            // callers produce the literal ''.
            return text == null ? null : text.Replace("'", "''");
        }

    }//end class
}//end namespace
