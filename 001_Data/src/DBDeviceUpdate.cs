/*
 * Builds SQL text for controls, control parameters, control selections, devices, peripherals,
 * peripheral parameters and diagram blocks, and most methods run that text through ExecuteSQL and
 * return it to the caller. New row IDs come from getNextIndex, which is called before each INSERT
 * is built. The ID is written onto the message object passed in, so the in-memory model and the
 * database rows carry the same keys. Several methods join more than one statement into a single
 * string and run them in one ExecuteSQL call. GetPeriphParamUpdate, clearPeriphParamListItems and
 * the private UpdateControlParameterMessages only build text, which another method then runs.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data.Common;
using System.Data;
using System.Globalization;



namespace Elsalix.Rooster.Data {
    /// <summary>
    /// This manager interface and iplementation should wrap all SQL access to the underlying Data
    /// and should make Elsalix-specific queries for use by Diagram or other msgspeak-sourced udpates.
    /// The organization of code should likewise follow Elsalix-centric naming and concepts so
    /// that swapping the underlying data store is possible.
    /// </summary>

    public partial class DBManager {

        //Creates a new ControlParameter in the Data with the requested ControlParameter's data
        //and adds it to the Control Parameter tree.
        public string CreateControlParams(ref Elsalix.common.messages.model.Device.Control control, uint enabledPPId, uint labelPPId, uint valuePPId) 
        {
            // sql gathers each INSERT after it has run, so the caller gets back all three
            // statements in the order Label, Enabled, value.
            string sql = "";
            string sql_1; //we reuse this in all these spots for the string

            // add label controlParameter
            Elsalix.common.messages.model.Device.ControlParameter cp = new Elsalix.common.messages.model.Device.ControlParameter();
            // Each parameter gets its own getNextIndex call, and its INSERT runs before the next
            // ID is requested.
            cp.controlParameterId = getNextIndex("ControlParameter");
            cp.controlId = control.controlId;
            // The Label parameter is typed as Name, points at labelPPId, is not controllable and
            // has controlTypeId 0.
            cp.controlParameterTypeId = (uint)Elsalix.common.constants.Device.ControlParameterType.Name;
            cp.peripheralParameterId = labelPPId;
            cp.name = "Label";
            cp.controllable = false;
            cp.controlTypeId = 0;
            // control is passed by ref, but only its controlParameters list changes; the three new
            // parameters go after any entries already there.
            control.controlParameters.Add(cp);

            // Only four columns are stored. name, controllable and controlTypeId exist only on the
            // in-memory parameter.
            sql_1 = "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cp.controlParameterId + ", " + cp.controlId + ", " + cp.controlParameterTypeId +
            ", " + cp.peripheralParameterId + ");";

            ExecuteSQL(sql_1);
            sql += sql_1;

            // add enabled controlParameter
            cp = new Elsalix.common.messages.model.Device.ControlParameter();
            cp.controlParameterId = getNextIndex("ControlParameter");
            cp.controlId = control.controlId;
            // The Enabled parameter always uses the Boolean control type and is tied to
            // enabledPPId.
            cp.controlParameterTypeId = (uint)Elsalix.common.constants.Device.ControlParameterType.Enabled;
            cp.peripheralParameterId = enabledPPId;
            cp.name = "Enabled";
            cp.controllable = true;
            cp.controlTypeId = (uint)Elsalix.common.constants.Device.ControlType.Boolean;
            control.controlParameters.Add(cp);

            sql_1 = "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cp.controlParameterId + ", " + cp.controlId + ", " + cp.controlParameterTypeId +
            ", " + cp.peripheralParameterId + ");";

            ExecuteSQL(sql_1);
            sql += sql_1;

            // add value controlParameter
            cp = new Elsalix.common.messages.model.Device.ControlParameter();
            cp.controlParameterId = getNextIndex("ControlParameter");
            cp.controlId = control.controlId;
            // The value parameter's type ID is the control's own type number, so
            // ControlParameterTypeID and controlTypeId hold the same value.
            cp.controlParameterTypeId = (uint)control.controlType;
            cp.peripheralParameterId = valuePPId;
            cp.controllable = true;
            cp.controlTypeId = control.controlType;
            // Only four control types get a name here. Any other controlType leaves cp.name at the
            // default of a new ControlParameter, and the row is still inserted.
            switch (cp.controlParameterTypeId) {
                case ((uint)Elsalix.common.constants.Device.ControlType.Boolean):
                    cp.name = "BooleanValue";
                    break;
                case ((uint)Elsalix.common.constants.Device.ControlType.Command):
                    cp.name = "CommandValue";
                    break;
                case ((uint)Elsalix.common.constants.Device.ControlType.Selector):
                    cp.name = "SelectorValue";
                    break;
                case ((uint)Elsalix.common.constants.Device.ControlType.Level):
                    cp.name = "LevelValue";
                    break;
            }
            control.controlParameters.Add(cp);

            sql_1 = "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cp.controlParameterId + ", " + cp.controlId + ", " + cp.controlParameterTypeId +
            ", " + cp.peripheralParameterId + ");";

            ExecuteSQL(sql_1);
            sql += sql_1;

            // The returned text is three INSERT statements joined with no separator beyond their
            // own semicolons.
            return sql;
        }

        public String CreateControlParameter(Elsalix.common.messages.model.Device.ControlParameter cpMsg)
        {
            // cpMsg is inserted exactly as given, with no ID allocated here, so the caller must
            // already have set controlParameterId and controlId.
            string sql = "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cpMsg.controlParameterId + ", " + cpMsg.controlId + ", " + cpMsg.controlParameterTypeId +
            ", " + cpMsg.peripheralParameterId + ");";

            ExecuteSQL(sql);
            return sql;
        }

        //Creates a new Control in the Data with the requested Control's data and adds it to the
        //Control tree.
        public string CreateControl(UInt32 deviceControlID, ref Elsalix.common.messages.model.Device.Control control)
        {
            string sql = "";

            // The new ID is written back through ref, so later calls such as CreateControlParams
            // can read control.controlId.
            control.controlId = getNextIndex("Control");

            // @readonly becomes 1 or 0 through Convert.ToInt32. The name goes through
            // EscapeSqlText, and the numeric fields are concatenated as they are.
            sql = "INSERT INTO Control(ControlID, DeviceControlID, ControlTypeID, Grouping, Sequence, ReadOnly, Name) VALUES(" +
            control.controlId + ", " + deviceControlID + ", " + control.controlType + ", " + control.group + ", " +
            control.sequence + ", " + Convert.ToInt32(control.@readonly) + ", '" + EscapeSqlText(control.name) + "');";

            ExecuteSQL(sql);

            return sql;
        }

        //Creates a new ControlSelection with the specified controlID and name, adds it to the
        //Control Selection tree and returns a reference to the new ControlSelection
        public Elsalix.common.messages.model.Device.Control.ControlSelection CreateControlSelection(UInt32 controlID, String name)
        {
            Elsalix.common.messages.model.Device.Control.ControlSelection sel = new Elsalix.common.messages.model.Device.Control.ControlSelection();

            // The new selection's ID is used both on the returned object and in the INSERT, so the
            // two stay in step.
            UInt32 selID = getNextIndex("ControlSelection");
            sel.controlSelectionId = selID;
            sel.name = name;

            // The statement is kept on the returned selection's sql field, not returned as a
            // string, so callers read sel.sql to see what ran.
            sel.sql = "INSERT INTO ControlSelection(ControlSelectionID, ControlID, Name) VALUES(" +
                selID + ", " + controlID + ", '" + EscapeSqlText(name) + "');";

            ExecuteSQL(sel.sql);

            return sel;
        }

        public string UpdateDevice(string notes)
        {
            // This method runs its statement on a command taken directly from _connection, not
            // through ExecuteSQL.
            DbCommand command = _connection.CreateCommand();
            // There is no WHERE clause, so every Configuration row gets the same Notes. Quotes are
            // doubled, so it's becomes 'it''s'. A null notes throws at Replace.
            string sql = @"
				UPDATE Configuration
				SET Notes = '" + notes.Replace("'", "''") + @"';
            ";
            command.CommandText = sql;
            command.ExecuteNonQuery();
            return sql;
        }

        public string UpdateDeviceParentPort(UInt32 deviceId, UInt32 DevicePortID)
        {
            // The result is the same UPDATE that MoveDevice builds; only the whitespace inside the
            // statement differs.
            string sql = "UPDATE Device SET \r\n" +
                         "                           ParentPortID = "
                         + DevicePortID +
                        "\r\n                           WHERE DeviceID = "
                        + deviceId + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string MoveDevice(UInt32 deviceID, UInt32 newPortID)
        {
            // Only ParentPortID changes. The device's other columns and its children are not
            // touched.
            string sql = "UPDATE Device SET ParentPortID = " + newPortID + " WHERE DeviceID = " + deviceID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string MovePeripheral(UInt32 peripheralID, UInt32 net, UInt32 node)
        {
            // Both address parts are overwritten together, so the caller passes both even when
            // only one changes.
            string sql = "UPDATE Peripheral SET AddressNet = " + net + ", AddressNode = " + node + " WHERE PeripheralID = " + peripheralID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string SwapDevices(UInt32 deviceID1, UInt32 portID1, UInt32 deviceID2, UInt32 portID2)
        {
            // Each device takes the other's port. For example, device 7 on port 3 and device 9 on
            // port 5 gives device 7 port 5 and device 9 port 3, so the caller must pass the
            // current ports.
            string sql = "UPDATE Device SET ParentPortID = " + portID2 + " WHERE DeviceID = " + deviceID1 + ";";
            sql += "UPDATE Device SET ParentPortID = " + portID1 + " WHERE DeviceID = " + deviceID2 + ";";

            // Both UPDATEs go to ExecuteSQL as one string.
            ExecuteSQL(sql);
            return sql;
        }

        public string UpdateDeviceName(UInt32 deviceID, string name)
        {
            // Single quotes are doubled instead of using EscapeSqlText. A null name throws at
            // Replace.
            string sql = "UPDATE Device SET Name = '" + name.Replace("'", "''") + "' WHERE DeviceID = " + deviceID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string UpdateControlName(UInt32 controlID, string name)
        {
            // The name is quote-doubled in the same way as UpdateDeviceName. Only the Name column
            // of the one Control row changes.
            string sql = "UPDATE Control SET Name = '" + name.Replace("'", "''") + "' WHERE ControlID = " + controlID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string UpdateAudioPortName(UInt32 audioPortID, string name)
        {
            // Same pattern as the other rename methods, applied to the AudioPort table.
            string sql = "UPDATE AudioPort SET Name = '" + name.Replace("'", "''") + "' WHERE AudioPortID = " + audioPortID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string UpdatePeriphParam(Elsalix.common.messages.model.Device.PeripheralParameter peripheralParameter, string value)
        {
            // The statement comes from GetPeriphParamUpdate and is run here. Callers that batch
            // statements can use the builder alone.
            string sql = GetPeriphParamUpdate(peripheralParameter, value);            

            ExecuteSQL(sql);
            return sql;
        }

        public string ClearPeriphParamBlockParamID(UInt32 periphParamID)
        {
            // Only the ParameterID column of the one row changes; Value is left as it is.
            string sql = "UPDATE PeripheralParameter SET ParameterID = '' WHERE PeripheralParameterID = " + periphParamID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string GetPeriphParamUpdate(Elsalix.common.messages.model.Device.PeripheralParameter peripheralParameter, string value)
        {
            string sql;
            // A null value means only ParameterID is written, and the stored Value keeps whatever
            // it held.
            if (value == null)
            {
                sql = "UPDATE PeripheralParameter SET " +
                      "ParameterID = " + peripheralParameter.parameterId +
                      " WHERE PeripheralParameterID = " + peripheralParameter.peripheralParameterId + ";";

            }
            else if (!peripheralParameter.parameterIdSpecified || peripheralParameter.parameterId == 0)
            {
                // When parameterIdSpecified is false or parameterId is 0, only Value is written,
                // so the stored ParameterID is kept.
                sql = "UPDATE PeripheralParameter SET " +
                      "Value = '" + EscapeSqlText(value) + "'" +
                      " WHERE PeripheralParameterID = " + peripheralParameter.peripheralParameterId + ";";
            }
            else
            {
                // Otherwise both columns are set. For example, value 3 with parameterId 12 gives
                // SET Value = '3', ParameterID = 12.
                sql = "UPDATE PeripheralParameter SET " +
                      "Value = '" + EscapeSqlText(value) + "'" +
                      ", ParameterID = " + peripheralParameter.parameterId +
                      " WHERE PeripheralParameterID = " + peripheralParameter.peripheralParameterId + ";";
            }
            // Nothing is executed here; the caller decides when the text runs.
            return sql;
        }

        public string UpdateControlParam(Elsalix.common.messages.model.Device.ControlParameter controlParameter)
        {
            // Only the type and the peripheral parameter link are rewritten. ControlID stays
            // fixed, so a parameter cannot move to another control this way.
            String sql = "UPDATE ControlParameter SET " +
            "ControlParameterTypeID = " + controlParameter.controlParameterTypeId +
            ", PeripheralParameterID = " + controlParameter.peripheralParameterId +
                " WHERE ControlParameterID = " + controlParameter.controlParameterId + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string UpdateControl(Elsalix.common.messages.model.Device.Control controlMessage) 
        {
            // Grouping and ReadOnly are not part of this update; only type, name and sequence
            // change on the Control row.
            string sql = "UPDATE Control SET \r\n                           ControlTypeID = "
                         + controlMessage.controlType +
                         ",\r\n                           Name = '"
                         + EscapeSqlText(controlMessage.name) +
                         "',\r\n                           Sequence = " 
                         + controlMessage.sequence +
                        "\r\n                           WHERE ControlID = "
                        + controlMessage.controlId + ";";

            //update controlTypeID in control parameters
            foreach (Elsalix.common.messages.model.Device.ControlParameter cp in controlMessage.controlParameters)
            {
                // Parameters whose type ID is at or below LevelValue are treated as the value
                // parameter and retyped to the new control type. Label and Enabled keep their
                // types only if their IDs lie above that limit.
                if (cp.controlParameterTypeId <= (UInt32)Elsalix.common.constants.Device.ControlParameterType.LevelValue)
                {
                    sql +="UPDATE ControlParameter SET ControlParameterTypeID = " + controlMessage.controlType +
                        " WHERE ControlParameterID = " + cp.controlParameterId + ";";
                    // The in-memory parameter is updated to match the SQL, so the message can be
                    // sent on with the new type and name.
                    cp.controlParameterTypeId = controlMessage.controlType;
                    cp.controlTypeId = controlMessage.controlType;
                    //change the control parameter's name accordingly
                    switch (cp.controlParameterTypeId)
                    {
                        case ((UInt32)Elsalix.common.constants.Device.ControlType.Boolean):
                            cp.name = "BooleanValue";
                            break;
                        case ((UInt32)Elsalix.common.constants.Device.ControlType.Command):
                            cp.name = "CommandValue";
                            break;
                        case ((UInt32)Elsalix.common.constants.Device.ControlType.Selector):
                            cp.name = "SelectorValue";
                            break;
                        case ((UInt32)Elsalix.common.constants.Device.ControlType.Level):
                            cp.name = "LevelValue";
                            break;
                    }
                }
            }

            // The Control update and all parameter retypes run as one batch.
            ExecuteSQL(sql);
            return sql;
        }

        public string UpdateDeviceControlMode(UInt32 dcId, UInt32 mode)
        {
            // Mode is written as a quoted text literal even though it is a number.
            string sql = "UPDATE DeviceControl SET Mode = '" + mode
                        + "' WHERE DeviceControlID = " + dcId + ";";

            ExecuteSQL(sql);
            return sql;
        }

        public string UpdateDeviceControlMode(Elsalix.common.messages.model.Device.DeviceControl dcMsg, UInt32 peripheralID)
        {
            // index is the device control ID, and it becomes DeviceControlID for every Control row
            // inserted below.
            UInt32 index = dcMsg.deviceControlId;  /* okay to overload this variable */

            string sql = "UPDATE DeviceControl SET Mode = '" + dcMsg.mode.ToString()
                        + "' WHERE DeviceControlID = " + index + ";";

            // Both IDs are read once and then advanced locally. For example, if the next Control
            // ID is 10 and two controls are kept, they get 10 and 11. If the next parameter ID is
            // 50, they get 50–52 and 53–55.
            UInt32 conIndex = getNextIndex("Control");
            UInt32 cpIndex = getNextIndex("ControlParameter");

            //set all the controls to the new values
            for (Int32 conCount = 0; conCount < dcMsg.controls.Count; conCount++)
            {
                Elsalix.common.messages.model.Device.Control thisCon = dcMsg.controls[conCount];

                // A deleted control keeps its ID and uses no index. Its parameters go with it, but
                // unlike DeleteControl this batch does not touch ControlSelection.
                if (thisCon.action == Elsalix.common.messages.model.Device.Control.ControlAction.delete) {
                    sql += "DELETE FROM Control WHERE ControlID = " + thisCon.controlId.ToString() +
                           ";\r\n                                    DELETE FROM ControlParameter WHERE ControlID = " + thisCon.controlId.ToString() + ";";
                }
                else {
                    // Every control that is not deleted is inserted as a new row under a fresh ID,
                    // and that ID overwrites the one on the message.
                    thisCon.controlId = conIndex;

                    string readonlyVal = thisCon.@readonly ? "1" : "0";

                    sql += "INSERT INTO Control(ControlID, DeviceControlID, ControlTypeID, Grouping, Sequence, ReadOnly, Name) VALUES(" +
                    conIndex + ", " + index + ", " + thisCon.controlType + ", " + thisCon.group + ", " +
                    thisCon.sequence + ", " + readonlyVal + ", '" + EscapeSqlText(thisCon.name) + "');";

                    // The private overload appends three parameter INSERTs and moves cpIndex
                    // forward by three through ref.
                    sql += UpdateControlParameterMessages(dcMsg, thisCon, ref cpIndex);

                    conIndex++;
                }
            }

            //remove old periph params
            sql += clearPeriphParamListItems(dcMsg.deviceControlTypeId, peripheralID);

            // The mode update, deletes, inserts and peripheral parameter resets all run as one
            // ExecuteSQL batch.
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Builds, but does not run, resets for ranges of peripheral parameter types on one
        /// peripheral. Only device control types 4 and 5 have ranges; any other type returns an
        /// empty string.
        /// </summary>
        private string clearPeriphParamListItems(UInt32 deviceControlTypeID, UInt32 peripheralID)
        {
            string sql = "";
            if (deviceControlTypeID == 4)
            {
                // The bounds are exclusive. Greater than 1118 and less than 1139 covers types 1119
                // to 1138, which are twenty types set to 0. The next statement sets types 1139 to
                // 1178, forty types, to null.
                sql += "UPDATE PeripheralParameter SET Value = 0 WHERE PeripheralID = " + peripheralID.ToString() +
                    " AND PeripheralParameterTypeID > 1118 AND PeripheralParameterTypeID < 1139;";
                sql += "UPDATE PeripheralParameter SET Value = null WHERE PeripheralID = " + peripheralID.ToString() +
                    " AND PeripheralParameterTypeID > 1138 AND PeripheralParameterTypeID < 1179;";
            }
            else if (deviceControlTypeID == 5)
            {
                // Type 5 uses four twenty-wide ranges that alternate. Types 1222–1241 and
                // 1262–1281 are set to 0, and types 1242–1261 and 1282–1301 are set to null.
                sql += "UPDATE PeripheralParameter SET Value = 0 WHERE PeripheralID = " + peripheralID.ToString() +
                    " AND PeripheralParameterTypeID > 1221 AND PeripheralParameterTypeID < 1242;";
                sql += "UPDATE PeripheralParameter SET Value = 0 WHERE PeripheralID = " + peripheralID.ToString() +
                    " AND PeripheralParameterTypeID > 1261 AND PeripheralParameterTypeID < 1282;";
                sql += "UPDATE PeripheralParameter SET Value = null WHERE PeripheralID = " + peripheralID.ToString() +
                    " AND PeripheralParameterTypeID > 1241 AND PeripheralParameterTypeID < 1262;";
                sql += "UPDATE PeripheralParameter SET Value = null WHERE PeripheralID = " + peripheralID.ToString() +
                    " AND PeripheralParameterTypeID > 1281 AND PeripheralParameterTypeID < 1302;";
            }
            return sql;
        }

        /// <summary>
        /// This public form reads the next parameter ID, builds the three INSERTs and runs them.
        /// control.controlId must already be set, because it becomes each row's ControlID.
        /// </summary>
        public string UpdateControlParameterMessages(Elsalix.common.messages.model.Device.DeviceControl message, Elsalix.common.messages.model.Device.Control control)
        {
            UInt32 cpIndex = getNextIndex("ControlParameter");
            string sql = UpdateControlParameterMessages(message, control, ref cpIndex);
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// index is shared with the caller and moves forward once per parameter. Starting at 50
        /// gives IDs 50, 51 and 52 and leaves index at 53.
        /// </summary>
        private string UpdateControlParameterMessages(Elsalix.common.messages.model.Device.DeviceControl message, Elsalix.common.messages.model.Device.Control control, ref UInt32 index)
        {
            string sql = "";

            //add the 3 control parameter objects to the request and db
            Elsalix.common.messages.model.Device.ControlParameter cp = new Elsalix.common.messages.model.Device.ControlParameter();
            cp.controlParameterId = index++;
            cp.controlId = control.controlId;
            cp.controlParameterTypeId = (UInt32)Elsalix.common.constants.Device.ControlParameterType.Name;
            // All three parameters are stored with peripheralParameterId 0, unlike
            // CreateControlParams, which takes the three peripheral parameter IDs as arguments.
            cp.peripheralParameterId = 0;
            cp.name = "Label";
            cp.controllable = false;
            cp.controlTypeId = 0;


            control.controlParameters.Add(cp);

            sql += "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cp.controlParameterId + ", " + cp.controlId + ", " + cp.controlParameterTypeId +
            ", " + cp.peripheralParameterId + ");";

            cp = new Elsalix.common.messages.model.Device.ControlParameter();
            cp.controlParameterId = index++;
            cp.controlId = control.controlId;
            cp.controlParameterTypeId = (UInt32)Elsalix.common.constants.Device.ControlParameterType.Enabled;
            cp.peripheralParameterId = 0;
            cp.name = "Enabled";
            cp.controllable = true;
            cp.controlTypeId = (UInt32)Elsalix.common.constants.Device.ControlType.Boolean;
            control.controlParameters.Add(cp);

            sql += "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cp.controlParameterId + ", " + cp.controlId + ", " + cp.controlParameterTypeId +
            ", " + cp.peripheralParameterId + ");";

            cp = new Elsalix.common.messages.model.Device.ControlParameter();
            cp.controlParameterId = index++;
            cp.controlId = control.controlId;
            cp.controlParameterTypeId = (UInt32)control.controlType;
            cp.peripheralParameterId = 0;
            cp.controllable = true;
            cp.controlTypeId = control.controlType;
            // This uses the same naming rule as CreateControlParams, so unlisted control types
            // leave the name unset.
            switch (cp.controlParameterTypeId)
            {
                case ((UInt32)Elsalix.common.constants.Device.ControlType.Boolean):
                    cp.name = "BooleanValue";
                    break;
                case ((UInt32)Elsalix.common.constants.Device.ControlType.Command):
                    cp.name = "CommandValue";
                    break;
                case ((UInt32)Elsalix.common.constants.Device.ControlType.Selector):
                    cp.name = "SelectorValue";
                    break;
                case ((UInt32)Elsalix.common.constants.Device.ControlType.Level):
                    cp.name = "LevelValue";
                    break;
            }
            control.controlParameters.Add(cp);

            sql += "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) " +
            "VALUES (" + cp.controlParameterId + ", " + cp.controlId + ", " + cp.controlParameterTypeId +
            ", " + cp.peripheralParameterId + ");";

            // The text is returned without being run; the public overload or
            // UpdateDeviceControlMode executes it.
            return sql;
        }

        public string DeleteControl(UInt32 controlID)
        {
            // One batch removes the control row, its parameters and its selections.
            string sql = "DELETE FROM Control WHERE ControlID = " + controlID + ";" +
                         "DELETE FROM ControlParameter WHERE ControlID = " + controlID + ";" +
                         "DELETE FROM ControlSelection WHERE ControlID = " + controlID + ";";

            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Creates a new Block from the provided BlockTypeID and position info.
        /// The block's family, BType and uniqueness are read from the BlockType table, its name is made unique,
        /// and its nodes, parameters and meters are created before the SQL is executed and its child blocks are added.
        /// </summary>
        /// <param name="BlockTypeID">ID of the BlockType of this new block.</param>
        /// <param name="X">X position to draw the new block.</param>
        /// <param name="Y">Y position to draw the new block.</param>
        /// <param name="Name">Name of the new block's type.</param>
        /// <param name="width">How wide the resulting Block object will be in the diagram.</param>
        /// <param name="headerHeight">Height of the block's title bar, used in finding parameters and nodes, if necessary.</param>
        public Elsalix.common.messages.model.Block CreateBlock(UInt32 BlockTypeID, Double X, Double Y, String Name,
            Double width, Double headerHeight)
        {
            Elsalix.common.messages.model.Block newBlock = new Elsalix.common.messages.model.Block();
            newBlock.action = Elsalix.common.messages.model.Block.BlockAction.create;
            // The block ID is taken before the BlockType lookup, so it is used even if the lookup
            // below throws.
            newBlock.blockId = getNextIndex("Block");

            newBlock.blockTypeId = BlockTypeID;
            newBlock.X = X;
            newBlock.Y = Y;
            newBlock.width = width;
            newBlock.workspace = true;

            // The family, BType and uniqueness for the block come from its BlockType row, not from
            // the caller.
            string sql = @"
                SELECT BlockFamilyID, BType, UniquenessID
                FROM BlockType
                WHERE BlockTypeID = " + BlockTypeID.ToString() + ";";

            DataRowCollection drc = readData(sql);
            // This assumes the BlockType row exists. Indexing an empty DataRowCollection throws.
            DataRow dr = drc[0];
            // The column is selected as BlockFamilyID but read as BlockFamilyId. DataRow lookup by
            // name falls back to a case-insensitive match, so the two names match.
            newBlock.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
            newBlock.BType = Convert.ToUInt32(dr["BType"]);
            newBlock.uniquenessID = Convert.ToUInt32(dr["UniquenessID"]);

            // The caller's Name is only a base; UniquifyBlockName, given the block type's
            // uniquenessID, produces the stored name.
            newBlock.name = UniquifyBlockName(Name, false, newBlock.uniquenessID);

            // Coordinates use the invariant culture, so 12.5 is written as 12.5. A comma-decimal
            // culture would write 12,5, which the VALUES list would read as two values.
            newBlock.sql = "INSERT INTO Block(BlockID, BlockTypeID, Name, X, Y, Width) VALUES(" +
                        newBlock.blockId + ", " + newBlock.blockTypeId + ", " +
                        "'" + EscapeSqlText(newBlock.name) + "', " + newBlock.X.ToString(CultureInfo.InvariantCulture) + ", " + newBlock.Y.ToString(CultureInfo.InvariantCulture) + ", " +
                        width.ToString(CultureInfo.InvariantCulture) + ");\n";

            // The block is passed by ref with AudioPortID 0; the audio-port overload passes its
            // own port ID at this step.
            CreateNodes(ref newBlock, headerHeight, (UInt32)0);
            CreateParameters(ref newBlock);
            CreateMeters(ref newBlock);

            // newBlock.sql runs only after the node, parameter and meter helpers have been given
            // the block.
            ExecuteSQL(newBlock.sql);

            //Create new children for the block and add them
            CreateChildBlocks(ref newBlock, ref newBlock, -1);

            // Child blocks are created only after the parent's SQL has run, with the new block
            // passed as both ref arguments and -1 as the last argument.
            return newBlock;
        }

        /// <summary>
        /// Another create-block overload using audio ports
        /// </summary>
        /// <param name="BlockTypeID">ID of the BlockType of this new block.</param>
        /// <param name="AudioPortID">Audio port the block's nodes are created for.</param>
        /// <param name="X">X position to draw the new block.</param>
        /// <param name="Y">Y position to draw the new block.</param>
        /// <param name="Name">Name of the new block's type.</param>
        /// <param name="width">How wide the resulting Block object will be in the diagram.</param>
        /// <param name="headerHeight">Height of the block's title bar.</param>
        /// <returns>The newly created block.</returns>
        public Elsalix.common.messages.model.Block CreateBlock(UInt32 BlockTypeID, UInt32 AudioPortID, Double X, Double Y, String Name,
            Double width, Double headerHeight)
        {
            // The steps match the other overload except that AudioPortID is handed to CreateNodes.
            Elsalix.common.messages.model.Block newBlock = new Elsalix.common.messages.model.Block();
            newBlock.action = Elsalix.common.messages.model.Block.BlockAction.create;
            newBlock.blockId = getNextIndex("Block");

            newBlock.blockTypeId = BlockTypeID;
            newBlock.X = X;
            newBlock.Y = Y;
            newBlock.width = width;
            newBlock.workspace = true;

            string sql = @"
                SELECT BlockFamilyID, BType, UniquenessID
                FROM BlockType
                WHERE BlockTypeID = " + BlockTypeID.ToString() + ";";

            // The lookup is the same as in the other overload; a missing BlockType row throws at
            // drc[0].
            DataRowCollection drc = readData(sql);
            DataRow dr = drc[0];
            newBlock.blockFamilyId = Convert.ToUInt32(dr["BlockFamilyId"]);
            newBlock.BType = Convert.ToUInt32(dr["BType"]);
            newBlock.uniquenessID = Convert.ToUInt32(dr["UniquenessID"]);

            newBlock.name = UniquifyBlockName(Name, false, newBlock.uniquenessID);

            newBlock.sql = "INSERT INTO Block(BlockID, BlockTypeID, Name, X, Y, Width) VALUES(" +
                        newBlock.blockId + ", " + newBlock.blockTypeId + ", " +
                        "'" + EscapeSqlText(newBlock.name) + "', " + newBlock.X.ToString(CultureInfo.InvariantCulture) + ", " + newBlock.Y.ToString(CultureInfo.InvariantCulture) + ", " +
                        width.ToString(CultureInfo.InvariantCulture) + ");\n";

            // The audio port given by the caller reaches node creation here, in place of the 0 the
            // other overload uses.
            CreateNodes(ref newBlock, headerHeight, AudioPortID);
            CreateParameters(ref newBlock);
            CreateMeters(ref newBlock);

            // The accumulated block SQL runs before the child blocks are created.
            ExecuteSQL(newBlock.sql);

            //Create new children for the block and add them
            CreateChildBlocks(ref newBlock, ref newBlock, -1);

            // The returned block carries the allocated ID, the BlockType fields, the unique name
            // and whatever the helpers added.
            return newBlock;
        }

    }    
}
