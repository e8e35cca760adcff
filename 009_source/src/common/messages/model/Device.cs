/*
 * Wire model of a device tree for protobuf-net. A Device holds ports, audio ports, peripherals and
 * device controls, and a Port can hold a whole child Device, so one message can nest devices to
 * any depth. Devices, ports, audio ports, channels, peripherals, peripheral parameters, device
 * controls and controls each carry a required id and an optional action: create, update, delete or
 * create-or-update. Optional scalars and strings keep a nullable backing value. Getters read unset
 * as 0, false, "" or Create, while the Specified flags and ShouldSerialize methods decide what
 * protobuf-net writes. Nested messages are written only when non-null, and lists only when they
 * hold items.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    /// <summary>
    /// Root message. deviceId is field 1 and the only required member. Fields 2 to 8 and 13 are
    /// optional scalars and strings, and fields 9 to 12 are the four child lists. All field numbers
    /// are below 16, so every tag here fits in one byte.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"Device")]
    public class Device : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Plain uint with no presence flag. As a required field, a 0 is written like any other id.
        /// </summary>
        private uint _deviceId;
        /// <summary>
        /// Null while no action is set. The wire carries an action only when this holds a value, so
        /// a receiver can tell an explicit Create from no action.
        /// </summary>
        private global::System.Nullable<DeviceAction> _action;
        private global::System.Nullable<uint> _deviceTypeId;
        private global::System.Nullable<uint> _familyId;
        private global::System.Nullable<uint> _portId;
        private global::System.Nullable<uint> _model;
        private global::System.Nullable<bool> _isHost;
        /// <summary>
        /// Null means no name was set or received. The getter hides this by returning "", so
        /// presence must be read from nameSpecified.
        /// </summary>
        private string _name;
        /// <summary>
        /// The four child lists are readonly and built with the object, so they are never null.
        /// Callers fill them with Add, and protobuf-net appends decoded items to these same lists.
        /// </summary>
        private readonly System.Collections.Generic.List<Device.Port> _ports = new System.Collections.Generic.List<Device.Port>();
        private readonly System.Collections.Generic.List<Device.AudioPort> _audioPorts = new System.Collections.Generic.List<Device.AudioPort>();
        private readonly System.Collections.Generic.List<Device.Peripheral> _peripherals = new System.Collections.Generic.List<Device.Peripheral>();
        private readonly System.Collections.Generic.List<Device.DeviceControl> _deviceControls = new System.Collections.Generic.List<Device.DeviceControl>();
        /// <summary>
        /// Follows the same presence rules as _name: null means not sent, and the getter turns that
        /// into "".
        /// </summary>
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public Device()
        {
        }

        /// <summary>
        /// IsRequired makes protobuf-net write deviceId even when it is 0. With id 300 the bytes
        /// are tag 0x08, then the varint 0xAC 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"deviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint deviceId
        {
            get
            {
                return this._deviceId;
            }
            set
            {
                this._deviceId = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DeviceAction action
        {
            get
            {
                // An unset action reads as Create, so action alone cannot tell a sent Create from
                // no action. Use actionSpecified for that.
                return this._action == null ? DeviceAction.Create : _action.GetValueOrDefault();
            }
            set
            {
                this._action = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
            get { return this._action != null; }
            set
            {
                // Changes state only when the flag differs from the current presence. On a new
                // Device, actionSpecified = true stores the getter's result, Create (1), which is
                // then written as bytes 0x10 0x01. actionSpecified = false on a set action stores
                // null and drops field 2 from the output. Setting the state it already has changes
                // nothing.
                if (value == (this._action == null))
                {
                    this._action = value ? this.action : (global::System.Nullable<DeviceAction>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net looks for ShouldSerialize{name} and writes field 2 only when this returns
        /// true. An action assigned through the setter is therefore written even when it equals
        /// Create, the same as the default read.
        /// </summary>
        private bool ShouldSerializeaction() { return actionSpecified; }
        /// <summary>
        /// Named by the System.ComponentModel Reset{name} convention. It unsets the action through
        /// actionSpecified, after which the getter reads Create again.
        /// </summary>
        private void Resetaction() { actionSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"deviceTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint deviceTypeId
        {
            get
            {
                // Unset reads as 0. deviceTypeIdSpecified separates that from a sent 0, and a set
                // value goes out as tag 0x18 plus its varint.
                return this._deviceTypeId == null ? default(uint) : _deviceTypeId.GetValueOrDefault();
            }
            set
            {
                this._deviceTypeId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool deviceTypeIdSpecified
        {
            get { return this._deviceTypeId != null; }
            set
            {
                if (value == (this._deviceTypeId == null))
                {
                    this._deviceTypeId = value ? this.deviceTypeId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializedeviceTypeId() { return deviceTypeIdSpecified; }
        private void ResetdeviceTypeId() { deviceTypeIdSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"familyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint familyId
        {
            get
            {
                // A uint in TwosComplement format, which for unsigned values is a plain varint.
                // familyId 5 costs tag 0x20 plus one byte, and 200 costs tag 0x20 plus two bytes,
                // 0xC8 0x01.
                return this._familyId == null ? default(uint) : _familyId.GetValueOrDefault();
            }
            set
            {
                this._familyId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool familyIdSpecified
        {
            get { return this._familyId != null; }
            set
            {
                if (value == (this._familyId == null))
                {
                    this._familyId = value ? this.familyId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializefamilyId() { return familyIdSpecified; }
        private void ResetfamilyId() { familyIdSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"portId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint portId
        {
            get
            {
                // Unset reads as 0. This is Device's own field 5, held apart from the required
                // portId inside each Port entry of the ports list.
                return this._portId == null ? default(uint) : _portId.GetValueOrDefault();
            }
            set
            {
                this._portId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool portIdSpecified
        {
            get { return this._portId != null; }
            set
            {
                if (value == (this._portId == null))
                {
                    this._portId = value ? this.portId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeportId() { return portIdSpecified; }
        private void ResetportId() { portIdSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint model
        {
            get
            {
                // Unset reads as 0. A value of 129 is written as tag 0x30 and the two varint bytes
                // 0x81 0x01.
                return this._model == null ? default(uint) : _model.GetValueOrDefault();
            }
            set
            {
                this._model = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool modelSpecified
        {
            get { return this._model != null; }
            set
            {
                if (value == (this._model == null))
                {
                    this._model = value ? this.model : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializemodel() { return modelSpecified; }
        private void Resetmodel() { modelSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"isHost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isHost
        {
            get
            {
                // Unset reads as false, the same as a sent false, so isHostSpecified is the only
                // way to tell the two apart. A set value goes out as tag 0x38 and one byte, 0 or
                // 1.
                return this._isHost == null ? default(bool) : _isHost.GetValueOrDefault();
            }
            set
            {
                this._isHost = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool isHostSpecified
        {
            get { return this._isHost != null; }
            set
            {
                if (value == (this._isHost == null))
                {
                    this._isHost = value ? this.isHost : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializeisHost() { return isHostSpecified; }
        private void ResetisHost() { isHostSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get
            {
                // A null name reads as "", so code checking the result for null never sees it.
                // nameSpecified reports whether a name was actually set or received.
                return _name ?? "";
            }
            set
            {
                this._name = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified
        {
            get { return this._name != null; }
            set
            {
                if (value == (this._name == null))
                {
                    // Setting nameSpecified = true on an unset name stores "", so an empty string
                    // goes out as tag 0x42 with length 0. Setting it false stores null, and
                    // nothing is written. Assigning name = null has the same effect as false.
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net writes field 8 only when this returns true. A name of "" is sent; an unset
        /// name is not.
        /// </summary>
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(9, Name = @"ports", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Device.Port> ports
        {
            // Each Port is written as its own length-delimited field-9 entry, with tag 0x4A, in
            // list order. Decoding appends entries in arrival order. A Port holding only portId 1
            // is the body 0x08 0x01, sent as 0x4A 0x02 0x08 0x01.
            get { return _ports; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(10, Name = @"audioPorts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Device.AudioPort> audioPorts
        {
            // Field-10 entries, tag 0x52. An empty list writes nothing, so after a decode an empty
            // list and a list never sent look the same.
            get { return _audioPorts; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(11, Name = @"peripherals", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Device.Peripheral> peripherals
        {
            // Field-11 entries, tag 0x5A, one length-delimited Peripheral each. The length prefix
            // covers the whole peripheral, including its address and parameters.
            get { return _peripherals; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(12, Name = @"deviceControls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Device.DeviceControl> deviceControls
        {
            // Field-12 entries, tag 0x62, one DeviceControl each. Their Control entries nest two
            // levels further down, each level adding its own tag and length prefix.
            get { return _deviceControls; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
                // Unset reads as "". sqlSpecified and ShouldSerializesql follow the same rules as
                // name, here for field 13 with tag 0x6A.
                return _sql ?? "";
            }
            set
            {
                this._sql = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sqlSpecified
        {
            get { return this._sql != null; }
            set
            {
                if (value == (this._sql == null))
                {
                    this._sql = value ? this.sql : (string)null;
                }
            }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Actions a receiver applies to a device. The numbers given here are the values written on
        /// the wire as varints after tag 0x10.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceAction")]
        public enum DeviceAction
        {
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
            Create = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
            Update = 2,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
            Delete = 3,

            /// <summary>
            /// INSERT shares the value 1 with Create. Both names compare equal to a decoded 1, and
            /// either one assigned to action sends the same byte.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"INSERT", Value=1)]
            INSERT = 1,

            /// <summary>
            /// CREATE_OR_UPDATE is 4, written as the single byte 0x04. An unset action still reads
            /// as Create, not as this value.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
            CREATE_OR_UPDATE = 4,
        }

        /// <summary>
        /// A port of a device. portId is required, and the other members are optional. A Port can
        /// refer to a child device both by id (childDeviceId) and by a whole nested Device
        /// (childDevice); the two are set and written independently.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"Port")]
        public class Port : global::ProtoBuf.IExtensible
        {
            private uint _portId;
            private global::System.Nullable<PortAction> _action;
            private global::System.Nullable<uint> _portTypeId;
            private global::System.Nullable<uint> _sequence;
            private global::System.Nullable<uint> _addressNet;
            private global::System.Nullable<uint> _addressNode;
            private string _name;
            private readonly System.Collections.Generic.List<uint> _families = new System.Collections.Generic.List<uint>();
            /// <summary>
            /// Set independently of _childDevice; nothing in this class keeps the two in step.
            /// </summary>
            private global::System.Nullable<uint> _childDeviceId;
            /// <summary>
            /// Holds a nested Device. Writing a Port writes the whole subtree below it, so a chain
            /// of ports and child devices grows the message with a tag and length prefix at every
            /// level.
            /// </summary>
            private Device _childDevice;
            private global::System.Nullable<uint> _powerStatusIndex;
            private global::System.Nullable<uint> _txLockStatusIndex;
            private global::ProtoBuf.IExtension extensionObject;

            public Port()
            {
            }

            /// <summary>
            /// Required field 1 of Port, written even when 0. Ids below 128 take one byte after tag
            /// 0x08.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"portId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint portId
            {
                get
                {
                    return this._portId;
                }
                set
                {
                    this._portId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public PortAction action
            {
                get
                {
                    // An unset action reads as PortAction.Create. actionSpecified tells an
                    // explicit Create from none, as in Device.
                    return this._action == null ? PortAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        // On a new Port, actionSpecified = true stores Create (1), so bytes 0x10
                        // 0x01 appear in the port body. Setting false stores null, and field 2 is
                        // left out.
                        this._action = value ? this.action : (global::System.Nullable<PortAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"portTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint portTypeId
            {
                get
                {
                    return this._portTypeId == null ? default(uint) : _portTypeId.GetValueOrDefault();
                }
                set
                {
                    this._portTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool portTypeIdSpecified
            {
                get { return this._portTypeId != null; }
                set
                {
                    if (value == (this._portTypeId == null))
                    {
                        this._portTypeId = value ? this.portTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeportTypeId() { return portTypeIdSpecified; }
            private void ResetportTypeId() { portTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint sequence
            {
                get
                {
                    // Unset reads as 0, so check sequenceSpecified where order matters. The ports
                    // list keeps its own order on the wire whatever this number holds.
                    return this._sequence == null ? default(uint) : _sequence.GetValueOrDefault();
                }
                set
                {
                    this._sequence = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool sequenceSpecified
            {
                get { return this._sequence != null; }
                set
                {
                    if (value == (this._sequence == null))
                    {
                        this._sequence = value ? this.sequence : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializesequence() { return sequenceSpecified; }
            private void Resetsequence() { sequenceSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"addressNet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint addressNet
            {
                get
                {
                    // addressNet (field 5) and addressNode (field 6) are separate optional
                    // varints. Each is written only when set, so one can be sent without the
                    // other.
                    return this._addressNet == null ? default(uint) : _addressNet.GetValueOrDefault();
                }
                set
                {
                    this._addressNet = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool addressNetSpecified
            {
                get { return this._addressNet != null; }
                set
                {
                    if (value == (this._addressNet == null))
                    {
                        // Setting addressNetSpecified = true on an unset value stores 0, which
                        // then goes out as tag 0x28 and byte 0x00.
                        this._addressNet = value ? this.addressNet : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeaddressNet() { return addressNetSpecified; }
            private void ResetaddressNet() { addressNetSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"addressNode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint addressNode
            {
                get
                {
                    return this._addressNode == null ? default(uint) : _addressNode.GetValueOrDefault();
                }
                set
                {
                    this._addressNode = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool addressNodeSpecified
            {
                get { return this._addressNode != null; }
                set
                {
                    if (value == (this._addressNode == null))
                    {
                        this._addressNode = value ? this.addressNode : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeaddressNode() { return addressNodeSpecified; }
            private void ResetaddressNode() { addressNodeSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    // As in Device, null reads as "". Port's name is field 7, so a set name starts
                    // with tag 0x3A followed by its UTF-8 length.
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, Name = @"families", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public System.Collections.Generic.List<uint> families
            {
                // Repeated uint field 8, not packed. Each family id gets its own tag 0x40 and
                // varint, so ids 1, 2 and 3 take 6 bytes. The list is readonly and never null.
                get { return _families; }
            }

            [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"childDeviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint childDeviceId
            {
                get
                {
                    // Unset reads as 0. childDeviceIdSpecified is needed to tell no child id from
                    // a child id of 0.
                    return this._childDeviceId == null ? default(uint) : _childDeviceId.GetValueOrDefault();
                }
                set
                {
                    this._childDeviceId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool childDeviceIdSpecified
            {
                get { return this._childDeviceId != null; }
                set
                {
                    if (value == (this._childDeviceId == null))
                    {
                        this._childDeviceId = value ? this.childDeviceId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializechildDeviceId() { return childDeviceIdSpecified; }
            private void ResetchildDeviceId() { childDeviceIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"childDevice", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public Device childDevice
            {
                get
                {
                    // Returns null when no child was set or received. Message-typed fields have no
                    // Specified flag, so null is the only marker of absence.
                    return _childDevice;
                }
                set
                {
                    this._childDevice = value;
                }
            }
            /// <summary>
            /// A nested message is written only when it is non-null. Setting childDevice = null
            /// removes field 10 from the output.
            /// </summary>
            private bool ShouldSerializechildDevice() { return _childDevice != null; }

            [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"powerStatusIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint powerStatusIndex
            {
                get
                {
                    // Optional field 11, written after tag 0x58 when set. Unset reads as 0.
                    return this._powerStatusIndex == null ? default(uint) : _powerStatusIndex.GetValueOrDefault();
                }
                set
                {
                    this._powerStatusIndex = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool powerStatusIndexSpecified
            {
                get { return this._powerStatusIndex != null; }
                set
                {
                    if (value == (this._powerStatusIndex == null))
                    {
                        this._powerStatusIndex = value ? this.powerStatusIndex : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializepowerStatusIndex() { return powerStatusIndexSpecified; }
            private void ResetpowerStatusIndex() { powerStatusIndexSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"txLockStatusIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint txLockStatusIndex
            {
                get
                {
                    // Optional field 12, written after tag 0x60 when set. It follows the same
                    // presence rules as powerStatusIndex.
                    return this._txLockStatusIndex == null ? default(uint) : _txLockStatusIndex.GetValueOrDefault();
                }
                set
                {
                    this._txLockStatusIndex = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool txLockStatusIndexSpecified
            {
                get { return this._txLockStatusIndex != null; }
                set
                {
                    if (value == (this._txLockStatusIndex == null))
                    {
                        this._txLockStatusIndex = value ? this.txLockStatusIndex : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializetxLockStatusIndex() { return txLockStatusIndexSpecified; }
            private void ResettxLockStatusIndex() { txLockStatusIndexSpecified = false; }

            /// <summary>
            /// Port actions use the same numbers as DeviceAction: 1 Create, 2 Update, 3 Delete and
            /// 4 CREATE_OR_UPDATE, without an INSERT alias.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name=@"PortAction")]
            public enum PortAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,
            }

            /// <summary>
            /// Store for fields Port does not define. protobuf-net keeps them on decode so they are
            /// written back on re-encode.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// An audio port with its channels. It has a required audioPortId, an optional action,
        /// type, sequence, blockTypeId, direction and name, and a list of Channel entries in field
        /// 8.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"AudioPort")]
        public class AudioPort : global::ProtoBuf.IExtensible
        {
            private uint _audioPortId;
            private global::System.Nullable<AudioPortAction> _action;
            private global::System.Nullable<uint> _audioPortTypeId;
            private global::System.Nullable<uint> _sequence;
            private global::System.Nullable<uint> _blockTypeId;
            private global::System.Nullable<uint> _direction;
            private string _name;
            /// <summary>
            /// Readonly and never null. It holds the port's channels in the order they were added
            /// or received.
            /// </summary>
            private readonly System.Collections.Generic.List<Device.Channel> _channels = new System.Collections.Generic.List<Device.Channel>();
            private global::ProtoBuf.IExtension extensionObject;

            public AudioPort()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"audioPortId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint audioPortId
            {
                get
                {
                    // Required field 1, so written even when 0. Audio port 1 encodes as bytes 0x08
                    // 0x01.
                    return this._audioPortId;
                }
                set
                {
                    this._audioPortId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public AudioPortAction action
            {
                get
                {
                    // An unset action reads as AudioPortAction.Create. Check actionSpecified
                    // before treating it as a real request.
                    return this._action == null ? AudioPortAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        this._action = value ? this.action : (global::System.Nullable<AudioPortAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"audioPortTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint audioPortTypeId
            {
                get
                {
                    return this._audioPortTypeId == null ? default(uint) : _audioPortTypeId.GetValueOrDefault();
                }
                set
                {
                    this._audioPortTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool audioPortTypeIdSpecified
            {
                get { return this._audioPortTypeId != null; }
                set
                {
                    if (value == (this._audioPortTypeId == null))
                    {
                        this._audioPortTypeId = value ? this.audioPortTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeaudioPortTypeId() { return audioPortTypeIdSpecified; }
            private void ResetaudioPortTypeId() { audioPortTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint sequence
            {
                get
                {
                    return this._sequence == null ? default(uint) : _sequence.GetValueOrDefault();
                }
                set
                {
                    this._sequence = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool sequenceSpecified
            {
                get { return this._sequence != null; }
                set
                {
                    if (value == (this._sequence == null))
                    {
                        this._sequence = value ? this.sequence : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializesequence() { return sequenceSpecified; }
            private void Resetsequence() { sequenceSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"blockTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint blockTypeId
            {
                get
                {
                    // Optional field 5. Unset reads as 0, so blockTypeIdSpecified decides whether
                    // a 0 was actually sent.
                    return this._blockTypeId == null ? default(uint) : _blockTypeId.GetValueOrDefault();
                }
                set
                {
                    this._blockTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool blockTypeIdSpecified
            {
                get { return this._blockTypeId != null; }
                set
                {
                    if (value == (this._blockTypeId == null))
                    {
                        this._blockTypeId = value ? this.blockTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeblockTypeId() { return blockTypeIdSpecified; }
            private void ResetblockTypeId() { blockTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint direction
            {
                get
                {
                    // Held as a plain uint that the code gives no meaning to. Unset reads as 0.
                    return this._direction == null ? default(uint) : _direction.GetValueOrDefault();
                }
                set
                {
                    this._direction = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool directionSpecified
            {
                get { return this._direction != null; }
                set
                {
                    if (value == (this._direction == null))
                    {
                        // directionSpecified = true on an unset value stores 0, written as tag
                        // 0x30 and byte 0x00. Setting false returns it to null.
                        this._direction = value ? this.direction : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializedirection() { return directionSpecified; }
            private void Resetdirection() { directionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, Name = @"channels", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public System.Collections.Generic.List<Device.Channel> channels
            {
                // Field-8 entries with tag 0x42, one length-delimited Channel each. A channel with
                // id 2 and name "L" is the 5-byte body 0x08 0x02 0x22 0x01 0x4C, sent here as 0x42
                // 0x05 followed by those bytes.
                get { return _channels; }
            }

            /// <summary>
            /// Same numbering as PortAction; an unset action reads as Create.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name=@"AudioPortAction")]
            public enum AudioPortAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// The smallest item of the tree: a required channelId with an optional action, sequence
        /// and name, and no child lists.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"Channel")]
        public class Channel : global::ProtoBuf.IExtensible
        {
            private uint _channelId;
            private global::System.Nullable<ChannelAction> _action;
            private global::System.Nullable<uint> _sequence;
            private string _name;
            private global::ProtoBuf.IExtension extensionObject;

            public Channel()
            {
            }

            /// <summary>
            /// Required field 1, so written even when 0. A channel id of 130 takes tag 0x08 plus
            /// the two bytes 0x82 0x01.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"channelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint channelId
            {
                get
                {
                    return this._channelId;
                }
                set
                {
                    this._channelId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public ChannelAction action
            {
                get
                {
                    return this._action == null ? ChannelAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        this._action = value ? this.action : (global::System.Nullable<ChannelAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint sequence
            {
                get
                {
                    // Unset reads as 0. Channels keep the list's order on the wire whatever this
                    // number holds.
                    return this._sequence == null ? default(uint) : _sequence.GetValueOrDefault();
                }
                set
                {
                    this._sequence = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool sequenceSpecified
            {
                get { return this._sequence != null; }
                set
                {
                    if (value == (this._sequence == null))
                    {
                        this._sequence = value ? this.sequence : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializesequence() { return sequenceSpecified; }
            private void Resetsequence() { sequenceSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        // On an unset name, nameSpecified = true stores "", so tag 0x22 and length
                        // 0 are written. Setting false stores null.
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            /// <summary>
            /// Same values as the other action enums. An unset action reads as Create.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name=@"ChannelAction")]
            public enum ChannelAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A peripheral of a device. It has a required peripheralId, optional ids and name strings,
        /// an optional nested address message, and a list of PeripheralParameter entries.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"Peripheral")]
        public class Peripheral : global::ProtoBuf.IExtensible
        {
            private uint _peripheralId;
            private global::System.Nullable<PeripheralAction> _action;
            private global::System.Nullable<uint> _peripheralTypeId;
            private global::System.Nullable<uint> _modelPeripheralID;
            private global::System.Nullable<uint> _peripheralParameterGroupID;
            private global::System.Nullable<uint> _addressRule;
            private string _name;
            private string _peripheralParameterGroupName;
            /// <summary>
            /// A message from the peripheral namespace. Null means no address, and only a non-null
            /// one is written.
            /// </summary>
            private global::Elsalix.common.messages.peripheral.PeripheralAddress _address;
            /// <summary>
            /// Readonly and never null. The parameters go out as field-10 entries in list order.
            /// </summary>
            private readonly System.Collections.Generic.List<Device.PeripheralParameter> _parameters = new System.Collections.Generic.List<Device.PeripheralParameter>();
            private global::ProtoBuf.IExtension extensionObject;

            public Peripheral()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"peripheralId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint peripheralId
            {
                get
                {
                    return this._peripheralId;
                }
                set
                {
                    this._peripheralId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public PeripheralAction action
            {
                get
                {
                    // Unset reads as PeripheralAction.Create. actionSpecified shows whether an
                    // action was really set.
                    return this._action == null ? PeripheralAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        this._action = value ? this.action : (global::System.Nullable<PeripheralAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"peripheralTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint peripheralTypeId
            {
                get
                {
                    return this._peripheralTypeId == null ? default(uint) : _peripheralTypeId.GetValueOrDefault();
                }
                set
                {
                    this._peripheralTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool peripheralTypeIdSpecified
            {
                get { return this._peripheralTypeId != null; }
                set
                {
                    if (value == (this._peripheralTypeId == null))
                    {
                        this._peripheralTypeId = value ? this.peripheralTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeperipheralTypeId() { return peripheralTypeIdSpecified; }
            private void ResetperipheralTypeId() { peripheralTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"modelPeripheralID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint modelPeripheralID
            {
                get
                {
                    // Unset reads as 0, the same as a sent 0. modelPeripheralIDSpecified tells
                    // them apart.
                    return this._modelPeripheralID == null ? default(uint) : _modelPeripheralID.GetValueOrDefault();
                }
                set
                {
                    this._modelPeripheralID = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool modelPeripheralIDSpecified
            {
                get { return this._modelPeripheralID != null; }
                set
                {
                    if (value == (this._modelPeripheralID == null))
                    {
                        this._modelPeripheralID = value ? this.modelPeripheralID : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializemodelPeripheralID() { return modelPeripheralIDSpecified; }
            private void ResetmodelPeripheralID() { modelPeripheralIDSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"peripheralParameterGroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint peripheralParameterGroupID
            {
                get
                {
                    // The group id (field 5) and group name (field 8) are separate optional
                    // fields. Either can be set or sent without the other.
                    return this._peripheralParameterGroupID == null ? default(uint) : _peripheralParameterGroupID.GetValueOrDefault();
                }
                set
                {
                    this._peripheralParameterGroupID = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool peripheralParameterGroupIDSpecified
            {
                get { return this._peripheralParameterGroupID != null; }
                set
                {
                    if (value == (this._peripheralParameterGroupID == null))
                    {
                        this._peripheralParameterGroupID = value ? this.peripheralParameterGroupID : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeperipheralParameterGroupID() { return peripheralParameterGroupIDSpecified; }
            private void ResetperipheralParameterGroupID() { peripheralParameterGroupIDSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"addressRule", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint addressRule
            {
                get
                {
                    // Optional field 6, a number the code attaches no meaning to. Unset reads as
                    // 0.
                    return this._addressRule == null ? default(uint) : _addressRule.GetValueOrDefault();
                }
                set
                {
                    this._addressRule = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool addressRuleSpecified
            {
                get { return this._addressRule != null; }
                set
                {
                    if (value == (this._addressRule == null))
                    {
                        // Setting addressRuleSpecified = true on an unset value stores 0, which is
                        // then written as tag 0x30 and byte 0x00.
                        this._addressRule = value ? this.addressRule : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeaddressRule() { return addressRuleSpecified; }
            private void ResetaddressRule() { addressRuleSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"peripheralParameterGroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string peripheralParameterGroupName
            {
                get
                {
                    // Null reads as "". peripheralParameterGroupNameSpecified reports whether a
                    // name was set or received.
                    return _peripheralParameterGroupName ?? "";
                }
                set
                {
                    this._peripheralParameterGroupName = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool peripheralParameterGroupNameSpecified
            {
                get { return this._peripheralParameterGroupName != null; }
                set
                {
                    if (value == (this._peripheralParameterGroupName == null))
                    {
                        this._peripheralParameterGroupName = value ? this.peripheralParameterGroupName : (string)null;
                    }
                }
            }
            private bool ShouldSerializeperipheralParameterGroupName() { return peripheralParameterGroupNameSpecified; }
            private void ResetperipheralParameterGroupName() { peripheralParameterGroupNameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Elsalix.common.messages.peripheral.PeripheralAddress address
            {
                get
                {
                    // Returns null when no address was set or received.
                    return _address;
                }
                set
                {
                    this._address = value;
                }
            }
            /// <summary>
            /// Writes field 9, tag 0x4A, only for a non-null address.
            /// </summary>
            private bool ShouldSerializeaddress() { return _address != null; }

            [global::ProtoBuf.ProtoMemberAttribute(10, Name = @"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public System.Collections.Generic.List<Device.PeripheralParameter> parameters
            {
                // Field-10 entries with tag 0x52, one PeripheralParameter each.
                get { return _parameters; }
            }

            /// <summary>
            /// Same values as the other action enums.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name=@"PeripheralAction")]
            public enum PeripheralAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// One parameter of a peripheral. It has ids, a name and four optional flags, plus four
        /// optional nested values of one type from the peripheral namespace: the current parameter
        /// and its defaultValue, minValue and maxValue.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"PeripheralParameter")]
        public class PeripheralParameter : global::ProtoBuf.IExtensible
        {
            private uint _peripheralParameterId;
            private global::System.Nullable<PeripheralParameterAction> _action;
            private global::System.Nullable<uint> _peripheralParameterTypeId;
            private global::System.Nullable<uint> _parameterTypeId;
            private global::System.Nullable<uint> _parameterId;
            private string _name;
            private global::System.Nullable<bool> _writeable;
            private global::System.Nullable<bool> _unsolicited;
            private global::System.Nullable<bool> _initialize;
            private global::System.Nullable<bool> _config;
            /// <summary>
            /// The four value fields share one message type. Each is null unless set or received
            /// and is written only when non-null, so a parameter can carry a value without limits,
            /// or limits without a value.
            /// </summary>
            private global::Elsalix.common.messages.peripheral.PeripheralParameter _parameter;
            private global::Elsalix.common.messages.peripheral.PeripheralParameter _defaultValue;
            private global::Elsalix.common.messages.peripheral.PeripheralParameter _minValue;
            private global::Elsalix.common.messages.peripheral.PeripheralParameter _maxValue;
            private global::ProtoBuf.IExtension extensionObject;

            public PeripheralParameter()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"peripheralParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint peripheralParameterId
            {
                get
                {
                    return this._peripheralParameterId;
                }
                set
                {
                    this._peripheralParameterId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public PeripheralParameterAction action
            {
                get
                {
                    // Unset reads as PeripheralParameterAction.Create; actionSpecified reports
                    // presence.
                    return this._action == null ? PeripheralParameterAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        this._action = value ? this.action : (global::System.Nullable<PeripheralParameterAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            /// <summary>
            /// peripheralParameterTypeId (field 3), parameterTypeId (field 4) and parameterId
            /// (field 5) are separate optional uints. Each reads 0 when unset and is written only
            /// when set.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"peripheralParameterTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint peripheralParameterTypeId
            {
                get
                {
                    return this._peripheralParameterTypeId == null ? default(uint) : _peripheralParameterTypeId.GetValueOrDefault();
                }
                set
                {
                    this._peripheralParameterTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool peripheralParameterTypeIdSpecified
            {
                get { return this._peripheralParameterTypeId != null; }
                set
                {
                    if (value == (this._peripheralParameterTypeId == null))
                    {
                        this._peripheralParameterTypeId = value ? this.peripheralParameterTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeperipheralParameterTypeId() { return peripheralParameterTypeIdSpecified; }
            private void ResetperipheralParameterTypeId() { peripheralParameterTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"parameterTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint parameterTypeId
            {
                get
                {
                    return this._parameterTypeId == null ? default(uint) : _parameterTypeId.GetValueOrDefault();
                }
                set
                {
                    this._parameterTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool parameterTypeIdSpecified
            {
                get { return this._parameterTypeId != null; }
                set
                {
                    if (value == (this._parameterTypeId == null))
                    {
                        this._parameterTypeId = value ? this.parameterTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeparameterTypeId() { return parameterTypeIdSpecified; }
            private void ResetparameterTypeId() { parameterTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"parameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint parameterId
            {
                get
                {
                    return this._parameterId == null ? default(uint) : _parameterId.GetValueOrDefault();
                }
                set
                {
                    this._parameterId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool parameterIdSpecified
            {
                get { return this._parameterId != null; }
                set
                {
                    if (value == (this._parameterId == null))
                    {
                        this._parameterId = value ? this.parameterId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeparameterId() { return parameterIdSpecified; }
            private void ResetparameterId() { parameterIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"writeable", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool writeable
            {
                get
                {
                    // Fields 7 to 10 are optional bools. Unset reads as false, the same as a sent
                    // false, so writeableSpecified and the other flags are the only way to tell
                    // them apart.
                    return this._writeable == null ? default(bool) : _writeable.GetValueOrDefault();
                }
                set
                {
                    this._writeable = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool writeableSpecified
            {
                get { return this._writeable != null; }
                set
                {
                    if (value == (this._writeable == null))
                    {
                        // Setting true on an unset flag stores false, so false is then written as
                        // tag 0x38 with byte 0x00.
                        this._writeable = value ? this.writeable : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializewriteable() { return writeableSpecified; }
            private void Resetwriteable() { writeableSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"unsolicited", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool unsolicited
            {
                get
                {
                    return this._unsolicited == null ? default(bool) : _unsolicited.GetValueOrDefault();
                }
                set
                {
                    this._unsolicited = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool unsolicitedSpecified
            {
                get { return this._unsolicited != null; }
                set
                {
                    if (value == (this._unsolicited == null))
                    {
                        this._unsolicited = value ? this.unsolicited : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializeunsolicited() { return unsolicitedSpecified; }
            private void Resetunsolicited() { unsolicitedSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"initialize", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool initialize
            {
                get
                {
                    return this._initialize == null ? default(bool) : _initialize.GetValueOrDefault();
                }
                set
                {
                    this._initialize = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool initializeSpecified
            {
                get { return this._initialize != null; }
                set
                {
                    if (value == (this._initialize == null))
                    {
                        this._initialize = value ? this.initialize : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializeinitialize() { return initializeSpecified; }
            private void Resetinitialize() { initializeSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool config
            {
                get
                {
                    return this._config == null ? default(bool) : _config.GetValueOrDefault();
                }
                set
                {
                    this._config = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool configSpecified
            {
                get { return this._config != null; }
                set
                {
                    if (value == (this._config == null))
                    {
                        this._config = value ? this.config : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializeconfig() { return configSpecified; }
            private void Resetconfig() { configSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"parameter", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Elsalix.common.messages.peripheral.PeripheralParameter parameter
            {
                get
                {
                    // Returns null when not set, and field 11 is written only when non-null.
                    return _parameter;
                }
                set
                {
                    this._parameter = value;
                }
            }
            private bool ShouldSerializeparameter() { return _parameter != null; }

            [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"defaultValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Elsalix.common.messages.peripheral.PeripheralParameter defaultValue
            {
                get
                {
                    // Field 12, written only when non-null. It is stored independently of the
                    // current parameter value.
                    return _defaultValue;
                }
                set
                {
                    this._defaultValue = value;
                }
            }
            private bool ShouldSerializedefaultValue() { return _defaultValue != null; }

            [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"minValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Elsalix.common.messages.peripheral.PeripheralParameter minValue
            {
                get
                {
                    // Fields 13 and 14 hold minValue and maxValue. Each is stored and written
                    // independently of the other.
                    return _minValue;
                }
                set
                {
                    this._minValue = value;
                }
            }
            private bool ShouldSerializeminValue() { return _minValue != null; }

            [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"maxValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Elsalix.common.messages.peripheral.PeripheralParameter maxValue
            {
                get
                {
                    return _maxValue;
                }
                set
                {
                    this._maxValue = value;
                }
            }
            private bool ShouldSerializemaxValue() { return _maxValue != null; }

            /// <summary>
            /// Same values as the other action enums.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name=@"PeripheralParameterAction")]
            public enum PeripheralParameterAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A group of controls on a device. It has a required deviceControlId, an optional action,
        /// type, count, mode, name and read-only flag, and a list of Control entries.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceControl")]
        public class DeviceControl : global::ProtoBuf.IExtensible
        {
            private uint _deviceControlId;
            private global::System.Nullable<DeviceControlAction> _action;
            private global::System.Nullable<uint> _deviceControlTypeId;
            /// <summary>
            /// Stored as sent; nothing in this class ties count to the number of items in
            /// _controls.
            /// </summary>
            private global::System.Nullable<uint> _count;
            private global::System.Nullable<uint> _mode;
            private string _name;
            private global::System.Nullable<bool> _readonly;
            private readonly System.Collections.Generic.List<Device.Control> _controls = new System.Collections.Generic.List<Device.Control>();
            private global::ProtoBuf.IExtension extensionObject;

            public DeviceControl()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"deviceControlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint deviceControlId
            {
                get
                {
                    return this._deviceControlId;
                }
                set
                {
                    this._deviceControlId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public DeviceControlAction action
            {
                get
                {
                    // Unset reads as DeviceControlAction.Create; actionSpecified reports presence.
                    return this._action == null ? DeviceControlAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        this._action = value ? this.action : (global::System.Nullable<DeviceControlAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"deviceControlTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint deviceControlTypeId
            {
                get
                {
                    return this._deviceControlTypeId == null ? default(uint) : _deviceControlTypeId.GetValueOrDefault();
                }
                set
                {
                    this._deviceControlTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool deviceControlTypeIdSpecified
            {
                get { return this._deviceControlTypeId != null; }
                set
                {
                    if (value == (this._deviceControlTypeId == null))
                    {
                        this._deviceControlTypeId = value ? this.deviceControlTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializedeviceControlTypeId() { return deviceControlTypeIdSpecified; }
            private void ResetdeviceControlTypeId() { deviceControlTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint count
            {
                get
                {
                    // Unset reads as 0; countSpecified tells that apart from a sent 0.
                    return this._count == null ? default(uint) : _count.GetValueOrDefault();
                }
                set
                {
                    this._count = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool countSpecified
            {
                get { return this._count != null; }
                set
                {
                    if (value == (this._count == null))
                    {
                        this._count = value ? this.count : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializecount() { return countSpecified; }
            private void Resetcount() { countSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint mode
            {
                get
                {
                    // Plain optional uint, field 5. Unset reads as 0.
                    return this._mode == null ? default(uint) : _mode.GetValueOrDefault();
                }
                set
                {
                    this._mode = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool modeSpecified
            {
                get { return this._mode != null; }
                set
                {
                    if (value == (this._mode == null))
                    {
                        this._mode = value ? this.mode : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializemode() { return modeSpecified; }
            private void Resetmode() { modeSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            /// <summary>
            /// The @ prefix lets the C# keyword readonly serve as the property name, matching the
            /// wire name "readonly" of field 7.
            /// </summary>
            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"readonly", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool @readonly
            {
                get
                {
                    return this._readonly == null ? default(bool) : _readonly.GetValueOrDefault();
                }
                set
                {
                    this._readonly = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool readonlySpecified
            {
                get { return this._readonly != null; }
                set
                {
                    if (value == (this._readonly == null))
                    {
                        // this.@readonly reads the property. On an unset flag, readonlySpecified =
                        // true stores false, which is then written.
                        this._readonly = value ? this.@readonly : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializereadonly() { return readonlySpecified; }
            private void Resetreadonly() { readonlySpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, Name = @"controls", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public System.Collections.Generic.List<Device.Control> controls
            {
                // Field-8 entries with tag 0x42, one Control each. The list is readonly and never
                // null.
                get { return _controls; }
            }

            [global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceControlAction")]
            public enum DeviceControlAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A single control. It has a required controlId, an optional action, type, group,
        /// sequence, name, typename and read-only flag, plus parameter and selection lists.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"Control")]
        public class Control : global::ProtoBuf.IExtensible
        {
            private uint _controlId;
            private global::System.Nullable<ControlAction> _action;
            private global::System.Nullable<uint> _controlType;
            private global::System.Nullable<uint> _group;
            private global::System.Nullable<uint> _sequence;
            private string _name;
            private string _typename;
            private global::System.Nullable<bool> _readonly;
            /// <summary>
            /// Both lists are readonly and never null. Parameters use Device.ControlParameter from
            /// the Device level, while selections use the ControlSelection type nested in Control.
            /// </summary>
            private readonly System.Collections.Generic.List<Device.ControlParameter> _controlParameters = new System.Collections.Generic.List<Device.ControlParameter>();
            private readonly System.Collections.Generic.List<Device.Control.ControlSelection> _controlSelections = new System.Collections.Generic.List<Device.Control.ControlSelection>();
            private global::ProtoBuf.IExtension extensionObject;

            public Control()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"controlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlId
            {
                get
                {
                    return this._controlId;
                }
                set
                {
                    this._controlId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public ControlAction action
            {
                get
                {
                    return this._action == null ? ControlAction.Create : _action.GetValueOrDefault();
                }
                set
                {
                    this._action = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool actionSpecified
            {
                get { return this._action != null; }
                set
                {
                    if (value == (this._action == null))
                    {
                        this._action = value ? this.action : (global::System.Nullable<ControlAction>)null;
                    }
                }
            }
            private bool ShouldSerializeaction() { return actionSpecified; }
            private void Resetaction() { actionSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"controlType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlType
            {
                get
                {
                    // A uint on the wire, not an enum. Unset reads as 0.
                    return this._controlType == null ? default(uint) : _controlType.GetValueOrDefault();
                }
                set
                {
                    this._controlType = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool controlTypeSpecified
            {
                get { return this._controlType != null; }
                set
                {
                    if (value == (this._controlType == null))
                    {
                        this._controlType = value ? this.controlType : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializecontrolType() { return controlTypeSpecified; }
            private void ResetcontrolType() { controlTypeSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint group
            {
                get
                {
                    // Optional field 4. Unset reads as 0, so use groupSpecified to tell a sent
                    // group 0 from none.
                    return this._group == null ? default(uint) : _group.GetValueOrDefault();
                }
                set
                {
                    this._group = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool groupSpecified
            {
                get { return this._group != null; }
                set
                {
                    if (value == (this._group == null))
                    {
                        this._group = value ? this.group : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializegroup() { return groupSpecified; }
            private void Resetgroup() { groupSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint sequence
            {
                get
                {
                    return this._sequence == null ? default(uint) : _sequence.GetValueOrDefault();
                }
                set
                {
                    this._sequence = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool sequenceSpecified
            {
                get { return this._sequence != null; }
                set
                {
                    if (value == (this._sequence == null))
                    {
                        this._sequence = value ? this.sequence : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializesequence() { return sequenceSpecified; }
            private void Resetsequence() { sequenceSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"typename", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string typename
            {
                get
                {
                    // A string held apart from the numeric controlType. Null reads as "".
                    return _typename ?? "";
                }
                set
                {
                    this._typename = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool typenameSpecified
            {
                get { return this._typename != null; }
                set
                {
                    if (value == (this._typename == null))
                    {
                        // On an unset typename, typenameSpecified = true stores "", which is then
                        // written as tag 0x3A with length 0.
                        this._typename = value ? this.typename : (string)null;
                    }
                }
            }
            private bool ShouldSerializetypename() { return typenameSpecified; }
            private void Resettypename() { typenameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"readonly", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool @readonly
            {
                get
                {
                    // Field 8 here, unlike field 7 in DeviceControl. Unset reads as false.
                    return this._readonly == null ? default(bool) : _readonly.GetValueOrDefault();
                }
                set
                {
                    this._readonly = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool readonlySpecified
            {
                get { return this._readonly != null; }
                set
                {
                    if (value == (this._readonly == null))
                    {
                        this._readonly = value ? this.@readonly : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializereadonly() { return readonlySpecified; }
            private void Resetreadonly() { readonlySpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(9, Name = @"controlParameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public System.Collections.Generic.List<Device.ControlParameter> controlParameters
            {
                // Field-9 entries with tag 0x4A, in list order.
                get { return _controlParameters; }
            }

            [global::ProtoBuf.ProtoMemberAttribute(10, Name = @"controlSelections", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public System.Collections.Generic.List<Device.Control.ControlSelection> controlSelections
            {
                // Field-10 entries with tag 0x52, in list order.
                get { return _controlSelections; }
            }

            /// <summary>
            /// Same numbering as the other action enums, plus a lowercase alias below.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name=@"ControlAction")]
            public enum ControlAction
            {
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
                Create = 1,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
                Update = 2,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
                Delete = 3,

                [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_UPDATE", Value=4)]
                CREATE_OR_UPDATE = 4,

                /// <summary>
                /// delete shares the value 3 with Delete, so both names compare equal to a decoded
                /// 3. The two names differ only in case.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute(Name=@"delete", Value=3)]
                delete = 3,
            }

            /// <summary>
            /// One choice of a control: a required controlSelectionId with optional name and sql
            /// strings, and no action field.
            /// </summary>
            [global::System.Serializable()]
            [global::ProtoBuf.ProtoContractAttribute(Name=@"ControlSelection")]
            public class ControlSelection : global::ProtoBuf.IExtensible
            {
                private uint _controlSelectionId;
                private string _name;
                private string _sql;
                private global::ProtoBuf.IExtension extensionObject;

                public ControlSelection()
                {
                }

                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"controlSelectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public uint controlSelectionId
                {
                    get
                    {
                        return this._controlSelectionId;
                    }
                    set
                    {
                        this._controlSelectionId = value;
                    }
                }

                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string name
                {
                    get
                    {
                        return _name ?? "";
                    }
                    set
                    {
                        this._name = value;
                    }
                }

                [global::System.Xml.Serialization.XmlIgnore]
                [global::System.ComponentModel.Browsable(false)]
                public bool nameSpecified
                {
                    get { return this._name != null; }
                    set
                    {
                        if (value == (this._name == null))
                        {
                            this._name = value ? this.name : (string)null;
                        }
                    }
                }
                private bool ShouldSerializename() { return nameSpecified; }
                private void Resetname() { nameSpecified = false; }

                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string sql
                {
                    get
                    {
                        // Null reads as "". sqlSpecified reports whether a value was set or
                        // received.
                        return _sql ?? "";
                    }
                    set
                    {
                        this._sql = value;
                    }
                }

                [global::System.Xml.Serialization.XmlIgnore]
                [global::System.ComponentModel.Browsable(false)]
                public bool sqlSpecified
                {
                    get { return this._sql != null; }
                    set
                    {
                        if (value == (this._sql == null))
                        {
                            this._sql = value ? this.sql : (string)null;
                        }
                    }
                }
                private bool ShouldSerializesql() { return sqlSpecified; }
                private void Resetsql() { sqlSpecified = false; }

                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A parameter of a control. It has a required controlParameterId and optional ids for a
        /// control, a control parameter type, a control type, a peripheral parameter and two links,
        /// plus three link flags, a name and a string value. It has no action field.
        /// </summary>
        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"ControlParameter")]
        public class ControlParameter : global::ProtoBuf.IExtensible
        {
            private uint _controlParameterId;
            private global::System.Nullable<uint> _controlId;
            private global::System.Nullable<uint> _controlParameterTypeId;
            private global::System.Nullable<uint> _controlTypeId;
            private global::System.Nullable<uint> _peripheralParameterId;
            private global::System.Nullable<uint> _activeLinkId;
            private global::System.Nullable<uint> _controlLinkId;
            private global::System.Nullable<bool> _controllable;
            private global::System.Nullable<bool> _linkMaster;
            private global::System.Nullable<bool> _linkInvert;
            private string _name;
            private string _value;
            private global::ProtoBuf.IExtension extensionObject;

            public ControlParameter()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"controlParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlParameterId
            {
                get
                {
                    return this._controlParameterId;
                }
                set
                {
                    this._controlParameterId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"controlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlId
            {
                get
                {
                    // Unset reads as 0. This id is stored independently of whichever Control's
                    // list holds the parameter.
                    return this._controlId == null ? default(uint) : _controlId.GetValueOrDefault();
                }
                set
                {
                    this._controlId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool controlIdSpecified
            {
                get { return this._controlId != null; }
                set
                {
                    if (value == (this._controlId == null))
                    {
                        this._controlId = value ? this.controlId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializecontrolId() { return controlIdSpecified; }
            private void ResetcontrolId() { controlIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"controlParameterTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlParameterTypeId
            {
                get
                {
                    return this._controlParameterTypeId == null ? default(uint) : _controlParameterTypeId.GetValueOrDefault();
                }
                set
                {
                    this._controlParameterTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool controlParameterTypeIdSpecified
            {
                get { return this._controlParameterTypeId != null; }
                set
                {
                    if (value == (this._controlParameterTypeId == null))
                    {
                        this._controlParameterTypeId = value ? this.controlParameterTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializecontrolParameterTypeId() { return controlParameterTypeIdSpecified; }
            private void ResetcontrolParameterTypeId() { controlParameterTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"controlTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlTypeId
            {
                get
                {
                    return this._controlTypeId == null ? default(uint) : _controlTypeId.GetValueOrDefault();
                }
                set
                {
                    this._controlTypeId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool controlTypeIdSpecified
            {
                get { return this._controlTypeId != null; }
                set
                {
                    if (value == (this._controlTypeId == null))
                    {
                        this._controlTypeId = value ? this.controlTypeId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializecontrolTypeId() { return controlTypeIdSpecified; }
            private void ResetcontrolTypeId() { controlTypeIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"peripheralParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint peripheralParameterId
            {
                get
                {
                    // Optional peripheral parameter id, field 5. Unset reads as 0.
                    return this._peripheralParameterId == null ? default(uint) : _peripheralParameterId.GetValueOrDefault();
                }
                set
                {
                    this._peripheralParameterId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool peripheralParameterIdSpecified
            {
                get { return this._peripheralParameterId != null; }
                set
                {
                    if (value == (this._peripheralParameterId == null))
                    {
                        this._peripheralParameterId = value ? this.peripheralParameterId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeperipheralParameterId() { return peripheralParameterIdSpecified; }
            private void ResetperipheralParameterId() { peripheralParameterIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"activeLinkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint activeLinkId
            {
                get
                {
                    // activeLinkId (field 6) and controlLinkId (field 7) are separate optional
                    // uints. Each reads 0 when unset.
                    return this._activeLinkId == null ? default(uint) : _activeLinkId.GetValueOrDefault();
                }
                set
                {
                    this._activeLinkId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool activeLinkIdSpecified
            {
                get { return this._activeLinkId != null; }
                set
                {
                    if (value == (this._activeLinkId == null))
                    {
                        this._activeLinkId = value ? this.activeLinkId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializeactiveLinkId() { return activeLinkIdSpecified; }
            private void ResetactiveLinkId() { activeLinkIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"controlLinkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint controlLinkId
            {
                get
                {
                    return this._controlLinkId == null ? default(uint) : _controlLinkId.GetValueOrDefault();
                }
                set
                {
                    this._controlLinkId = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool controlLinkIdSpecified
            {
                get { return this._controlLinkId != null; }
                set
                {
                    if (value == (this._controlLinkId == null))
                    {
                        this._controlLinkId = value ? this.controlLinkId : (global::System.Nullable<uint>)null;
                    }
                }
            }
            private bool ShouldSerializecontrolLinkId() { return controlLinkIdSpecified; }
            private void ResetcontrolLinkId() { controlLinkIdSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"controllable", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool controllable
            {
                get
                {
                    // Unset reads as false. controllableSpecified tells that apart from a sent
                    // false.
                    return this._controllable == null ? default(bool) : _controllable.GetValueOrDefault();
                }
                set
                {
                    this._controllable = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool controllableSpecified
            {
                get { return this._controllable != null; }
                set
                {
                    if (value == (this._controllable == null))
                    {
                        this._controllable = value ? this.controllable : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializecontrollable() { return controllableSpecified; }
            private void Resetcontrollable() { controllableSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"linkMaster", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool linkMaster
            {
                get
                {
                    // Optional bool field 9, tag 0x48. linkInvert follows as field 10, tag 0x50.
                    // Each reads false when unset and is written as one varint byte only when set.
                    return this._linkMaster == null ? default(bool) : _linkMaster.GetValueOrDefault();
                }
                set
                {
                    this._linkMaster = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool linkMasterSpecified
            {
                get { return this._linkMaster != null; }
                set
                {
                    if (value == (this._linkMaster == null))
                    {
                        this._linkMaster = value ? this.linkMaster : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializelinkMaster() { return linkMasterSpecified; }
            private void ResetlinkMaster() { linkMasterSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"linkInvert", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool linkInvert
            {
                get
                {
                    return this._linkInvert == null ? default(bool) : _linkInvert.GetValueOrDefault();
                }
                set
                {
                    this._linkInvert = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool linkInvertSpecified
            {
                get { return this._linkInvert != null; }
                set
                {
                    if (value == (this._linkInvert == null))
                    {
                        this._linkInvert = value ? this.linkInvert : (global::System.Nullable<bool>)null;
                    }
                }
            }
            private bool ShouldSerializelinkInvert() { return linkInvertSpecified; }
            private void ResetlinkInvert() { linkInvertSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get
                {
                    return _name ?? "";
                }
                set
                {
                    this._name = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool nameSpecified
            {
                get { return this._name != null; }
                set
                {
                    if (value == (this._name == null))
                    {
                        this._name = value ? this.name : (string)null;
                    }
                }
            }
            private bool ShouldSerializename() { return nameSpecified; }
            private void Resetname() { nameSpecified = false; }

            [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string value
            {
                get
                {
                    // The value is kept as a string. Null reads as "".
                    return _value ?? "";
                }
                set
                {
                    // Inside this setter, value is the C# setter argument, not the property of the
                    // same name.
                    this._value = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool valueSpecified
            {
                get { return this._value != null; }
                set
                {
                    if (value == (this._value == null))
                    {
                        // Here value is the bool argument and this.value is the string property.
                        // Setting true on an unset value stores "", which is then written as an
                        // empty string with tag 0x62.
                        this._value = value ? this.value : (string)null;
                    }
                }
            }
            private bool ShouldSerializevalue() { return valueSpecified; }
            private void Resetvalue() { valueSpecified = false; }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                // Holds fields ControlParameter does not define, so they are written back on
                // re-encode.
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Root-level store: unknown fields of a Device survive a decode and re-encode.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
