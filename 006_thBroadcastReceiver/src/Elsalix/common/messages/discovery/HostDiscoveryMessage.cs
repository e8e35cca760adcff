/*
 * Defines the protobuf-net wire contracts for host discovery datagrams. HostDiscoveryMessage is an
 * envelope with a required messageType tag and one optional sub-message slot per kind:
 * announcement, connection request, host record, rename, locate and delocate.
 * Serializer.Deserialize rebuilds the envelope from a datagram's bytes and fills only the slots
 * present on the wire, leaving the rest null. The console receiver in this document tests
 * broadcastAnnouncement for null rather than reading messageType. HostRecord nests Version and
 * ConnectState to describe a host, and every class keeps an extension object so that unrecognised
 * fields survive a round trip.
 */
namespace Elsalix.common.messages.discovery
{
    using System;
    using System.ComponentModel;

    /// <summary>
    ///   Container for general TraxHost Discovery information
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HostDiscoveryMessage")]
    public class HostDiscoveryMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The numeric values, not the names, travel on the wire as the messageType varint, so
        /// renumbering a member makes peers misread it. The values start at 1, and each one matches
        /// by name one of the sub-message slots below.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MessageType")]
        public enum MessageType
        {
            [global::ProtoBuf.ProtoEnum(Name="BroadcastAnnouncement", Value = 1)]
            BroadcastAnnouncement = 1,
            [global::ProtoBuf.ProtoEnum(Name="ConnectionRequest", Value = 2)]
            ConnectionRequest = 2,
            [global::ProtoBuf.ProtoEnum(Name="HostRecord", Value = 3)]
            HostRecord = 3,
            [global::ProtoBuf.ProtoEnum(Name="Rename", Value = 4)]
            Rename = 4,
            [global::ProtoBuf.ProtoEnum(Name="Locate", Value = 5)]
            Locate = 5,
            [global::ProtoBuf.ProtoEnum(Name="Delocate", Value = 6)]
            Delocate = 6,
        }
        /// <summary>
        /// This is required tag 1, encoded as a plain varint; for example, Locate (5) is written as
        /// the key byte 0x08 followed by 0x05. Because it is required, serializing writes it even
        /// when no sub-message slot is set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }
        private MessageType _messageType;

        /// <summary>
        /// protobuf-net writes a sub-message slot only when its reference is non-null, and on
        /// reading it assigns only the slots found in the datagram, so the kind that arrived can be
        /// found by null checks. The class does not tie a slot to messageType, so the sender must
        /// set the two consistently.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="broadcastAnnouncement", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public BroadcastAnnouncement broadcastAnnouncement
        {
            get { return _broadcastAnnouncement; }
            set { _broadcastAnnouncement = value; }
        }

        private BroadcastAnnouncement _broadcastAnnouncement;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="connectionRequest", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public ConnectionRequest connectionRequest
        {
            get { return _connectionRequest; }
            set { _connectionRequest = value; }
        }

        private ConnectionRequest _connectionRequest;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="hostRecord", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public HostRecord hostRecord
        {
            get { return _hostRecord; }
            set { _hostRecord = value; }
        }

        private HostRecord _hostRecord;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "rename", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public Rename rename
        {
            get { return _rename; }
            set { _rename = value; }
        }

        private Rename _rename;
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "locate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Locate locate
        {
            get { return _locate; }
            set { _locate = value; }
        }

        private Locate _locate;
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "delocate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Delocate delocate
        {
            get { return _delocate; }
            set { _delocate = value; }
        }

        private Delocate _delocate;
        /// <summary>
        /// This holds fields whose tags this contract does not define.
        /// Extensible.GetExtensionObject creates it lazily when createIfMissing is true, so such
        /// fields are written back out instead of dropped; every class below repeats the pattern.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// This is the payload for slot 2; its only field is the required mac string, which the console
    /// receiver prints.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BroadcastAnnouncement")]
    public class BroadcastAnnouncement : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "mac", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        private string _mac;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// This class declares no fields, so setting connectionRequest encodes as only the tag 3 key
    /// and a zero length, the two bytes 0x1A 0x00, plus any retained unknown fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ConnectionRequest")]
    public class ConnectionRequest : global::ProtoBuf.IExtensible
    {
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HostRecord")]
    public class HostRecord : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "mac", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        private string _mac;
        /// <summary>
        /// Optional strings start as "" to match their DefaultValue, so a field absent from the
        /// datagram reads back as an empty string rather than null. protobuf-net also skips writing
        /// a field whose value still equals that default.
        /// </summary>
        private string _llAddress = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "llAddress", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string llAddress
        {
            get { return _llAddress; }
            set { _llAddress = value; }
        }

        private string _dhcpAddress = "";
        [DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "dhcpAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string dhcpAddress
        {
            get { return _dhcpAddress; }
            set { _dhcpAddress = value; }
        }

        /// <summary>
        /// Repeated tag 4 has a getter only and a readonly backing list, so it is never null.
        /// Deserializing appends one entry per occurrence of tag 4 to this existing list, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _staticAddresses = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default, Name="staticAddresses")]
        public global::System.Collections.Generic.List<string> staticAddresses
        {
            get { return _staticAddresses; }
        }

        /// <summary>
        /// ZigZag maps signed values to small unsigned varints, so 0→0, -1→1, 1→2 and -2→3. This
        /// keeps negative models short, whereas a plain varint spends ten bytes on -1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "hostModel", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int hostModel
        {
            get { return _hostModel; }
            set { _hostModel = value; }
        }

        private int _hostModel;
        /// <summary>
        /// Version resolves to the class later in this namespace, not System.Version, because C#
        /// looks up the enclosing namespace's own types before the imported System namespace.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Version version
        {
            get { return _version; }
            set { _version = value; }
        }

        private Version _version;
        private string _displayName = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "displayName", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string displayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// When the value is NotConnected it equals DefaultValue and is not written. An absent tag
        /// 8 leaves the backing field at 0, which is NotConnected, so the round trip gives back the
        /// same state.
        /// </summary>
        [DefaultValue(ConnectState.NotConnected)]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "connectState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ConnectState connectState
        {
            get { return _connectState; }
            set { _connectState = value; }
        }

        private ConnectState _connectState;

        /// <summary>
        /// FixedSize writes this field as a 32-bit little-endian value, always four bytes after the
        /// key whatever the number. A varint would need five bytes for any value of 2^28 or more.
        /// </summary>
        [DefaultValue(0L)]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "healthStatus", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint healthStatus
        {
            get { return _healthStatus; }
            set { _healthStatus = value; }
        }

        private uint _healthStatus;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The four parts are required unsigned varints, so a part under 128 takes one byte and, for
    /// example, 300 takes two.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Version")]
    public class Version : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "major", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint major
        {
            get { return _major; }
            set { _major = value; }
        }

        private uint _major;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "minor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint minor
        {
            get { return _minor; }
            set { _minor = value; }
        }

        private uint _minor;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "revision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint revision
        {
            get { return _revision; }
            set { _revision = value; }
        }

        private uint _revision;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "build", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint build
        {
            get { return _build; }
            set { _build = value; }
        }

        private uint _build;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// HostRecord.connectState uses this enum. Because 0 is the enum's default, a HostRecord whose
    /// state was never set or received reports NotConnected.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ConnectState")]
    public enum ConnectState
    {
        
        [global::ProtoBuf.ProtoEnum(Name = @"NotConnected", Value = 0)]
        NotConnected = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"NonExclusive", Value = 1)]
        NonExclusive = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"Exclusive", Value = 2)]
        Exclusive = 2
    }

    /// <summary>
    /// This carries the new name for the envelope's rename slot. Unlike HostRecord.displayName, the
    /// string is required and has no "" initialiser, so it stays null until it is set or read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Rename")]
    public class Rename : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "displayName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string displayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        private string _displayName;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Like ConnectionRequest, this class declares no fields, so setting the locate slot encodes as
    /// the key and a zero length, 0x32 0x00 for tag 6.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Locate")]
    public class Locate : global::ProtoBuf.IExtensible
    {
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// This class is also field-less and fills tag 7, so setting delocate encodes as 0x3A 0x00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Delocate")]
    public class Delocate : global::ProtoBuf.IExtensible
    {
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
