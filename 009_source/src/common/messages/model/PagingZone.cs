/*
 * Defines the protobuf-net contract for a paging zone: a required pagingZoneId plus an optional
 * name, two parameter ids and sql text. Absence is held as null in the backing fields, and the
 * getters substitute 0 or "". Each Specified flag reports or switches presence. protobuf-net
 * writes an optional field only when its ShouldSerialize method, found by name, returns true, and
 * it keeps unknown incoming fields in the extension object.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"PagingZone")]
    public class PagingZone : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required key; it is non-nullable, so it is written on every serialization even as 0.
        /// </summary>
        private uint _pagingZoneId;
        private string _name;
        /// <summary>
        /// Null here means the parameter id was never set or received.
        /// </summary>
        private global::System.Nullable<uint> _activeParameterId;
        private global::System.Nullable<uint> _pageIndexParameterId;
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public PagingZone()
        {
        }

        /// <summary>
        /// Field 1, encoded as a varint and always present on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"pagingZoneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pagingZoneId
        {
            get
            {
                return this._pagingZoneId;
            }
            set
            {
                this._pagingZoneId = value;
            }
        }

        /// <summary>
        /// Field 2: assigning null makes it absent, while assigning "" keeps it present and
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get
            {
                // An absent name reads as "", so callers never see null from this getter.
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
                    // True on an absent name stores "", false drops the stored name, and a request
                    // matching the current state does nothing.
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Field 3 is a varint when present and reads 0 when absent; activeParameterIdSpecified
        /// separates those cases.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"activeParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint activeParameterId
        {
            get
            {
                return this._activeParameterId == null ? default(uint) : _activeParameterId.GetValueOrDefault();
            }
            set
            {
                this._activeParameterId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool activeParameterIdSpecified
        {
            get { return this._activeParameterId != null; }
            set
            {
                if (value == (this._activeParameterId == null))
                {
                    // True on an absent field stores 0 and marks it present; false removes the
                    // value.
                    this._activeParameterId = value ? this.activeParameterId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeactiveParameterId() { return activeParameterIdSpecified; }
        private void ResetactiveParameterId() { activeParameterIdSpecified = false; }

        /// <summary>
        /// Field 4 follows the same pattern. It is independent of activeParameterId, so either may
        /// be present alone.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"pageIndexParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pageIndexParameterId
        {
            get
            {
                return this._pageIndexParameterId == null ? default(uint) : _pageIndexParameterId.GetValueOrDefault();
            }
            set
            {
                this._pageIndexParameterId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pageIndexParameterIdSpecified
        {
            get { return this._pageIndexParameterId != null; }
            set
            {
                if (value == (this._pageIndexParameterId == null))
                {
                    // True on an absent field stores 0, after which the 0 is written.
                    this._pageIndexParameterId = value ? this.pageIndexParameterId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializepageIndexParameterId() { return pageIndexParameterIdSpecified; }
        private void ResetpageIndexParameterId() { pageIndexParameterIdSpecified = false; }

        /// <summary>
        /// Field 5 text, with the same null-means-absent rule as name.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
        /// <summary>
        /// ShouldSerialize convention: protobuf-net skips field 5 while sql is null.
        /// </summary>
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Explicit interface member; the store is created on the first request made with
        /// createIfMissing set to true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
