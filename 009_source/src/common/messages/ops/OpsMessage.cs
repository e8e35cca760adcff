/*
 * Declares the protobuf-net contracts for operations messages. OpsMessage is an envelope with a
 * required messageType and an optional refId, plus one repeated list or optional sub-message for
 * each kind of payload. The nested contracts SyncUpdate, Preset, Link, Device, Peripheral and
 * Block describe those payloads. Most entries carry a required action and id, an optional sql
 * string and sometimes an optional value, and Device, Peripheral and Block add nested Control,
 * Port or Parameter lists. Optional scalars use either a nullable field with a Specified flag or a
 * DefaultValue attribute, and the two differ in whether a zero or empty value is sent. Nothing
 * here checks that the payload matches messageType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Elsalix.common.messages.peripheral;
using ProtoBuf;

namespace Elsalix.common.messages.ops {
	
	/// <summary>
	/// Top-level envelope. messageType labels the message, but the payload lists and sub-messages
	/// are independent members, so any mix of them can be filled and sent together.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"OpsMessage")]
	public class OpsMessage : global::ProtoBuf.IExtensible {
		/// <summary>
		/// Not nullable: a new message has messageType 0, which is SyncUpdate, until it is set.
		/// </summary>
		private OpsMessage.MessageType _messageType;
		/// <summary>
		/// Nullable so that an unset refId is not sent; see refIdSpecified.
		/// </summary>
		private uint? _refId;
		
		/// <summary>
		/// Each payload list is readonly and created here, so it is never null. Callers fill it
		/// with Add, and protobuf-net appends received entries to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.SyncUpdate> _syncUpdates = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.SyncUpdate>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Preset> _presets = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Preset>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Link> _links = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Link>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device> _devices = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Peripheral> _peripherals = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Peripheral>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Block> _blocks = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Block>();
		/// <summary>
		/// Single optional sub-messages start as null. A null member is not written, and an absent
		/// one reads back as null.
		/// </summary>
		private global::Elsalix.common.messages.ops.Configuration _config = null;
		private global::Elsalix.common.messages.ops.RouteTableUpdate _routeTableUpdate = null;
		private global::Elsalix.common.messages.ops.Debug _debug = null;
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.PresetGroup> _presetGroups = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.PresetGroup>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Paging> _paging = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Paging>();
		/// <summary>
		/// Its type comes from the routing namespace rather than ops.
		/// </summary>
		private global::Elsalix.common.messages.routing.DeviceSwap _deviceswap = null;
		/// <summary>Default Constructor</summary>
		public OpsMessage() { }
		
		#region Publicly exposed
		/// <summary>
		/// Wire values run from 0 to 13. The names after Complete are aliases that reuse those
		/// numbers, so syncUpdate, syncStates and SyncUpdate are one value and compare equal.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name=@"MessageType")]
		public enum MessageType
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"SyncUpdate", Value=0)]
			SyncUpdate = 0,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Preset", Value=1)]
			Preset = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Link", Value=2)]
			Link = 2,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Device", Value=3)]
			Device = 3,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Peripheral", Value=4)]
			Peripheral = 4,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Block", Value=5)]
			Block = 5,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Configuration", Value=6)]
			Configuration = 6,
			/// <summary>
			/// PortStatusRequest and Complete have no matching payload member in OpsMessage.
			/// </summary>
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"PortStatusRequest", Value=7)]
			PortStatusRequest = 7,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"RouteTableUpdate", Value=8)]
			RouteTableUpdate = 8,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Debug", Value=9)]
			Debug = 9,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"PresetGroup", Value=10)]
			PresetGroup = 10,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Paging", Value=11)]
			Paging = 11,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Swap", Value=12)]
			Swap = 12,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Complete", Value=13)]
			Complete = 13,
			/// <summary>
			/// Only the number goes on the wire, so the receiver cannot see which alias the sender
			/// used. Enum.ToString on an aliased value returns one of its names, not necessarily
			/// this one.
			/// </summary>
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"syncUpdate", Value=0)]
			syncUpdate = 0,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"syncStates", Value=0)]
			syncStates = 0,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"preset", Value=1)]
			preset = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"link", Value=2)]
			link = 2,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"LinkControl", Value=2)]
			LinkControl = 2,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"device", Value=3)]
			device = 3,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"deviceControl", Value=3)]
			deviceControl = 3,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"peripheral", Value=4)]
			peripheral = 4,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"blockControl", Value=5)]
			blockControl = 5,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"routeTableUpdate", Value=8)]
			routeTableUpdate = 8,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"routeTable", Value=8)]
			routeTable = 8,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"presetGroup", Value=10)]
			presetGroup = 10,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"pagingSystemControl", Value=11)]
			pagingSystemControl = 11,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"swap", Value=12)]
			swap = 12,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"complete", Value=13)]
			complete = 13
		}
		
		/// <summary>
		/// Required field 1, so it is always written, even when it holds 0 (SyncUpdate).
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public OpsMessage.MessageType messageType
		{
			get { return _messageType; }
			set { _messageType = value; }
		}
		/// <summary>
		/// Optional field 2. It is written only while refIdSpecified is true, and assigning any
		/// value, 0 included, makes it true.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"refId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint refId
		{
			get { return _refId ?? default(uint); }
			set { _refId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool refIdSpecified
		{
			get { return _refId != null; }
			// Acts only on a change of state. Setting true on an unset refId stores 0, so refId is
			// then sent. Setting false clears it to null. Repeating the current state keeps the
			// value.
			set { if (value == (_refId == null)) _refId = value ? this.refId : (uint?)null; }
		}
		/// <summary>
		/// Name-matched hooks for protobuf-net: field 2 is written only while refIdSpecified is
		/// true, and Reset clears it.
		/// </summary>
		private bool ShouldSerializerefId() { return refIdSpecified; }
		private void ResetrefId() { refIdSpecified = false; }
		/// <summary>
		/// Fields 3 to 8 are repeated nested messages. An empty list writes nothing, and received
		/// entries keep their wire order.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"syncUpdates", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.SyncUpdate> syncUpdates
		{
			get { return _syncUpdates; }
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"presets", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Preset> presets
		{
			get { return _presets; }
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"links", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Link> links
		{
			get { return _links; }
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device> devices
		{
			get { return _devices; }
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"peripherals", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Peripheral> peripherals
		{
			get { return _peripherals; }
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"blocks", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Block> blocks
		{
			get { return _blocks; }
		}
		
		/// <summary>
		/// With DefaultValue(null), a null config is skipped on write, and the receiver sees null
		/// unless field 9 was present.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public global::Elsalix.common.messages.ops.Configuration config
		{
			get { return _config; }
			set { _config = value; }
		}
		/// <summary>
		/// An optional singular sub-message like config: it is sent or dropped only according to
		/// whether it is null.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"routeTableUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public global::Elsalix.common.messages.ops.RouteTableUpdate routeTableUpdate
		{
			get { return _routeTableUpdate; }
			set { _routeTableUpdate = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"debug", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public global::Elsalix.common.messages.ops.Debug debug
		{
			get { return _debug; }
			set { _debug = value; }
		}
		/// <summary>
		/// Field 12 comes after the singular fields 9 to 11. The numbers, not the order of
		/// declaration, decide the wire layout, so they must stay in step with the peer's schema.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(12, Name=@"presetGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.PresetGroup> presetGroups
		{
			get { return _presetGroups; }
		}
		
		/// <summary>
		/// Repeated field 13. Each Paging entry is a nested message of its own.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(13, Name=@"paging", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Paging> paging
		{
			get { return _paging; }
		}
		
		/// <summary>
		/// Field 14, the last one in the contract. Its type lives in the routing namespace.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"deviceswap", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public global::Elsalix.common.messages.routing.DeviceSwap deviceswap
		{
			get { return _deviceswap; }
			set { _deviceswap = value; }
		}
		#endregion
		
		/// <summary>
		/// Holds wire fields that this contract does not declare, so they are written back out
		/// unchanged. It is created on demand when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Wraps a single sql string. Unlike the other payloads, it has no action and no id.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SyncUpdate")]
	public class SyncUpdate : global::ProtoBuf.IExtensible {
		private string _sql;
		
		/// <summary>Default Constructor</summary>
		public SyncUpdate() { }
		
		//Publicly exposed
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql {
			// Required, and returned as stored: there is no ?? "" fallback, so an unset sql reads
			// as null.
			get { return _sql; }
			set { _sql = value; }
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Preset entry, keyed by the required presetId. It has a required action and optional sql and
	/// boolean value members.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Preset")]
	public class Preset : global::ProtoBuf.IExtensible {
		/// <summary>
		/// action and presetId are plain fields because both are required. _sql and _value are
		/// nullable, so an unset value can be told apart from an empty string or false.
		/// </summary>
		private Preset.Action _action;
		private uint _presetId;
		private string _sql;
		private bool? _value;
		/// <summary>Default Constructor</summary>
		public Preset() { }
		#region Publicly exposed
		/// <summary>
		/// No member has the value 0, so a new Preset's action is 0 and matches no name until it is
		/// set.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
		public enum Action
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
			Sync = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Value", Value=2)]
			Value = 2
		}
		
		/// <summary>
		/// Required field 1. The enum is written as its number, so Sync goes out as 1 and Value as
		/// 2.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Preset.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		/// <summary>
		/// Required, so presetId is always written, even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"presetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint presetId
		{
			get { return _presetId; }
			set { _presetId = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql
		{
			// Reads as "" when unset. Check sqlSpecified to tell an absent field 3 from an empty
			// string.
			get { return _sql ?? ""; }
			set { _sql = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool sqlSpecified
		{
			get { return _sql != null; }
			set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
		}
		private bool ShouldSerializesql() { return sqlSpecified; }
		private void Resetsql() { sqlSpecified = false; }
		/// <summary>
		/// Field 4 with DataFormat.Default is written as a varint, 1 for true and 0 for false, and
		/// only while valueSpecified is true.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool value
		{
			get { return _value ?? default(bool); }
			set { _value = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool valueSpecified
		{
			get { return _value != null; }
			// Here value is the setter's bool parameter, while this.value is the property. Setting
			// true on an unset field stores false and marks it to be sent; setting false clears it
			// to null.
			set { if (value == (_value == null)) _value = value ? this.value : (bool?)null; }
		}
		private bool ShouldSerializevalue() { return valueSpecified; }
		private void Resetvalue() { valueSpecified = false; }
		#endregion
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same shape as Preset, but keyed by linkId and carrying a float value.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Link")]
	public class Link : global::ProtoBuf.IExtensible {
		private Link.Action _action;
		private uint _linkId;
		private string _sql;
		private float? _value;
		/// <summary>Default Constructor</summary>
		public Link() { }
		#region Publicly exposed
		/// <summary>
		/// Same names and numbers as Preset.Action, but a separate type, so the two cannot be
		/// assigned to each other without a cast.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
		public enum Action
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
			Sync = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Value", Value=2)]
			Value = 2
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Link.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"linkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint linkId
		{
			get { return _linkId; }
			set { _linkId = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql
		{
			get { return _sql ?? ""; }
			set { _sql = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool sqlSpecified
		{
			get { return _sql != null; }
			set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
		}
		private bool ShouldSerializesql() { return sqlSpecified; }
		private void Resetsql() { sqlSpecified = false; }
		/// <summary>
		/// FixedSize writes the float as a 4-byte fixed32 rather than a varint. Every sent value,
		/// 0f included, takes five bytes with the one-byte tag.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float value
		{
			get { return _value ?? default(float); }
			set { _value = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool valueSpecified
		{
			get { return _value != null; }
			// Setting true on an unset value stores 0f, so field 4 is then sent; setting false
			// drops it back to null.
			set { if (value == (_value == null)) _value = value ? this.value : (float?)null; }
		}
		private bool ShouldSerializevalue() { return valueSpecified; }
		private void Resetvalue() { valueSpecified = false; }
		#endregion
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Device entry keyed by deviceId, with an optional sql and two nested lists: controls (field
	/// 4) and ports (field 5).
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Device")]
	public class Device : global::ProtoBuf.IExtensible {
		private Device.Action _action;
		private uint _deviceId;
		private string _sql;
		
		/// <summary>
		/// Both nested lists are created here and never null, and protobuf-net appends received
		/// Control and Port entries to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device.Control> _controls = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device.Control>();
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device.Port> _ports = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device.Port>();
		
		/// <summary>Default Constructor</summary>
		public Device() { }
		#region Publicly exposed
		/// <summary>
		/// Only the values 1 and 3 are named, so 2 has no name here. A new Device's action is 0,
		/// which also has no name, until it is set.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
		public enum Action
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
			Sync = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Status", Value=3)]
			Status = 3
		}
		
		/// <summary>
		/// Required, so Status is written as the number 3.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Device.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint deviceId
		{
			get { return _deviceId; }
			set { _deviceId = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql
		{
			get { return _sql ?? ""; }
			set { _sql = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool sqlSpecified
		{
			get { return _sql != null; }
			set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
		}
		private bool ShouldSerializesql() { return sqlSpecified; }
		private void Resetsql() { sqlSpecified = false; }
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"controls", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device.Control> controls
		{
			get { return _controls; }
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"ports", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Device.Port> ports
		{
			get { return _ports; }
		}
		
		#endregion
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		/// <summary>
		/// Control entry nested inside Device, keyed by the required controlId.
		/// </summary>
		[global::System.SerializableAttribute()]
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Control")]
		public class Control : global::ProtoBuf.IExtensible {
			private uint _controlId;
			/// <summary>
			/// Starts as "" and carries DefaultValue(""). protobuf-net therefore omits an empty sql
			/// on write, and a missing field reads as "", so there is no Specified flag and empty
			/// and absent look the same.
			/// </summary>
			private string _sql = "";
			/// <summary>Default Constructor</summary>
			public Control() { }
			#region Publicly exposed
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"controlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint controlId
			{
				get { return _controlId; }
				set { _controlId = value; }
			}
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string sql
			{
				get { return _sql; }
				set { _sql = value; }
			}
			#endregion
			
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		
		/// <summary>
		/// Port entry nested inside Device. Besides portId and sql, it carries three numeric status
		/// members.
		/// </summary>
		[global::System.SerializableAttribute()]
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Port")]
		public class Port : global::ProtoBuf.IExtensible {
			private uint _portId;
			private string _sql = "";
			/// <summary>
			/// statusFlags, firmwareProgress and detectedModel use a DefaultValue of 0 instead of
			/// nullable fields. A 0 is never sent and an absent field reads as 0, so a receiver
			/// cannot tell the two apart.
			/// </summary>
			private ulong _statusFlags;
			private uint _firmwareProgress;
			private uint _detectedModel;
			/// <summary>Default Constructor</summary>
			public Port() { }
			#region Publicly exposed
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"portId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint portId
			{
				get { return _portId; }
				set { _portId = value; }
			}
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string sql
			{
				get { return _sql; }
				set { _sql = value; }
			}
			/// <summary>
			/// A ulong written as an unsigned varint: small flag sets take few bytes, while a value
			/// with bit 63 set takes ten bytes plus the tag.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"statusFlags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(ulong))]
			public ulong statusFlags
			{
				get { return _statusFlags; }
				set { _statusFlags = value; }
			}
			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"firmwareProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(uint))]
			public uint firmwareProgress
			{
				get { return _firmwareProgress; }
				set { _firmwareProgress = value; }
			}
			/// <summary>
			/// Same default-zero rule as statusFlags: only a non-zero detectedModel is sent.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"detectedModel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(uint))]
			public uint detectedModel
			{
				get { return _detectedModel; }
				set { _detectedModel = value; }
			}
			#endregion
			
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		
	}
	
	/// <summary>
	/// Peripheral entry. Unlike the other payloads, its id is optional, and it also carries an
	/// optional PeripheralAddress from the peripheral namespace.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Peripheral")]
	public class Peripheral : global::ProtoBuf.IExtensible {
		private Peripheral.Action _action;
		private uint _peripheralId;
		private global::Elsalix.common.messages.peripheral.PeripheralAddress _address = null;
		private string _sql;
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Peripheral.Parameter> _parameters = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Peripheral.Parameter>();
		
		/// <summary>Default Constructor</summary>
		public Peripheral() { }
		#region Publicly exposed
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
		public enum Action
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
			Sync = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Value", Value=2)]
			Value = 2
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Peripheral.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		/// <summary>
		/// Optional with a DefaultValue of 0: a peripheralId of 0 is not sent, and an absent one
		/// reads as 0. This differs from the required ids of Preset, Link, Device and Block.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"peripheralId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint peripheralId
		{
			get { return _peripheralId; }
			set { _peripheralId = value; }
		}
		/// <summary>
		/// Null by default and skipped on write while null, so an absent field 3 reads back as
		/// null.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public global::Elsalix.common.messages.peripheral.PeripheralAddress address
		{
			get { return _address; }
			set { _address = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql
		{
			get { return _sql ?? ""; }
			set { _sql = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool sqlSpecified
		{
			get { return _sql != null; }
			set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
		}
		private bool ShouldSerializesql() { return sqlSpecified; }
		private void Resetsql() { sqlSpecified = false; }
		/// <summary>
		/// Field 5, the repeated Parameter entries declared below. It is never null.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Peripheral.Parameter> parameters
		{
			get { return _parameters; }
		}
		
		#endregion
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		/// <summary>
		/// A separate type from Block.Parameter despite the same contract name; as nested types,
		/// their CLR names differ.
		/// </summary>
		[global::System.SerializableAttribute()]
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Parameter")]
		public class Parameter : global::ProtoBuf.IExtensible {
			/// <summary>
			/// Here the id is optional and nullable, so both the id and sql have Specified flags.
			/// parameter (field 3) is a nested PeripheralParameter that stays null unless it is set
			/// or received.
			/// </summary>
			private uint? _peripheralParameterId;
			private string _sql;
			private global::Elsalix.common.messages.peripheral.PeripheralParameter _parameter = null;
			/// <summary>Default Constructor</summary>
			public Parameter() { }
			#region Publicly exposed
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"peripheralParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint peripheralParameterId
			{
				get { return _peripheralParameterId ?? default(uint); }
				set { _peripheralParameterId = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool peripheralParameterIdSpecified
			{
				get { return _peripheralParameterId != null; }
				set { if (value == (_peripheralParameterId == null)) _peripheralParameterId = value ? this.peripheralParameterId : (uint?)null; }
			}
			private bool ShouldSerializeperipheralParameterId() { return peripheralParameterIdSpecified; }
			private void ResetperipheralParameterId() { peripheralParameterIdSpecified = false; }
			/// <summary>
			/// Reads as "" when unset; sqlSpecified tells an absent field 2 from an empty one.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string sql
			{
				get { return _sql ?? ""; }
				set { _sql = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool sqlSpecified
			{
				get { return _sql != null; }
				set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
			}
			private bool ShouldSerializesql() { return sqlSpecified; }
			private void Resetsql() { sqlSpecified = false; }
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"parameter", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue(null)]
			public global::Elsalix.common.messages.peripheral.PeripheralParameter parameter
			{
				get { return _parameter; }
				set { _parameter = value; }
			}
			#endregion
			
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		
	}
	
	/// <summary>
	/// Block entry keyed by the required blockId, with an optional sql and a repeated Parameter
	/// list.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"Block")]
	public class Block : global::ProtoBuf.IExtensible {
		private Block.Action _action;
		private uint _blockId;
		private string _sql;
		
		private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Block.Parameter> _parameters = new global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Block.Parameter>();
		
		/// <summary>Default Constructor</summary>
		public Block() { }
		#region Publicly exposed
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
		public enum Action
		{
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
			Sync = 1,
			[global::ProtoBuf.ProtoEnumAttribute(Name=@"Value", Value=2)]
			Value = 2
		}
		
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Block.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"blockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint blockId
		{
			get { return _blockId; }
			set { _blockId = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql
		{
			get { return _sql ?? ""; }
			set { _sql = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool sqlSpecified
		{
			get { return _sql != null; }
			set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
		}
		private bool ShouldSerializesql() { return sqlSpecified; }
		private void Resetsql() { sqlSpecified = false; }
		/// <summary>
		/// This list is field 4 here but field 5 in Peripheral, because each contract numbers its
		/// members independently.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Elsalix.common.messages.ops.Block.Parameter> parameters
		{
			get { return _parameters; }
		}
		
		#endregion
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		/// <summary>
		/// Block parameter: a required parameterId, an optional sql and an optional float value.
		/// </summary>
		[global::System.SerializableAttribute()]
		[global::ProtoBuf.ProtoContractAttribute(Name=@"Parameter")]
		public class Parameter : global::ProtoBuf.IExtensible {
			private uint _parameterId;
			private string _sql;
			private float? _value;
			/// <summary>Default Constructor</summary>
			public Parameter() { }
			#region Publicly exposed
			/// <summary>
			/// Required, so parameterId is always written, 0 included.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"parameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint parameterId
			{
				get { return _parameterId; }
				set { _parameterId = value; }
			}
			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string sql
			{
				get { return _sql ?? ""; }
				set { _sql = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool sqlSpecified
			{
				get { return _sql != null; }
				set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
			}
			private bool ShouldSerializesql() { return sqlSpecified; }
			private void Resetsql() { sqlSpecified = false; }
			/// <summary>
			/// A fixed 4-byte float, written only while valueSpecified is true. Setting value, even
			/// to 0f, marks it as specified.
			/// </summary>
			[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float value
			{
				get { return _value ?? default(float); }
				set { _value = value; }
			}
			[global::System.Xml.Serialization.XmlIgnore]
			[global::System.ComponentModel.Browsable(false)]
			public bool valueSpecified
			{
				get { return _value != null; }
				set { if (value == (_value == null)) _value = value ? this.value : (float?)null; }
			}
			private bool ShouldSerializevalue() { return valueSpecified; }
			private void Resetvalue() { valueSpecified = false; }
			#endregion
			
			/// <summary>
			/// Unknown-field store for this nested type, separate from the one on Block itself.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		
	}
}
#pragma warning restore 1591, 0612, 3021
