/*
 * Builds and removes the database records that hang off a device, working from template tables
 * keyed by the device's type. The PopulateCreate methods read template rows with readData, create
 * message objects marked Create, add them to the lists on the Device message, and append a
 * matching INSERT to message.sql. Nothing here runs those inserts; DeleteDevice alone executes its
 * SQL, through ExecuteSQL. New IDs come from a DeviceIndexes counter set seeded by
 * GetNextDeviceIndexes as MAX(ID)+1 per table, and each method takes the current value and then
 * increments it. Calls nest: audio ports create their channels, peripherals their parameters, and
 * device controls their controls, which in turn get control parameters.
 */
using System;
using System.Data;
using System.Collections;

using System.Data.SQLite;

using Elsalix.common.messages;
using Elsalix.common.messages.peripheral;
using Elsalix.common.messages.model;


namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL string literal; for
        /// example Amp's becomes Amp''s. A null value comes back as null, and string concatenation
        /// then renders it as nothing, so the literal becomes ''.
        /// </summary>
        private static string EscapeSqlLiteral( string value )
        {
            return value == null ? null : value.Replace( "'", "''" );
        }

        /// <summary>
        /// Creates Count ports for each DevicePortMap row of the device type. Example: ParentNode
        /// 10, AddressNodeOffset 4, Count 2 gives nodes 14 and 15, names "&lt;type name&gt; 1" and
        /// "&lt;type name&gt; 2", and sequences 1 and 2.
        /// </summary>
        private void PopulateCreatePortMessages( 
            Device message,
            DeviceIndexes indices,
            uint ParentNet,
            uint ParentNode
            )
        {
            // The selected columns are read by position below (0 PortTypeID, 1 Name, 2 Count, 3
            // AddressNodeOffset), so the SELECT order must stay in step with those indexers.
            string getPortInfoSql = @"
                SELECT pt.PortTypeID, pt.Name, dpm.Count, dpm.AddressNodeOffset
                FROM PortType pt, DevicePortMap dpm
                WHERE dpm.DeviceTypeID = " + message.deviceTypeId.ToString() + @"
                AND pt.PortTypeID = dpm.PortTypeID;";

            DataRowCollection portdata = readData( getPortInfoSql );

            foreach( DataRow drPort in portdata )
            {
                // A Count of zero creates no ports for that row.
                uint count = Convert.ToUInt32( drPort[2] );

                // Create the PortTypes
                for( uint i = 0; i < count; i++ )
                {
                    Device.Port port = new Device.Port();

                    port.action = Device.Port.PortAction.Create;
                    port.name = Convert.ToString( drPort[1] ) + " " + ( i + 1 );
                    // Port IDs keep running across all rows of this call, taking the counter's
                    // value before it is incremented.
                    port.portId = indices.DevicePort;
                    port.addressNet = ParentNet;
                    // The node offset restarts at ParentNode for each port type row; only the
                    // row's AddressNodeOffset shifts it.
                    port.addressNode = ParentNode + i + Convert.ToUInt32( drPort[3] );
                    indices.DevicePort++;
                    // The port type chooses families and network. Type 1 gets families 1 and 2 on
                    // the parent network. Type 2 gets family 2, its own ID, on the parent network.
                    // Any other type gets its own ID as its family and the network one above the
                    // parent's.
                    port.portTypeId = Convert.ToUInt32(drPort[0]);

                    // Set up port families
                    if( port.portTypeId == 1 )
                    {
                        // Family type 1: Network
                        port.families.Add(1u);
                        // Family type 2: CobraNet // for MPC16 only
                        port.families.Add(2u);
                        port.addressNet = ParentNet;

                        // DN-9634.  Need special power control address for this DESA
                        if (message.familyId == 3)
                        {
                            // Set only for type 1 ports when familyId is 3. For i = 0 this gives
                            // 53*256+2 = 13570, and for i = 1 it gives 54*256+2 = 13826. The tx
                            // lock index is always one above the power status index, and other
                            // ports leave both fields unset.
                            port.powerStatusIndex = ((53 + i) * 256 + 2);
                            port.txLockStatusIndex = ((53 + i) * 256 + 3);
                        }
                    }
                    else if (port.portTypeId == 2)
                    {
                        // Family type 0: Ethernet
                        port.families.Add(port.portTypeId);
                        port.addressNet = ParentNet;
                    }
                    else
                    {
                        port.families.Add(port.portTypeId);
                        // Example: ParentNet 5 puts these ports on network 6.
                        port.addressNet = ParentNet + 1;
                    }
                    // The sequence equals the number in the port's name, 1-based within each port
                    // type row.
                    port.sequence = i + 1;

                    message.ports.Add(port);

                    // Each statement carries the same ID and values as the Port object just added.
                    // Only the name is quoted, so it is the only value passed through
                    // EscapeSqlLiteral.
                    message.sql +=
                        "INSERT INTO Port(PortID, DeviceID, PortTypeID, Sequence, Name, AddressNet, AddressNode) VALUES(" +
                        port.portId + ", " +
                        message.deviceId + ", " +
                        port.portTypeId + ", " +
                        port.sequence + ", '" +
                        EscapeSqlLiteral( port.name ) + "'," +
                        port.addressNet + ", " +
                        port.addressNode +
                        ");\n";
                }
            }
        }


        /// <summary>
        /// Creates Count audio ports for each DeviceAudioPortMap row, with unique names and with
        /// sequences counted per audio direction. After each port's INSERT is queued, its channels
        /// are created.
        /// </summary>
        private void PopulateCreateAudioPortMessages( 
            Device message,
            DeviceIndexes indices
            )
        {
            // First get the AudioPort info
            string getAPInfoSql = @"
                SELECT dapm.AudioPortTypeID, dapm.Count, apt.AudioDirectionID, BlockTypeID, Name, dapm.ChannelCount
                FROM DeviceAudioPortMap dapm, AudioPortType apt
                WHERE dapm.DeviceTypeID = " + message.deviceTypeId.ToString() + @"
                AND apt.AudioPortTypeID = dapm.AudioPortTypeID;";

            // Columns are read by position: 0 AudioPortTypeID, 1 Count, 2 AudioDirectionID, 3
            // BlockTypeID, 4 Name, 5 ChannelCount. The query has no ORDER BY, so rows arrive in
            // whatever order the database returns them.
            DataRowCollection apdata = readData( getAPInfoSql );

            // Starting at 0 means a first row with direction 0 does not trigger a reset. That
            // makes no difference, because seq is already 1 and usedNames is already empty.
            uint previousDirection = 0;
            uint seq = 1;
            // Holds names made earlier in this call for the current direction. Their inserts are
            // only queued, so the database query in UniquifyAudioPortName would not see them.
            ArrayList usedNames = new ArrayList();

            // Create the AudioPortTypes
            foreach( DataRow drAP in apdata )
            {
                uint currDirection = Convert.ToUInt32(drAP[2]);
                
                // Reset ordering
                if( currDirection != previousDirection ) {
                    // Sequence and names restart whenever the direction differs from the previous
                    // row's. Example: rows In (Count 2), In (Count 1), Out (Count 2) give
                    // sequences 1, 2, 3 and then 1, 2. A direction that appears again after a
                    // different one restarts at 1.
                    seq = 1;
                    usedNames.Clear();
                }
                previousDirection = currDirection;
                uint count = Convert.ToUInt32( drAP[1] );
                // i runs from 1 to count and is offered as the suggested "(i)" suffix for the
                // name.
                for( uint i = 1; i <= count; i++ ) {
                    // The sequence is captured before seq++ at the end of the loop, so the port
                    // and its channels share one value.
                    uint currSeq = seq;
                    Device.AudioPort ap = new Device.AudioPort();

                    ap.action = Device.AudioPort.AudioPortAction.Create;
                    // Example: name "Input" with i = 1 yields "Input (1)" when that is free in the
                    // database and in usedNames. Otherwise the lowest free "(n)" is used.
                    ap.name = UniquifyAudioPortName( Convert.ToString( drAP[4] ), i, usedNames );
                    usedNames.Add( ap.name );
                    ap.audioPortId = indices.AudioPort;
                    indices.AudioPort++;
                    ap.audioPortTypeId = Convert.ToUInt32(drAP[0]);
                    ap.sequence = currSeq;
                    ap.blockTypeId = Convert.ToUInt32(drAP[3]);
                    ap.direction = currDirection;
                    // Every port created from this row gets the same channel count.
                    uint numChannels = Convert.ToUInt32(drAP[5]);

                    // Add the audio port message
                    message.audioPorts.Add(ap);
                
                    // Add the sql
                    message.sql +=
                       "INSERT INTO AudioPort(AudioPortID, DeviceID, AudioPortTypeID, Sequence, Name) VALUES(" +
                        ap.audioPortId + ", " +
                        message.deviceId + ", " +
                        ap.audioPortTypeId + ", " +
                        ap.sequence + ", '" +
                        EscapeSqlLiteral( ap.name ) +
                        "');\n";

                    // Make seq
                    PopulateCreateChannelMessages(message, ref indices,ap, currSeq, numChannels);
                    // seq advances once per port, not once per channel.
                    seq++;
                }
            }
        }
        /// <summary>
        /// Adds channelCount channels to the port, with sequences starting at the port's sequence.
        /// Example: port sequence 3 and channelCount 2 give channels 3 and 4, named "Channel 3" and
        /// "Channel 4". The ports with sequences 1 and 2, each with 2 channels, therefore produce
        /// overlapping channel sequences 1, 2 and 2, 3. A count of 0 adds nothing. indices is
        /// passed by ref, so the channel counter's advance is kept after the call.
        /// </summary>
        private void PopulateCreateChannelMessages (Device message,ref DeviceIndexes indices, Device.AudioPort audioPort, uint sequence, uint channelCount)
        {
            uint layer =0;
            for (uint i = 0; i < channelCount; i++)
            {
                Device.Channel channel = new Device.Channel();
                channel.action = Device.Channel.ChannelAction.Create;
                channel.channelId = indices.Channel;
                indices.Channel ++;
                channel.sequence = sequence + layer;
                // The name is "Channel " plus digits, so it contains no quote, and no escaping is
                // applied to it below.
                channel.name = "Channel " + (sequence + layer);

                // add the channel message
                audioPort.channels.Add(channel);
                // layer always equals i here; both count the channels created so far for this
                // port.
                layer++;                
                // add the sql
                message.sql +=
                    "INSERT INTO Channel(ChannelID, AudioPortID, Sequence, Name) VALUES(" +
                    channel.channelId + ", " +
                    audioPort.audioPortId + ", " +
                    channel.sequence + ", '" +
                    channel.name + "');\n";
            }
        }

        /// <summary>
        /// Creates one peripheral for each PeripheralType row of the device type. Its address comes
        /// from the row's AddressRuleID, and its parameters are then created from its parameter
        /// group.
        /// </summary>
        private void PopulateCreatePeripheralMessages( 
            Device message,
            DeviceIndexes indices,
            uint parentNet,
            uint parentNode
            )
        {
            string getPeriphInfoSql = @"
                SELECT pt.PeripheralTypeID, pt.PeripheralParamGroupID, pt.ModelPeripheralID, pt.Name, ppg.Name, pt.AddressRuleID, pt.BaseNet, pt.BaseNode
                FROM PeripheralType pt, PeripheralParamGroup ppg
                WHERE pt.DeviceTypeID = " + message.deviceTypeId.ToString() + @"
                AND ppg.PeripheralParamGroupID = pt.PeripheralParamGroupID;";

            // Both selected name columns are called Name, so they are read by position below: 3 is
            // the peripheral type name and 4 is the parameter group name. The other columns are
            // read by name.
            DataRowCollection peridata = readData( getPeriphInfoSql );

            foreach( DataRow drPeriph in peridata )
            {
                Device.Peripheral peripheral = new Device.Peripheral();

                peripheral.action = Device.Peripheral.PeripheralAction.Create;

                peripheral.peripheralId = indices.Peripheral;
                indices.Peripheral++;

                peripheral.peripheralTypeId = Convert.ToUInt32(drPeriph["PeripheralTypeID"]);

                peripheral.modelPeripheralID = Convert.ToUInt32( drPeriph["ModelPeripheralID"] );

                peripheral.name = Convert.ToString(drPeriph[3]);

                peripheral.peripheralParameterGroupID = Convert.ToUInt32(drPeriph["PeripheralParamGroupID"]);
                
                peripheral.peripheralParameterGroupName = Convert.ToString(drPeriph[4]);

                peripheral.addressRule = Convert.ToUInt32( drPeriph["AddressRuleID"] );

                // A null BaseNet or BaseNode is read as 0.
                uint baseNet = Convert.ToUInt32( drPeriph["BaseNet"] != DBNull.Value ? drPeriph["BaseNet"] : 0);
                uint baseNode = Convert.ToUInt32( drPeriph["BaseNode"] != DBNull.Value ? drPeriph["BaseNode"] : 0);
            
                peripheral.address = new PeripheralAddress();

                // Example with parentNet 4, parentNode 17, BaseNet 9 and BaseNode 2: Base gives
                // 9/2, NetParentNodeBase gives 4/2, and NetParentNodeParent gives 4/17. A rule
                // value outside these cases leaves the address as the new PeripheralAddress holds
                // it.
                switch( (AddressRule)peripheral.addressRule )
                {
                    case AddressRule.NoAddress:
                        peripheral.address.network = 0;
                        peripheral.address.node = 0;
                        break;

                    case AddressRule.Base:
                        peripheral.address.network = baseNet;
                        peripheral.address.node = baseNode;
                        break;

                    case AddressRule.NetParentNodeBase:
                        peripheral.address.network = parentNet;
                        peripheral.address.node = baseNode;
                        break;

                    case AddressRule.NetParentNodeParent:
                        peripheral.address.network = parentNet;
                        peripheral.address.node = parentNode;
                        break;

                    default:
                        break;
                }

                message.peripherals.Add(peripheral);
            
                // The INSERT stores the resolved address, not the rule, so changing the rule logic
                // changes what is written.
                message.sql +=
                    "INSERT INTO Peripheral(PeripheralID, DeviceID, PeripheralTypeID, AddressNet, AddressNode) VALUES(" +
                    peripheral.peripheralId + ", " +
                    message.deviceId + ", " +
                    peripheral.peripheralTypeId + ", " +
                    peripheral.address.network + ", " +
                    peripheral.address.node +
                    ");\n";

                // indices goes by ref so the PeripheralParameter counter's advance stays visible
                // to the caller.
                PopulateCreatePeripheralParameterMessages(
                    message,
                    peripheral,
                    ref indices
                    );
            }
        }

        /// <summary>
        /// Builds one parameter for each PeripheralParameterType row in the peripheral's group.
        /// DataTypeID picks which typed field receives the default, min and max. lit collects the
        /// text written as Value. Only rows with Config set get an ID and an INSERT; all rows are
        /// added to peripheral.parameters.
        /// </summary>
        private void PopulateCreatePeripheralParameterMessages( 
            Device message,
            Device.Peripheral peripheral,
            ref DeviceIndexes indices
            )
        {   
            string getPeriphParamInfoSql = @"
                SELECT PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config
                FROM PeripheralParameterType
                WHERE PeripheralParamGroupID = " + peripheral.peripheralParameterGroupID.ToString() + ";";

            DataRowCollection periphparamdata = readData( getPeriphParamInfoSql );

            foreach( DataRow drPeriphParam in periphparamdata )
            {
                Device.PeripheralParameter periphParam = new Device.PeripheralParameter();

                periphParam.action = Device.PeripheralParameter.PeripheralParameterAction.Create;

                periphParam.peripheralParameterTypeId = Convert.ToUInt32(drPeriphParam["PeripheralParameterTypeID"]);

                // A null ParameterTypeID is read as 0.
                periphParam.parameterTypeId = Convert.ToUInt32(drPeriphParam["ParameterTypeID"] != DBNull.Value ? drPeriphParam["ParameterTypeID"] : 0);

                periphParam.parameter       = new PeripheralParameter();
                // DataTypeID is cast directly to the enum. A number with no matching case falls to
                // the switch's default, leaves every value unset and keeps lit empty.
                periphParam.parameter.type  = (PeripheralParameter.ParameterType)Convert.ToUInt32(drPeriphParam["DataTypeID"]);
                periphParam.parameter.index = Convert.ToUInt32(drPeriphParam["ParameterIndex"]);

                // Default, min and max objects exist only for non-null columns. The switch tests
                // for null before reading each column, so a null column is never converted.
                if (drPeriphParam["DefaultValue"] != DBNull.Value)
                    periphParam.defaultValue = new PeripheralParameter();

                if (drPeriphParam["Min"] != DBNull.Value)
                    periphParam.minValue = new PeripheralParameter();
                if (drPeriphParam["Max"] != DBNull.Value)
                    periphParam.maxValue = new PeripheralParameter();
                
                // An empty lit means there is no value to store; at the end it selects the INSERT
                // without a Value column.
                string lit="";

                switch( periphParam.parameter.type )
                {
                    case PeripheralParameter.ParameterType.Boolean:
                        if( periphParam.defaultValue != null )
                        {
                            // The bool is written as text through bool.ToString, so lit is "True"
                            // or "False".
                            periphParam.defaultValue.booleanValue = Convert.ToBoolean(drPeriphParam["DefaultValue"]);
                            periphParam.parameter.booleanValue = periphParam.defaultValue.booleanValue;
                            lit = periphParam.defaultValue.booleanValue.ToString();
                        }
                        if( periphParam.minValue != null )
                        {
                            periphParam.minValue.booleanValue = Convert.ToBoolean(drPeriphParam["Min"]);
                        }
                        if( periphParam.maxValue != null )
                        {
                            periphParam.maxValue.booleanValue = Convert.ToBoolean(drPeriphParam["Max"]);
                        }
                                
                        break;
                    
                    case PeripheralParameter.ParameterType.Integer:
                        if( periphParam.defaultValue != null )
                        {
                            // Example: a stored default of -3 sets integerValue to -3 and lit to
                            // "-3".
                            periphParam.defaultValue.integerValue = Convert.ToInt32(drPeriphParam["DefaultValue"]);
                            periphParam.parameter.integerValue = 
                                periphParam.defaultValue.integerValue;
                            lit = periphParam.defaultValue.integerValue.ToString();
                        }
                        if( periphParam.minValue != null )
                        {
                            periphParam.minValue.integerValue = Convert.ToInt32(drPeriphParam["Min"]);
                        }
                        if( periphParam.maxValue != null )
                        {
                            periphParam.maxValue.integerValue = Convert.ToInt32(drPeriphParam["Max"]);
                        }
        
                        break;

                    case PeripheralParameter.ParameterType.Float:
                        if( periphParam.defaultValue != null )
                        {
                            periphParam.defaultValue.floatValue = Convert.ToSingle(drPeriphParam["DefaultValue"]); 
                            periphParam.parameter.floatValue = periphParam.defaultValue.floatValue;
                            // float.ToString formats with the current culture, so the decimal
                            // separator in lit follows the machine's settings.
                            lit = periphParam.defaultValue.floatValue.ToString();
                        }
                        if( periphParam.minValue != null )
                        {
                            periphParam.minValue.floatValue = Convert.ToSingle(drPeriphParam["Min"]);
                        }
                        if( periphParam.maxValue != null )
                        {
                            periphParam.maxValue.floatValue = Convert.ToSingle(drPeriphParam["Max"]);
                        }
                        
                        break;

                    case PeripheralParameter.ParameterType.String:
                        if( periphParam.defaultValue != null )
                        {
                            periphParam.defaultValue.stringValue = Convert.ToString(drPeriphParam["DefaultValue"]);
                            periphParam.parameter.stringValue = periphParam.defaultValue.stringValue;
                            // The text default is stored as given. EscapeSqlLiteral quotes it when
                            // the INSERT is built.
                            lit = periphParam.defaultValue.stringValue;
                        }
                        if( periphParam.minValue != null )
                        {
                            periphParam.minValue.stringValue = Convert.ToString(drPeriphParam["Min"]);
                        }
                        if( periphParam.maxValue != null )
                        {
                            periphParam.maxValue.stringValue = Convert.ToString(drPeriphParam["Max"]);
                        }

                        break;

                    default:
                        break;
                }

                // The override runs after the type switch, so it replaces any default. It always
                // writes integerValue and the model number as lit, whatever the parameter's data
                // type.
                if( periphParam.parameter.index == SBR_CONFIGURED_MODEL_PERIPHERAL_INDEX )
                {
                    // Overwrite default value, which in the past was loaded from db and is now empty.
                    periphParam.parameter.integerValue = (int)message.model;
                    lit = periphParam.parameter.integerValue.ToString();
                }

                periphParam.name = Convert.ToString( drPeriphParam["Name"] );
                periphParam.writeable = Convert.ToBoolean( drPeriphParam["Writeable"] );
                periphParam.unsolicited = Convert.ToBoolean( drPeriphParam["Unsolicited"] );
                periphParam.initialize = Convert.ToBoolean( drPeriphParam["Initialize"] );
                periphParam.config = Convert.ToBoolean( drPeriphParam["Config"] );

                // Only config parameters consume a PeripheralParameter ID. Others get 0, take no
                // ID and produce no INSERT.
                if( periphParam.config == true )
                {
                    periphParam.peripheralParameterId = indices.PeripheralParameter;
                    indices.PeripheralParameter++;
                }
                else
                {
                    periphParam.peripheralParameterId = 0;
                }

                // These two checks run after the model override, so for these type IDs the forced
                // 0 or 1 wins over any earlier value or lit.
                if( periphParam.peripheralParameterTypeId == DICEJR_RX_STREAM0_PPTYPEID)
                {
                    lit = 0.ToString();
                    periphParam.parameter.integerValue = 0;
                }
                if( periphParam.peripheralParameterTypeId == DICEJR_RX_STREAM1_PPTYPEID)
                {
                    lit = 1.ToString();
                    periphParam.parameter.integerValue = 1;
                }

                peripheral.parameters.Add(periphParam);

                // Non-config parameters exist only in the message. Config ones become rows, with
                // or without a Value column depending on lit.
                if( periphParam.config == true )
                {
                    if( lit == "" )
                    {
                        message.sql +=
                            "INSERT INTO PeripheralParameter(PeripheralParameterId, PeripheralID, PeripheralParameterTypeID) VALUES(" +
                            periphParam.peripheralParameterId + ", " +
                            peripheral.peripheralId + ", " +
                            periphParam.peripheralParameterTypeId +
                            ");\n";
                    }
                    else
                    {
                        message.sql +=
                            "INSERT INTO PeripheralParameter(PeripheralParameterId, PeripheralID, PeripheralParameterTypeID, Value) VALUES(" +
                            periphParam.peripheralParameterId + ", " +
                            peripheral.peripheralId + ", " +
                            periphParam.peripheralParameterTypeId + ", '" +
                            EscapeSqlLiteral( lit ) +
                            "');\n";
                    }
                }
            }
        }

        /// <summary>
        /// Creates Count device controls for each DeviceControlMap row of the device type, in
        /// dcm.Sequence order. Each copy gets its own ID and its own controls.
        /// </summary>
        private void PopulateCreateDeviceControlMessages( 
            Device message,
            ref DeviceIndexes indices
            )
        {
            string getDCInfoSql = @"
                SELECT dcm.DeviceControlTypeID, dcm.Count, dcm.ReadOnly, dct.Name, dct.DefaultMode
                FROM DeviceControlMap dcm, DeviceControlType dct
                WHERE dcm.DeviceTypeID = " + message.deviceTypeId.ToString() + @"
                AND dct.DeviceControlTypeID = dcm.DeviceControlTypeID
                ORDER BY dcm.Sequence;";

            DataRowCollection dcdata = readData( getDCInfoSql );

            foreach( DataRow drDC in dcdata )
            {
                // A Count of 0 creates nothing for the row.
                uint dcCount = Convert.ToUInt32( drDC["Count"] );

                for( int i = 0; i < dcCount; i++ )
                {
                    Device.DeviceControl dcMsg = new Device.DeviceControl();

                    dcMsg.deviceControlTypeId = Convert.ToUInt32( drDC["DeviceControlTypeID"] );
                    // count holds the row's total on every copy, not the copy's position.
                    dcMsg.count = dcCount;
                    dcMsg.@readonly = Convert.ToBoolean( drDC["ReadOnly"] );
                    dcMsg.name = Convert.ToString( drDC["Name"] );
                    dcMsg.action = Device.DeviceControl.DeviceControlAction.Create;
                    dcMsg.mode = Convert.ToUInt32( drDC["DefaultMode"] );

                    message.deviceControls.Add( dcMsg );

                    // Add the SQL for the DeviceControl
                    uint dcId = indices.DeviceControl;

                    // Unlike the port and audio port inserts, this statement ends with ';' and no
                    // newline. Statements stay separated by the semicolon.
                    message.sql +=
                        "INSERT INTO DeviceControl(DeviceControlID, DeviceID, DeviceControlTypeID, Mode) VALUES(" +
                        dcId + ", " +
                        message.deviceId + ", " +
                        dcMsg.deviceControlTypeId + ", " +
                        dcMsg.mode +
                        ");";

                    // dcId was read before the increment, so the SQL and the object carry the same
                    // ID, and the next copy gets the next one.
                    dcMsg.deviceControlId = dcId;

                    indices.DeviceControl++;

                    // The type, read-only flag and ID are passed separately although they are also
                    // on dcMsg; the callee uses these arguments for its query and SQL.
                    PopulateCreateControlMessages(
                        message,
                        dcMsg,
                        ref indices,
                        dcMsg.deviceControlTypeId,
                        dcMsg.@readonly,
                        dcId
                        );
                }
            }
        }

        /// <summary>
        /// Creates one control for each DefaultControl row of the device control type. Each control
        /// inherits the read-only flag and gets its control parameters.
        /// </summary>
        private void PopulateCreateControlMessages( 
            Device message,
            Device.DeviceControl deviceControl,
            ref DeviceIndexes indices,
            uint DCTypeID,
            bool readOnly,
            uint DCID
            )
        {
            string getControlInfoSql = @"
                SELECT dc.ControlTypeID, ct.Name
                FROM DefaultControl dc, ControlType ct
                WHERE DeviceControlTypeID = " + DCTypeID.ToString() + @"
                AND ct.ControlTypeID = dc.ControlTypeID;";

            DataRowCollection cdata = readData( getControlInfoSql );

            foreach( DataRow drControl in cdata )
            {
                Device.Control control = new Device.Control();

                control.action = Device.Control.ControlAction.Create;
                // The ID is taken before the increment and is used below both in the Toggle name
                // and in the INSERT.
                control.controlId = indices.Control;

                indices.Control++;

                control.controlType = Convert.ToUInt32( drControl["ControlTypeID"] );
                control.name = Convert.ToString( drControl["Name"] );
                control.@readonly = readOnly;

                // typename keeps the raw control type name before the Toggle renaming below
                // changes name.
                control.typename = control.name;
                
                // ReadOnly is written as the literal 1 or 0.
                string r = readOnly ? "1" : "0";
                
                // Example with controlId 7: DCTypeID 1 names it "Toggle (11)", DCTypeID 2 names it
                // "Toggle (5)", and any other type keeps "Toggle".
                if (control.name == "Toggle")
                {
                    if (DCTypeID == 1)
                        control.name = "Toggle (" + (control.controlId + 4) + ")";
                    else if (DCTypeID == 2)
                        control.name = "Toggle (" + (control.controlId - 2) + ")";
                }


                deviceControl.controls.Add( control );

                // Grouping and Sequence are always written as 0. The name is the possibly renamed
                // one, escaped.
                message.sql +=
                    "INSERT INTO Control(ControlID, DeviceControlID, ControlTypeID, Grouping, Sequence, ReadOnly, Name) VALUES(" +
                    control.controlId + ", " +
                    DCID + ", " +
                    control.controlType + ", 0, 0, " +
                    r + ", '" +
                    EscapeSqlLiteral( control.name ) +
                    "');";

                PopulateCreateControlParameterMessages(
                    message,
                    control,
                    ref indices
                    );
            }
        }

        /// <summary>
        /// Adds exactly three control parameters per control: Label (type 5, not controllable),
        /// Enabled (type 6, controllable, controlTypeId 1), and a value parameter whose type equals
        /// the control type. They take consecutive IDs; with the counter at 40 they get 40, 41 and
        /// 42, and the counter ends at 43.
        /// </summary>
        private void PopulateCreateControlParameterMessages( 
            Device message,
            Device.Control control,
            ref DeviceIndexes indices
            )
        {
            // Always add the Label controlparam
            Device.ControlParameter label = new Device.ControlParameter();

            label.controlParameterId = indices.ControlParameter;
            indices.ControlParameter++;
            label.controlId = control.controlId;
            label.controlParameterTypeId = 5;   // Label control parameter type always 5.
            label.peripheralParameterId = 0;    // Persistent: The controlparam has no peripheral linkage by default. 
            label.name = "Label";
            label.controllable = false;
            label.controlTypeId = 0;

            control.controlParameters.Add( label );

            message.sql +=
                "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) VALUES (" +
                label.controlParameterId + ", " +
                label.controlId + ", " +
                label.controlParameterTypeId + ", " +
                label.peripheralParameterId +
                ");";

            // Always add the Enabled controlparam.
            Device.ControlParameter enabled = new Device.ControlParameter();
            enabled.controlParameterId = indices.ControlParameter;
            indices.ControlParameter++;
            enabled.controlId = control.controlId;
            // Enabled is the only one of the three fixed with controlTypeId 1; Label uses 0.
            enabled.controlParameterTypeId = 6; // Type always 6.
            enabled.peripheralParameterId = 0;
            enabled.name = "Enabled";
            enabled.controllable = true;
            enabled.controlTypeId = 1; // Type always 1.

            control.controlParameters.Add( enabled );

            message.sql +=
                "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) VALUES (" +
                enabled.controlParameterId + ", " +
                enabled.controlId + ", " +
                enabled.controlParameterTypeId + ", " +
                enabled.peripheralParameterId +
                ");";

            // Figure out what kind of controlparam this is.
            Device.ControlParameter controlParameter = new Device.ControlParameter();
            controlParameter.controlParameterId = indices.ControlParameter;
            indices.ControlParameter++;
            controlParameter.controlId = control.controlId;
            // The value parameter's type is copied from the control type, so the switch below
            // depends on ControlType IDs 1 to 4.
            controlParameter.controlParameterTypeId = control.controlType;
            controlParameter.peripheralParameterId = 0;
            controlParameter.controllable = true;
            controlParameter.controlTypeId = control.controlType;
            
            // Types 1 to 4 get a value name. Any other type leaves name unset. The name only lives
            // on the message; the INSERT does not store it.
            switch( controlParameter.controlParameterTypeId )
            {
                case 1:     // Bypass
                    controlParameter.name = "BooleanValue";
                    break;
                case 2:     // InvokeOnce
                    controlParameter.name = "CommandValue";
                    break;
                case 3: // Mode
                    controlParameter.name = "SelectorValue";
                    break;
                case 4:     // Fader
                    controlParameter.name = "LevelValue";
                    break;
                default:
                    break;
            }

            control.controlParameters.Add( controlParameter );

            message.sql +=
                "INSERT INTO ControlParameter (ControlParameterID, ControlID, ControlParameterTypeID, PeripheralParameterID) VALUES (" +
                controlParameter.controlParameterId + ", " +
                controlParameter.controlId + ", " +
                controlParameter.controlParameterTypeId + ", " +
                controlParameter.peripheralParameterId +
                ");";
        }

        /// <summary>
        /// Returns MAX(&lt;table&gt;ID)+1, or 1 when the table is empty. The ID column is named by
        /// appending "ID" to the table name, so Port reads PortID. Example: a highest PortID of 41
        /// returns 42.
        /// </summary>
        public uint getNextIndex(string tableName)
        {
            uint returnVal = 1;

            string getIndexSql = "SELECT Max(" + tableName + "ID) FROM " + tableName + ";";

            DataRowCollection portData = readData( getIndexSql );

            // MAX over an empty table still yields one row, holding NULL, so indexing row 0 is
            // valid and NULL keeps the result at 1.
            if( portData[0][0] != DBNull.Value )
            {
                returnVal = Convert.ToUInt32( portData[0][0] ) + 1;
            }

            return returnVal;
        }

        /// <summary>
        /// Seeds every counter from the current database contents. The port counter is read from
        /// the Port table. Inserts still queued in a message's sql are not counted, so counters
        /// from two calls made before either message's SQL runs would start at the same values.
        /// </summary>
        private DeviceIndexes GetNextDeviceIndexes()
        {
            return new DeviceIndexes()
            {
                Device = getNextIndex("Device"),
                DevicePort = getNextIndex("Port"),
                AudioPort = getNextIndex("AudioPort"),
                Channel = getNextIndex("Channel"),
                Peripheral = getNextIndex("Peripheral"),
                PeripheralParameter = getNextIndex("PeripheralParameter"),
                DeviceControl = getNextIndex("DeviceControl"),
                Control = getNextIndex("Control"),
                ControlParameter = getNextIndex("ControlParameter")
            };
        }

        /// <summary>
        /// Returns name, or name with the lowest free " (n)" suffix, among existing devices of the
        /// same type. Example with autoAppendSuffix false: "Amp" is returned when not taken. When
        /// {"Amp"} is taken, "Amp (1)" is returned, and when {"Amp", "Amp (1)"} are taken, "Amp
        /// (2)". With autoAppendSuffix true, "Amp (1)" is tried first, even when plain "Amp" is
        /// free.
        /// </summary>
        public string UniquifyDeviceName( uint deviceTypeID, string name, bool autoAppendSuffix )
        {
            // LIKE 'name%' only narrows the list to candidates. The exact check is the
            // ArrayList.Contains test below, so extra matches from SQLite's case-insensitive ASCII
            // matching or from % and _ in the name only add names that are never equal to a
            // candidate.
            string getDeviceNamesSql = @"
                SELECT Name
                FROM Device
                WHERE DeviceTypeID = " + deviceTypeID.ToString() + @" AND Name LIKE '" + EscapeSqlLiteral( name ) + "%';";

            DataRowCollection drNames = readData( getDeviceNamesSql );

            ArrayList usedNames = new ArrayList();
            foreach( DataRow dr in drNames )
            {
                usedNames.Add( Convert.ToString( dr[0] ) );
            }

            {
                string firstCandidate = name;
                if( autoAppendSuffix )
                {
                    firstCandidate = name + " (1)";
                }

                // With no device of this type sharing the prefix, the first candidate cannot
                // clash.
                if( usedNames.Count == 0 )  
                    return firstCandidate;

                if( !usedNames.Contains( firstCandidate ) )
                    return firstCandidate;    // It's unique

                // The name was taken, so we need to figure out what to suffix onto the end to
                // make it unique.  There will be at most n+1 iterations.
                {
                    string candidate = name;
                    int i;
                    // At most Count names can be taken, so among the Count+1 candidates tried here
                    // at least one is free, and the loop always breaks on a free name.
                    for( i = 1; i <= usedNames.Count + 1; i++ )
                    {
                        candidate = name + " (" + i + ")";
                        if( !usedNames.Contains( candidate ) )
                            break;  // found the unique name!
                    }

                    return candidate;
                }
            }
        }

        /// <summary>
        /// Deletes the device and all its child rows in one executed batch, children first. Each
        /// child DELETE finds its rows through subqueries on the parent tables, so a parent deleted
        /// first would leave its children unmatched. Channels and audio port links go before audio
        /// ports, peripheral parameters before peripherals, and control parameters before controls
        /// before device controls. The SQL is also left in ddMsg.sql, and the same object is
        /// returned.
        /// </summary>
        public Device DeleteDevice(Device ddMsg)
        {
            uint did = ddMsg.deviceId;
            // selector is already a string, so its later ToString calls return it unchanged.
            string selector = did.ToString();

            // Delete all the associated audioport sql
            ddMsg.sql = "DELETE FROM Channel WHERE AudioPortID IN (SELECT AudioPortID FROM AudioPort WHERE DeviceID = " + selector.ToString() + ");" +
                "DELETE FROM AudioPortLink WHERE AudioPortID IN (SELECT AudioPortID FROM AudioPort WHERE DeviceID = " + selector.ToString() + ");" +
                "DELETE FROM AudioPort WHERE DeviceID = " + selector.ToString() + ";" +
            // Delete all the associated peripheral sql
                "DELETE FROM PeripheralParameter WHERE PeripheralID IN (SELECT PeripheralID FROM Peripheral WHERE DeviceID = "+selector.ToString()+");" +
                "DELETE FROM Peripheral WHERE DeviceID = " + selector.ToString() + ";" +
            // Delete all the associated port sql
                "DELETE FROM Port WHERE DeviceID = " + selector.ToString() + ";" +
            // Delete all the associated control sql
                "DELETE FROM ControlParameter WHERE ControlID IN (SELECT ControlID FROM Control WHERE DeviceControlID IN (SELECT DeviceControlID FROM DeviceControl WHERE DeviceID = "+selector.ToString()+"));" + 
                "DELETE FROM Control WHERE DeviceControlID IN (SELECT DeviceControlID FROM DeviceControl WHERE DeviceID = " + selector.ToString() +");" +
                "DELETE FROM DeviceControl WHERE DeviceID = " + selector.ToString() + ";" + 
            //Lastly, delete device
                "DELETE FROM Device WHERE DeviceID = " + selector.ToString() + ";";
            ExecuteSQL(ddMsg.sql);
            return ddMsg;
        }
        
        /// <summary>
        /// Suggests "name (sequence)" and falls back to the lowest free "name (n)". Taken names are
        /// the database's audio ports with that prefix across all devices, plus the names already
        /// made in the current call. Example: name "Out", sequence 2, with "Out (2)" taken and "Out
        /// (1)" free, returns "Out (1)", so the suffix need not match the port's sequence.
        /// </summary>
        private string UniquifyAudioPortName( string name, uint sequence, ArrayList usedNames )
        {
            string getAudioPortNamesSql = @"
                SELECT Name
                FROM AudioPort
                WHERE Name LIKE '" + EscapeSqlLiteral( name ) + "%'";

            DataRowCollection drNames = readData( getAudioPortNamesSql );

            ArrayList usedNamesInDB = new ArrayList();
            foreach( DataRow dr in drNames )
            {
                usedNamesInDB.Add( Convert.ToString( dr[0] ) );
            }

            // Merging the pending names keeps ports created in the same call from getting
            // identical names, since their inserts have not run yet.
            foreach( string usedName in usedNames )
            {
                usedNamesInDB.Add( usedName );
            }

            string firstCandidate = name + " (" + sequence.ToString() + ")";

            if( usedNamesInDB.Count == 0 )  
                return firstCandidate;

            if( !usedNamesInDB.Contains( firstCandidate ) ) 
                return firstCandidate;    // It's unique

            // The name was taken, so we need to figure out what to suffix onto the end to
            // make it unique.  There will be at most n+1 iterations.
            {
                string candidate = name;
                int i;
                // As with device names, at most Count names are taken, so one of the Count+1
                // candidates is always free.
                for( i = 1; i <= usedNamesInDB.Count + 1; i++ )
                {
                    candidate = name + " (" + i + ")";
                    if( !usedNamesInDB.Contains( candidate ) )
                        break;  // found the unique name!
                }

                return candidate;
            }
        }

    }
}
