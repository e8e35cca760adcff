/*
 * Defines two protobuf-net message contracts that nest inside each other. A RoomCombination holds
 * a list of RoomProcessor entries, and each RoomProcessor holds its own list of RoomCombination
 * entries, so the data forms a tree of alternating levels. Scalar members keep nullable backing
 * fields so that an unset value can be told apart from 0 or an empty string. Each such member is
 * paired with a Specified flag and with ShouldSerialize and Reset methods, which protobuf-net
 * finds by name. Fields read from the wire that the contract does not declare are kept in a
 * per-object extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.model {
	
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"RoomCombination")]
	public class RoomCombination : global::ProtoBuf.IExtensible {
		/// <summary>
		/// Null means the field was never set or was not received. The public properties hide this
		/// by returning 0 or "", and only the matching Specified property exposes it.
		/// </summary>
		private uint? _roomCombinationId;
		private uint? _sequence;
		private string _sql;
		
		/// <summary>
		/// Readonly and created here, so the list is never null. The property has no setter, so
		/// callers add to this instance, and protobuf-net appends received entries to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RoomProcessor> _roomProcessors = new global::System.Collections.Generic.List<RoomProcessor>();
		
		/// <summary>Default Constructor</summary>
		public RoomCombination() { }
		
		
		//Publicly exposed
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"roomCombinationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomCombinationId {
			// An unset id reads as 0. Use roomCombinationIdSpecified to tell a missing id from an
			// explicit 0. Assigning any value, 0 included, marks the id as set.
			get { return _roomCombinationId ?? default(uint); }
			set { _roomCombinationId = value; }
		}
		/// <summary>Gets or sets whether the value of roomCombinationId should be serialized or not</summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.ComponentModel.Browsable( false )]
		public bool roomCombinationIdSpecified {
			get { return _roomCombinationId != null; }
			// Acts only when the requested state differs from the current one. Setting true on an
			// unset field stores the getter's current value, 0, so the field is then written.
			// Setting false clears it to null. Repeating the current state keeps any stored value.
			// Example: on a new object, roomCombinationIdSpecified = true leaves roomCombinationId
			// at 0 but now sends it as field 1.
			set { if (value == (_roomCombinationId == null)) _roomCombinationId = value ? roomCombinationId : (uint?)null; }
		}
		/// <summary>
		/// protobuf-net finds these hooks by name. ShouldSerialize decides whether field 1 is
		/// written, and Reset returns it to unset; both go through the Specified flag, so the three
		/// stay consistent.
		/// </summary>
		private bool ShouldSerializeroomCombinationId() { return roomCombinationIdSpecified; }
		private void ResetroomCombinationId() { roomCombinationIdSpecified = false; }
		
		/// <summary>
		/// Repeated field 2. Each RoomProcessor is written as a nested message, and an empty list
		/// writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"roomProcessors", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RoomProcessor> roomProcessors {
			get { return _roomProcessors; }
		}
		//Publicly exposed
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sequence {
			get { return _sequence ?? default(uint); }
			set { _sequence = value; }
		}
		/// <summary>Gets or sets whether the value of sequence should be serialized or not</summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.ComponentModel.Browsable( false )]
		public bool sequenceSpecified {
			get { return _sequence != null; }
			set { if (value == (_sequence == null)) _sequence = value ? sequence : (uint?)null; }
		}
		private bool ShouldSerializesequence() { return sequenceSpecified; }
		private void Resetsequence() { sequenceSpecified = false; }
		
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sql {
			// A null backing value reads as "", so comparing sql with "" does not show whether
			// field 4 was sent; sqlSpecified does.
			get { return _sql ?? ""; }
			set { _sql = value; }
		}
		/// <summary>Gets or sets whether the value of sql should be serialized or not</summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.ComponentModel.Browsable( false )]
		public bool sqlSpecified {
			get { return _sql != null; }
			set { if (value == (_sql == null)) _sql = value ? sql : (string)null; }
		}
		private bool ShouldSerializesql() { return sqlSpecified; }
		private void Resetsql() { sqlSpecified = false; }
		
		/// <summary>
		/// Store for wire fields this contract does not define, filled on read so that they survive
		/// a read-write round trip. GetExtensionObject creates it only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// The inner level of the tree: a processor carries a roomProcessorId and a roomId, each
	/// optional, plus further RoomCombination entries.
	/// </summary>
	[global::System.SerializableAttribute()]
	[global::ProtoBuf.ProtoContractAttribute(Name=@"RoomProcessor")]
	public class RoomProcessor : global::ProtoBuf.IExtensible {
		private uint? _roomProcessorId;
		private uint? _roomId;
		
		/// <summary>
		/// Never null and append-only, as in RoomCombination. This list is what makes the two
		/// contracts recursive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RoomCombination> _roomCombinations = new global::System.Collections.Generic.List<RoomCombination>();
		
		/// <summary>Default Constructor</summary>
		public RoomProcessor() { }
		
		
		//Publicly exposed
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"roomProcessorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomProcessorId {
			get { return _roomProcessorId ?? default(uint); }
			set { _roomProcessorId = value; }
		}
		/// <summary>Gets or sets whether the value of roomProcessorId should be serialized or not</summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.ComponentModel.Browsable( false )]
		public bool roomProcessorIdSpecified {
			get { return _roomProcessorId != null; }
			set { if (value == (_roomProcessorId == null)) _roomProcessorId = value ? roomProcessorId : (uint?)null; }
		}
		private bool ShouldSerializeroomProcessorId() { return roomProcessorIdSpecified; }
		private void ResetroomProcessorId() { roomProcessorIdSpecified = false; }
		
		//Publicly exposed
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"roomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomId {
			get { return _roomId ?? default(uint); }
			set { _roomId = value; }
		}
		/// <summary>Gets or sets whether the value of roomId should be serialized or not</summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.ComponentModel.Browsable( false )]
		public bool roomIdSpecified {
			get { return _roomId != null; }
			set { if (value == (_roomId == null)) _roomId = value ? roomId : (uint?)null; }
		}
		private bool ShouldSerializeroomId() { return roomIdSpecified; }
		private void ResetroomId() { roomIdSpecified = false; }
		
		/// <summary>
		/// This list is field 3 here but field 2 in RoomCombination, because each contract numbers
		/// its members independently. The numbers must match the peer's schema.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"roomCombinations", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RoomCombination> roomCombinations {
			get { return _roomCombinations; }
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
#pragma warning restore 1591, 0612, 3021
