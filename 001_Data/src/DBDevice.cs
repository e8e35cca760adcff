/*
 * Loads a stored device tree from SQLite into message-model Device objects, writes device parts
 * back as INSERT statements, and picks free names with " (n)" suffixes. The read path starts at a
 * device row and walks down through ports, audio ports and channels, peripherals and their
 * parameters, and device controls with their controls, parameters and selections; child devices
 * are reached through ports. Every read builds its SQL by string concatenation and calls readData.
 * On the write side the Create* methods share the _pasteIndices counters, which CreateDevice with
 * replaceIDs reseeds, so a paste must create the device before its parts. Most Create* methods
 * append their SQL to device.sql.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using Elsalix.common.messages;
using Elsalix.common.messages.model;
using Elsalix.common.messages.peripheral;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Returns a Control name of the given type that is not yet used, adding " (1)", " (2)" and
        /// so on when needed. Only names that start with the given text are fetched. For example,
        /// name "Gain" with autoAppendSuffix true and existing {"Gain (1)", "Gain (2)"} skips "Gain
        /// (1)" and "Gain (2)" in the loop and returns "Gain (3)".
        /// </summary>
        public string UniquifyControlName(string name, uint controlTypeID, bool autoAppendSuffix)
        {
            // The LIKE prefix match narrows the rows to candidates that could clash; the exact
            // clash test is done afterwards with ArrayList.Contains.
            string sql =
                @"
                SELECT Name
                FROM Control
                WHERE Name LIKE '" + EscapeSqlText(name) + @"%'
                AND ControlTypeID = " + controlTypeID + ";";

            DataRowCollection rows = readData(sql);

            ArrayList arrayList = new ArrayList();
            foreach (DataRow row in rows)
            {
                arrayList.Add(Convert.ToString(row[0]));
            }

            string firstElementName = name;
            // With autoAppendSuffix the first name tried is already "name (1)". Without it the
            // bare name is returned when it is free, even if longer names such as "Gainer" share
            // the prefix.
            if (autoAppendSuffix)
            {
                firstElementName = name + " (1)";
            }
            if (arrayList.Count == 0)
            {
                return firstElementName;
            }
            if (!arrayList.Contains(firstElementName))
            {
                return firstElementName;
            }

            string elementName = name; // loop to find first name not in list
            // If the list holds n names, at most n of the n+1 suffixes tried can be taken, so the
            // loop always breaks on a free name before it ends. When the bare name is taken and
            // autoAppendSuffix is false, the search starts at " (1)".
            for (int x = 1; x <= arrayList.Count + 1; x++)
            {
                elementName = name + " (" + x + ")";
                if (!arrayList.Contains(elementName))
                {
                    break;
                }
            }
            return elementName;
        }

        /// <summary>
        /// Same suffix search as UniquifyControlName, but clashes are limited to channels on audio
        /// ports of this device whose port type has the given audio direction, so equal names in
        /// the other direction or on other devices are allowed.
        /// </summary>
        public string UniquifyChannelName(string name, uint deviceID, uint direction, bool autoAppendSuffix)
        {
            string sql =
                @"
                SELECT c.Name
                FROM Channel c, AudioPort ap, AudioPortType apt
                WHERE ap.DeviceID = " + deviceID + @"
                AND c.AudioPortID = ap.AudioPortID
                AND c.Name LIKE '" + EscapeSqlText(name) + @"%'
                AND apt.AudioPortTypeID = ap.AudioPortTypeID
                AND apt.AudioDirectionID = " + direction + ";";

            DataRowCollection rows = readData(sql);

            ArrayList arrayList = new ArrayList();
            foreach (DataRow row in rows)
            {
                arrayList.Add(Convert.ToString(row[0]));
            }

            string firstElementName = name;
            if (autoAppendSuffix)
            {
                firstElementName = name + " (1)";
            }
            if (arrayList.Count == 0)
            {
                return firstElementName;
            }
            if (!arrayList.Contains(firstElementName))
            {
                return firstElementName;
            }

            string elementName = name; // loop to find first name not in list
            for (int x = 1; x <= arrayList.Count + 1; x++)
            {
                elementName = name + " (" + x + ")";
                if (!arrayList.Contains(elementName))
                {
                    break;
                }
            }
            return elementName;
        }

        /// <summary>
        /// Builds the full Device for deviceID, including all child devices, and returns it. Each
        /// child is read by a recursive call and stored in port.childDevice, so the result is a
        /// tree rooted at this device.
        /// </summary>
        public Device ReadDeviceData(uint deviceID)
        {
            string sql =
                @"
                SELECT d.DeviceID, d.DeviceTypeID, d.ParentPortID, d.Name, dt.Model, dt.DeviceFamilyID
                FROM Device d, DeviceType dt, Configuration
                WHERE d.DeviceID = " + deviceID + @"
                AND dt.DeviceTypeID = d.DeviceTypeID;
            ";

            DataRowCollection rows = readData(sql);
            // The query must return a row; with no matching device, rows[0] throws.
            DataRow row = rows[0];

            Device device = new Device();
            device.action = Device.DeviceAction.CREATE_OR_UPDATE;
            device.deviceId = Convert.ToUInt32(row["DeviceID"]);
            device.deviceTypeId = Convert.ToUInt32(row["DeviceTypeID"]);
            device.familyId = Convert.ToUInt32(row["DeviceFamilyID"]);
            device.portId = Convert.ToUInt32(row["ParentPortID"]);
            // A ParentPortID of 0 means the device hangs off no port, so it is flagged as the host
            // (root) device.
            if (device.portId == 0)
            {
                device.isHost = true;
            }
            device.model = Convert.ToUInt32(row["Model"]);
            device.name = Convert.ToString(row["Name"]);

            // Read the ports
            ReadPorts(deviceID, device.ports);

            // Read the audio ports
            ReadAudioPorts(deviceID, device.audioPorts);

            // Read the peripherals
            ReadPeripherals(deviceID, device.peripherals);

            // Read the device controls
            ReadDeviceControls(deviceID, device.deviceControls);

            // This recursion relies on ReadPorts having filled childDeviceId from the LEFT JOIN; a
            // value of 0 means no device is attached to the port.
            foreach (Device.Port port in device.ports)
            {
                if (port.childDeviceId > 0)
                {
                    port.childDevice = ReadDeviceData(port.childDeviceId);
                }
            }

            return device;
        }

        /// <summary>
        /// Reads the same data as ReadDeviceData but returns nothing. It hands each device to
        /// ReadDeviceEvent instead, parent before children, and does not link children into
        /// port.childDevice.
        /// </summary>
        private void ReadDevice(uint deviceID)
        {
            string sql =
                @"
                SELECT d.DeviceID, d.DeviceTypeID, d.ParentPortID, d.Name, dt.Model, dt.DeviceFamilyID
                FROM Device d, DeviceType dt, Configuration
                WHERE d.DeviceID = " + deviceID + @"
                AND dt.DeviceTypeID = d.DeviceTypeID;
            ";

            DataRowCollection rows = readData(sql);
            DataRow row = rows[0];

            Device device = new Device();
            device.action = Device.DeviceAction.CREATE_OR_UPDATE;
            device.deviceId = Convert.ToUInt32(row["DeviceID"]);
            device.deviceTypeId = Convert.ToUInt32(row["DeviceTypeID"]);
            device.familyId = Convert.ToUInt32(row["DeviceFamilyID"]);
            device.portId = Convert.ToUInt32(row["ParentPortID"]);
            if (device.portId == 0)
            {
                device.isHost = true;
            }
            device.model = Convert.ToUInt32(row["Model"]);
            device.name = Convert.ToString(row["Name"]);
			
            // Read the ports
            ReadPorts(deviceID, device.ports);

            // Read the audio ports
            ReadAudioPorts(deviceID, device.audioPorts);

            // Read the peripherals
            ReadPeripherals(deviceID, device.peripherals);

            // Read the device controls
            ReadDeviceControls(deviceID, device.deviceControls);

            // Subscribers see the device after its ports, audio ports, peripherals and controls
            // are filled but before any child device is read.
            if (ReadDeviceEvent != null)
            {
                ReadDeviceEvent.Invoke(device);
            }

            foreach (Device.Port port in device.ports)
            {
                if (port.childDeviceId > 0)
                {
                    ReadDevice(port.childDeviceId);
                }
            }
        }

        /// <summary>
        /// Appends one Port per row to the caller's list. The LEFT JOIN keeps ports that have no
        /// device plugged in; for those, DeviceID is null and childDeviceId is left unset.
        /// </summary>
        private void ReadPorts(uint deviceID, List<Device.Port> ports)
        {
            string sql =
                @"
                SELECT p.PortID, p.PortTypeID, p.Sequence, p.Name, p.AddressNet, p.AddressNode, d.DeviceID
                FROM Port p
                LEFT JOIN Device d ON d.ParentPortID = p.PortID
                WHERE p.DeviceID = " + deviceID + @";
            ";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.Port port = new Device.Port();
                port.action = Device.Port.PortAction.CREATE_OR_UPDATE;
                port.name = Convert.ToString(row["Name"]);
                port.portId = Convert.ToUInt32(row["PortID"]);
                port.portTypeId = Convert.ToUInt32(row["PortTypeID"]);

                // Port type 1 is given families 1 and 2; every other port type gets a single
                // family equal to its own type id.
                if (port.portTypeId == 1)
                {
                    port.families.Add(1);
                    port.families.Add(2);
                }
                else
                {
                    port.families.Add(port.portTypeId);
                }
                port.sequence = Convert.ToUInt32(row["Sequence"]);
                // Null network and node addresses become 0 rather than throwing in
                // Convert.ToUInt32.
                port.addressNet = (row["AddressNet"] != DBNull.Value) ? Convert.ToUInt32(row["AddressNet"]) : 0;
                port.addressNode = (row["AddressNode"] != DBNull.Value) ? Convert.ToUInt32(row["AddressNode"]) : 0;
                if (row["DeviceID"] != DBNull.Value)
                {
                    port.childDeviceId = Convert.ToUInt32(row["DeviceID"]);
                }

                ports.Add(port);
            }
        }

        /// <summary>
        /// Appends one AudioPort per row, taking block type and direction from the joined
        /// AudioPortType row. ReadChannels then fills each port's channels before the port is
        /// added.
        /// </summary>
        private void ReadAudioPorts(uint deviceID, List<Device.AudioPort> audioPorts)
        {
            string sql =
                @"
                SELECT p.AudioPortID, p.AudioPortTypeID, p.Sequence, p.Name, apt.BlockTypeID, apt.AudioDirectionID
                FROM AudioPort p, AudioPortType apt
                WHERE DeviceID = " + deviceID + @"
                AND apt.AudioPortTypeID = p.AudioPortTypeID;
            ";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.AudioPort audioPort = new Device.AudioPort();
                audioPort.action = Device.AudioPort.AudioPortAction.CREATE_OR_UPDATE;
                audioPort.name = Convert.ToString(row["Name"]);
                audioPort.audioPortId = Convert.ToUInt32(row["AudioPortID"]);
                audioPort.audioPortTypeId = Convert.ToUInt32(row["AudioPortTypeID"]);

                audioPort.blockTypeId = Convert.ToUInt32(row["BlockTypeID"]);
                audioPort.direction = Convert.ToUInt32(row["AudioDirectionID"]);

                audioPort.sequence = Convert.ToUInt32(row["Sequence"]);

                // read the channels
                ReadChannels(audioPort);

                audioPorts.Add(audioPort);
            }
        }

        /// <summary>
        /// Fills audioPort.channels from the Channel rows with this port's id. audioPortId must
        /// already be set, as ReadAudioPorts does.
        /// </summary>
        private void ReadChannels(Device.AudioPort audioPort)
        {
            string sql =
                @"
                SELECT ChannelID, Sequence, Name
                FROM Channel
                WHERE AudioPortID = " + audioPort.audioPortId + ";";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.Channel channel = new Device.Channel();
                channel.action = Device.Channel.ChannelAction.CREATE_OR_UPDATE;
                channel.channelId = Convert.ToUInt32(row["ChannelID"]);
                channel.sequence = Convert.ToUInt32(row["Sequence"]);
                channel.name = Convert.ToString(row["Name"]);

                audioPort.channels.Add(channel);
            }
        }

        /// <summary>
        /// Appends one Peripheral per row, with name, group, model and address rule from the joined
        /// PeripheralType. ReadPeripheralParameters uses the peripheralId and
        /// peripheralParameterGroupID set here, so they must be assigned before that call.
        /// </summary>
        private void ReadPeripherals(uint deviceID, List<Device.Peripheral> peripherals)
        {
            string sql =
                @"
                SELECT p.PeripheralID, p.PeripheralTypeID, p.AddressNet, p.AddressNode, pt.PeripheralParamGroupID, pt.ModelPeripheralID, pt.Name, pt.AddressRuleID
                FROM Peripheral p, PeripheralType pt
                WHERE DeviceID = " + deviceID + @"
                AND pt.PeripheralTypeID = p.PeripheralTypeID;
            ";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.Peripheral peripheral = new Device.Peripheral();
                peripheral.action = Device.Peripheral.PeripheralAction.CREATE_OR_UPDATE;
                peripheral.modelPeripheralID = Convert.ToUInt32(row["ModelPeripheralID"]);
                peripheral.name = Convert.ToString(row["Name"]);
                peripheral.address = new PeripheralAddress();
                peripheral.address.network = (row["AddressNet"] != DBNull.Value) ? Convert.ToUInt32(row["AddressNet"]) : 0;
                peripheral.address.node = (row["AddressNode"] != DBNull.Value) ? Convert.ToUInt32(row["AddressNode"]) : 0;
                peripheral.addressRule = Convert.ToUInt32(row["AddressRuleID"]);
                peripheral.peripheralId = Convert.ToUInt32(row["PeripheralID"]);
                peripheral.peripheralParameterGroupID = Convert.ToUInt32(row["PeripheralParamGroupID"]);
                peripheral.peripheralTypeId = Convert.ToUInt32(row["PeripheralTypeID"]);

                // read the peripheral paramters
                ReadPeripheralParameters(peripheral);

                peripherals.Add(peripheral);
            }
        }

        /// <summary>
        /// Fills peripheral.parameters from two sources: parameters stored for this peripheral,
        /// plus every non-config parameter type in the peripheral's parameter group. Rows from the
        /// second half carry null id, value and ParameterID, so those fields end up 0 or unset.
        /// </summary>
        private void ReadPeripheralParameters(Device.Peripheral peripheral)
        {
            // The two SELECTs must keep the same column order, because the loop reads the columns
            // by position: 0 id, 1 type id, 2 value, 3 ParameterID, 4 index, 5 ParameterTypeID, 6
            // default, 9 DataTypeID, 10 name, 11 to 14 the four flags.
            string sql =
                @"
                SELECT pp.PeripheralParameterID, ppt.PeripheralParameterTypeID, pp.Value, pp.ParameterID, ppt.ParameterIndex, ppt.ParameterTypeID, ppt.DefaultValue, ppt.Min, ppt.Max, ppt.DataTypeID, ppt.Name, ppt.Writeable, ppt.Unsolicited, ppt.Initialize, ppt.Config
                FROM PeripheralParameterType ppt, PeripheralParameter pp
                WHERE ppt.PeripheralParameterTypeID = pp.PeripheralParameterTypeID
                AND pp.PeripheralID = " + peripheral.peripheralId + @"
                UNION
                SELECT null, ppt.PeripheralParameterTypeID, null, null, ppt.ParameterIndex, ppt.ParameterTypeID, ppt.DefaultValue, ppt.Min, ppt.Max, ppt.DataTypeID, ppt.Name, ppt.Writeable, ppt.Unsolicited, ppt.Initialize, ppt.Config
                FROM PeripheralParameterType ppt
                WHERE ppt.PeripheralParamGroupID = " + peripheral.peripheralParameterGroupID + @"
                AND ppt.Config = 0;";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.PeripheralParameter peripheralParameter = new Device.PeripheralParameter();
                peripheralParameter.action = Device.PeripheralParameter.PeripheralParameterAction.CREATE_OR_UPDATE;

                peripheralParameter.parameter = new PeripheralParameter();
                // The value type comes from DataTypeID (column 9), not from ParameterTypeID
                // (column 5). The value and default switches below depend on it.
                peripheralParameter.parameter.type = (PeripheralParameter.ParameterType)Convert.ToUInt32(row[9]);
                peripheralParameter.parameter.index = Convert.ToUInt32(row[4]);
                // Null or empty stored values skip the switch, so the typed value fields keep the
                // defaults of a new PeripheralParameter.
                if (row[2] != DBNull.Value && row[2].ToString().Length > 0)
                {
                    switch (peripheralParameter.parameter.type)
                    {
                        case PeripheralParameter.ParameterType.Boolean:

                            string boolString = Convert.ToString(row[2]);
                            // Accepts "1" or "true" in any letter case, so the "True"/"False" text
                            // written by CreatePeripheralParameter reads back correctly. Any other
                            // text gives false.
                            if (boolString == "1" || boolString.ToLower() == "true")
                            {
                                peripheralParameter.parameter.booleanValue = true;
                            }
                            else
                            {
                                peripheralParameter.parameter.booleanValue = false;
                            }
                            break;
                        case PeripheralParameter.ParameterType.Integer:
                            // A value that does not parse as Int32 is logged and integerValue is
                            // left unset; the row is still added.
                            try
                            {
                                peripheralParameter.parameter.integerValue = Convert.ToInt32(row[2]);
                            }
                            catch (Exception e)
                            {
                                Logger.log(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "ReadPeripheralParameters", "", e.Message);
                            }
                            break;
                        case PeripheralParameter.ParameterType.Float:
                            peripheralParameter.parameter.floatValue = Convert.ToSingle(row[2]);
                            break;
                        case PeripheralParameter.ParameterType.String:
                            peripheralParameter.parameter.stringValue = Convert.ToString(row[2]);
                            break;
                    }
                }

                // A defaultValue object is always created, even when DefaultValue is null, so
                // callers never see a null default.
                peripheralParameter.defaultValue = new PeripheralParameter();
                if (row[6] != DBNull.Value)
                {
                    switch (peripheralParameter.parameter.type)
                    {
                        case PeripheralParameter.ParameterType.Boolean:
                            peripheralParameter.defaultValue.booleanValue = Convert.ToBoolean(row[6]);
                            break;
                        case PeripheralParameter.ParameterType.Integer:
                            peripheralParameter.defaultValue.integerValue = Convert.ToInt32(row[6]);
                            break;
                        case PeripheralParameter.ParameterType.Float:
                            peripheralParameter.defaultValue.floatValue = Convert.ToSingle(row[6]);
                            break;
                        case PeripheralParameter.ParameterType.String:
                            peripheralParameter.defaultValue.stringValue = Convert.ToString(row[6]);
                            break;
                    }
                }

                peripheralParameter.name = Convert.ToString(row[10]);
                // Parameter ids are 0 for the type-only rows from the second SELECT, where these
                // columns are null.
                peripheralParameter.parameterId = (row[3] != DBNull.Value && row[3].ToString().Length > 0) ? Convert.ToUInt32(row[3]) : 0;
                peripheralParameter.parameterTypeId = (row[5] != DBNull.Value) ? Convert.ToUInt32(row[5]) : 0;
                peripheralParameter.peripheralParameterId = (row[0] != DBNull.Value) ? Convert.ToUInt32(row[0]) : 0;
                peripheralParameter.peripheralParameterTypeId = Convert.ToUInt32(row[1]);

                peripheralParameter.writeable = Convert.ToBoolean(row[11]);
                peripheralParameter.unsolicited = Convert.ToBoolean(row[12]);
                peripheralParameter.initialize = Convert.ToBoolean(row[13]);
                peripheralParameter.config = Convert.ToBoolean(row[14]);

                peripheral.parameters.Add(peripheralParameter);
            }
        }

        /// <summary>
        /// Appends one DeviceControl per row, named by its DeviceControlType. ReadControls then
        /// fills the controls that belong to it.
        /// </summary>
        private void ReadDeviceControls(uint deviceID, List<Device.DeviceControl> deviceControls)
        {
            string sql =
                @"
                SELECT dc.DeviceControlID, dc.DeviceControlTypeID, dc.Mode, dct.Name
                FROM DeviceControl dc, DeviceControlType dct
                WHERE dc.DeviceID = " + deviceID + @"
                AND dct.DeviceControlTypeID = dc.DeviceControlTypeID;";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.DeviceControl deviceControl = new Device.DeviceControl();
                deviceControl.deviceControlId = Convert.ToUInt32(row["DeviceControlID"]);
                deviceControl.deviceControlTypeId = Convert.ToUInt32(row["DeviceControlTypeID"]);
                deviceControl.name = Convert.ToString(row["Name"]);
                deviceControl.mode = Convert.ToUInt32(row["Mode"]);
                deviceControl.action = Device.DeviceControl.DeviceControlAction.CREATE_OR_UPDATE;

                // Read the control for this device
                ReadControls(deviceControl);

                deviceControls.Add(deviceControl);
            }
        }

        /// <summary>
        /// Controls are added in Sequence order because the query sorts by it. Each control's
        /// parameters and selections are loaded before the control is added.
        /// </summary>
        private void ReadControls(Device.DeviceControl deviceControl)
        {
            string sql =
                @"
                SELECT ControlID, ControlTypeID, Grouping, Sequence, ReadOnly, Name
                FROM Control
                WHERE DeviceControlID = " + deviceControl.deviceControlId + @"
                ORDER BY Sequence;
            ";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.Control control = new Device.Control();
                control.action = Device.Control.ControlAction.CREATE_OR_UPDATE;
                control.name = Convert.ToString(row["Name"]);
                control.controlId = Convert.ToUInt32(row["ControlID"]);
                control.controlType = Convert.ToUInt32(row["ControlTypeID"]);
                control.group = Convert.ToUInt32(row["Grouping"]);
                control.sequence = Convert.ToUInt32(row["Sequence"]);
                control.@readonly = Convert.ToBoolean(row["ReadOnly"]);

                // read the control parameters and selections for this control
                ReadControlParameters(control);
                ReadControlSelections(control);

                deviceControl.controls.Add(control);
            }
        }

        /// <summary>
        /// Joins each ControlParameter to its type and, through the LEFT JOIN, to a
        /// PeripheralParameter, whose stored Value is copied over as text.
        /// </summary>
        private void ReadControlParameters(Device.Control control)
        {
            string sql =
                @"
SELECT cp.ControlParameterID, cp.ControlParameterTypeID, cp.PeripheralParameterID, cpt.ControlTypeID, cpt.Name, cpt.Controllable, cp.ActiveLinkID, pp.Value
FROM ControlParameter cp, ControlParameterType cpt
LEFT JOIN PeripheralParameter pp ON pp.PeripheralParameterID = cp.PeripheralParameterID
WHERE cp.ControlID = " + control.controlId + @"
AND cpt.ControlParameterTypeID = cp.ControlParameterTypeID;";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.ControlParameter controlParameter = new Device.ControlParameter();
                controlParameter.controlId = control.controlId;
                controlParameter.controlParameterId = Convert.ToUInt32(row["ControlParameterID"]);
                controlParameter.controlParameterTypeId = Convert.ToUInt32(row["ControlParameterTypeID"]);
                controlParameter.controlTypeId = Convert.ToUInt32(row["ControlTypeID"]);
                controlParameter.peripheralParameterId = Convert.ToUInt32(row["PeripheralParameterID"]);
                controlParameter.controllable = Convert.ToBoolean(row["Controllable"]);
                controlParameter.name = Convert.ToString(row["Name"]);
                controlParameter.activeLinkId = (row["ActiveLinkID"] != DBNull.Value) ? Convert.ToUInt32(row["ActiveLinkID"]) : 0;
                // A missing peripheral parameter or a null value becomes an empty string.
                controlParameter.value = (row["Value"] != DBNull.Value) ? Convert.ToString(row["Value"]) : "";

                control.controlParameters.Add(controlParameter);
            }
        }

        /// <summary>
        /// Fills control.controlSelections from the rows that carry this control's id, in whatever
        /// order the database returns them.
        /// </summary>
        private void ReadControlSelections(Device.Control control)
        {
            string sql =
                @"
                SELECT ControlSelectionID, Name
                FROM ControlSelection
                WHERE ControlID = " + control.controlId + ";";

            DataRowCollection rows = readData(sql);
            foreach (DataRow row in rows)
            {
                Device.Control.ControlSelection controlSelection = new Device.Control.ControlSelection();
                controlSelection.controlSelectionId = Convert.ToUInt32(row["ControlSelectionID"]);
                controlSelection.name = Convert.ToString(row["Name"]);

                control.controlSelections.Add(controlSelection);
            }
        }

        /// <summary>
        /// Inserts the Device row, runs it, and returns the SQL text so the caller can start
        /// device.sql with it. With replaceIDs the shared paste counters are reloaded first, and
        /// the device takes the current device index.
        /// </summary>
        public string CreateDevice(ref Device device, bool replaceIDs = false)
        {
            if (replaceIDs)
            {
                // The other Create* methods draw new ids from _pasteIndices when newIDs is set, so
                // this call must come first in a paste.
                _pasteIndices = GetNextDeviceIndexes();
                // Post-increment: the device gets the current index and the counter moves on for
                // the next device. For example, Device = 40 gives deviceId 40 and leaves 41.
                device.deviceId = _pasteIndices.Device++;
            }

            string sql = "INSERT INTO Device(DeviceID, DeviceTypeID, ParentPortID, Name)" +
                            "VALUES(" + device.deviceId + ", " + device.deviceTypeId + ", " + device.portId + ", '" + EscapeSqlText(device.name) + "');\n";
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Inserts the port under device.deviceId, so the device's id must be final before this
        /// call. With newIDs the port takes the next shared port index. The SQL is appended to
        /// device.sql.
        /// </summary>
        public void CreatePort(ref Device device, ref Device.Port port, bool newIDs = false)
        {
            if (newIDs)
            {
                port.portId = _pasteIndices.DevicePort++;
            }

            string sql = "INSERT INTO Port(PortID, DeviceID, PortTypeID, Sequence, Name, AddressNet, AddressNode) VALUES(" + port.portId + ", " + device.deviceId + ", " + port.portTypeId + ", " + port.sequence + ", '" + EscapeSqlText(port.name) + "', " + port.addressNet + ", " + port.addressNode + ");";
            ExecuteSQL(sql);
            device.sql += sql;
        }

        /// <summary>
        /// With newIDs, the audio port takes a fresh id and a renamed name; the SQL is then run and
        /// appended to device.sql.
        /// </summary>
        public void CreateAudioPort(ref Device device, ref Device.AudioPort audioPort, bool newIDs = false)
        {
            if (newIDs)
            {
                audioPort.audioPortId = _pasteIndices.AudioPort++;
                // Strips every " (digits)" suffix before renaming, so "Input (2)" becomes "Input"
                // and is passed to UniquifyAudioPortName.
                string name = Regex.Replace(audioPort.name, @" [(]\d+[)]", "");
                audioPort.name = UniquifyAudioPortName(name, 1, new ArrayList());
            }

            string sql = "INSERT INTO AudioPort(AudioPortID, DeviceID, AudioPortTypeID, Sequence, Name) VALUES(" + audioPort.audioPortId + ", " + device.deviceId + ", " + audioPort.audioPortTypeId + ", " + audioPort.sequence + ", '" + EscapeSqlText(audioPort.name) + "');";
            ExecuteSQL(sql);
            device.sql += sql;
        }

        /// <summary>
        /// AudioPortID is passed separately and must be the parent's final id, which after a paste
        /// is the one CreateAudioPort has just assigned.
        /// </summary>
        public void CreateChannel(ref Device device, uint AudioPortID, ref Device.Channel channel, bool newIDs = false)
        {
            if (newIDs)
            {
                channel.channelId = _pasteIndices.Channel++;
            }

            string sql = "INSERT INTO Channel(ChannelID, AudioPortID, Sequence, Name) VALUES(" + channel.channelId + ", " + AudioPortID + ", " + channel.sequence + ", '" + EscapeSqlText(channel.name) + "');";
            ExecuteSQL(sql);
            device.sql += sql;
        }

        /// <summary>
        /// Inserts the peripheral with its network and node address. peripheral.address must be
        /// non-null, as ReadPeripherals always sets it.
        /// </summary>
        public void CreatePeripheral(ref Device device, ref Device.Peripheral peripheral, bool newIDs = false)
        {
            if (newIDs)
            {
                peripheral.peripheralId = _pasteIndices.Peripheral++;
            }
            string sql = "INSERT INTO Peripheral(PeripheralID, DeviceID, PeripheralTypeID, AddressNet, AddressNode) VALUES(" + peripheral.peripheralId + ", " + device.deviceId + ", " + peripheral.peripheralTypeId + ", " + peripheral.address.network + ", " + peripheral.address.node + ");";
            ExecuteSQL(sql);
            device.sql += sql;
        }

        /// <summary>
        /// Only parameters flagged config are stored; the others do nothing here, and
        /// ReadPeripheralParameters later supplies them from their type rows instead.
        /// </summary>
        public void CreatePeripheralParameter(ref Device device, uint peripheralID, ref Device.PeripheralParameter peripheralParameter, bool newIDs = false)
        {
            if (peripheralParameter.config)
            {
                if (newIDs)
                {
                    peripheralParameter.peripheralParameterId = _pasteIndices.PeripheralParameter++;
                }

                string value = "";

                switch (peripheralParameter.parameter.type)
                {
                    case PeripheralParameter.ParameterType.Boolean:
                        // bool.ToString gives "True" or "False", which the Boolean read path
                        // accepts through its lower-case "true" check.
                        value = peripheralParameter.parameter.booleanValue.ToString();
                        break;
                    case PeripheralParameter.ParameterType.Integer:
                        value = peripheralParameter.parameter.integerValue.ToString();
                        break;
                    case PeripheralParameter.ParameterType.Float:
                        value = peripheralParameter.parameter.floatValue.ToString();
                        break;
                    case PeripheralParameter.ParameterType.String:
                        value = peripheralParameter.parameter.stringValue.ToString();
                        break;
                }

                // ParameterID is always written as null.
                string sql = "INSERT INTO PeripheralParameter(PeripheralParameterID, PeripheralID, PeripheralParameterTypeID, Value, ParameterID) VALUES(" + peripheralParameter.peripheralParameterId + ", " + peripheralID + ", " + peripheralParameter.peripheralParameterTypeId + ", '" + EscapeSqlText(value.ToString()) + "', null);";
                ExecuteSQL(sql);
                device.sql += sql;
            }
        }

        /// <summary>
        /// Inserts the device control under device.deviceId; with newIDs it takes the next shared
        /// device-control index.
        /// </summary>
        public void CreateDeviceControl(ref Device device, ref Device.DeviceControl deviceControl, bool newIDs = false)
        {
            if (newIDs)
            {
                deviceControl.deviceControlId = _pasteIndices.DeviceControl++;
            }
            string sql = "INSERT INTO DeviceControl(DeviceControlID, DeviceID, DeviceControlTypeID, Mode) VALUES(" + deviceControl.deviceControlId + ", " + device.deviceId + ", " + deviceControl.deviceControlTypeId + ", " + deviceControl.mode + ");";
            ExecuteSQL(sql);
            device.sql += sql;
        }

        /// <summary>
        /// Unlike the other child inserts, this one does not touch device.sql; it returns the SQL
        /// so the caller can collect it.
        /// </summary>
        public string CreateControl(uint deviceControlID, ref Device.Control control, bool newIDs)
        {
            string sql = "";

            if (newIDs)
            {
                control.controlId = _pasteIndices.Control++;
            }
            // The read-only flag is stored as 0 or 1 through Convert.ToInt32, and ReadControls
            // turns it back with Convert.ToBoolean.
            sql = "INSERT INTO Control(ControlID, DeviceControlID, ControlTypeID, Grouping, Sequence, ReadOnly, Name) VALUES(" + control.controlId + ", " + deviceControlID + ", " + control.controlType + ", " + control.group + ", " + control.sequence + ", " + Convert.ToInt32(control.@readonly) + ", '" + EscapeSqlText(control.name) + "');";
            ExecuteSQL(sql);
            return sql;
        }

    }
}
