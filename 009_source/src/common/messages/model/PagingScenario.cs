/*
 * Defines the protobuf-net contract for a paging scenario: a required id, optional name, number,
 * priority and sql text, and a repeated list of zone ids. Optional fields record presence in
 * nullable or reference backing fields. That presence is exposed through Specified properties and
 * through ShouldSerialize and Reset methods, which the serializer finds by name. The zone id list
 * is created with the object and is reachable only through its getter, so both deserialization and
 * callers fill it in place.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"PagingScenario")]
    public class PagingScenario : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field 1; it has no absent state and is written even when 0.
        /// </summary>
        private uint _pagingScenarioId;
        private string _name;
        private global::System.Nullable<uint> _number;
        private global::System.Nullable<uint> _priority;
        /// <summary>
        /// Readonly and created at construction, so pagingZoneIds never returns null and the list
        /// instance is never replaced. Deserializing into an existing object adds to whatever the
        /// list already holds.
        /// </summary>
        private readonly System.Collections.Generic.List<uint> _pagingZoneIds = new System.Collections.Generic.List<uint>();
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public PagingScenario()
        {
        }

        /// <summary>
        /// IsRequired puts field 1 on the wire in every message, as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"pagingScenarioId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pagingScenarioId
        {
            get
            {
                return this._pagingScenarioId;
            }
            set
            {
                this._pagingScenarioId = value;
            }
        }

        /// <summary>
        /// Field 2: null means absent, and assigning "" makes the name present so an empty string
        /// is written.
        /// </summary>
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
                    // True on an absent name stores "", false drops the stored text, and a request
                    // matching the current state changes nothing.
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Field 3 reads 0 when absent, so numberSpecified is the only way to tell "unset" from 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint number
        {
            get
            {
                return this._number == null ? default(uint) : _number.GetValueOrDefault();
            }
            set
            {
                this._number = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool numberSpecified
        {
            get { return this._number != null; }
            set
            {
                if (value == (this._number == null))
                {
                    // True on an unset number stores 0 and marks it present.
                    this._number = value ? this.number : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializenumber() { return numberSpecified; }
        private void Resetnumber() { numberSpecified = false; }

        /// <summary>
        /// Field 4 follows the same pattern; nothing here bounds or orders priority values.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"priority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint priority
        {
            get
            {
                return this._priority == null ? default(uint) : _priority.GetValueOrDefault();
            }
            set
            {
                this._priority = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool prioritySpecified
        {
            get { return this._priority != null; }
            set
            {
                if (value == (this._priority == null))
                {
                    this._priority = value ? this.priority : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializepriority() { return prioritySpecified; }
        private void Resetpriority() { prioritySpecified = false; }

        /// <summary>
        /// Repeated field 5 without IsPacked, so each id is written as its own tagged varint. Order
        /// is preserved, duplicates are kept, and an empty list writes nothing. There is no
        /// Specified flag; an empty list is the absent state.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, Name = @"pagingZoneIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<uint> pagingZoneIds
        {
            // No setter: callers add, remove or clear items on the returned list itself.
            get { return _pagingZoneIds; }
        }

        /// <summary>
        /// Field 6 text, with the same null-means-absent rule as name.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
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
        /// Gives protobuf-net the store for unknown fields, which is created only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
