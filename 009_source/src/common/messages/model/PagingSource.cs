/*
 * Defines the protobuf-net contract for a paging source keyed by a required pagingStationId. Its
 * optional members are a name, a bus index, two parameter ids, a device id and sql text. Each
 * optional member pairs a nullable or reference backing field with a property that returns 0 or ""
 * when absent, and with a Specified flag that reports and toggles presence. protobuf-net calls the
 * ShouldSerialize methods by name and writes a field only when its flag is true. Unrecognised
 * fields read from the wire are stored in the extension object.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"PagingSource")]
    public class PagingSource : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Plain uint for the required key, so no absent state exists.
        /// </summary>
        private uint _pagingStationId;
        private string _name;
        /// <summary>
        /// Nullable backing fields: null means never set, and nothing is written for that field.
        /// </summary>
        private global::System.Nullable<uint> _pagingBusIndex;
        private global::System.Nullable<uint> _scenarioIndexParameterId;
        private global::System.Nullable<uint> _activatedParameterId;
        private global::System.Nullable<uint> _deviceId;
        /// <summary>
        /// String field that uses null, not a wrapper, as its absent marker.
        /// </summary>
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public PagingSource()
        {
        }

        /// <summary>
        /// IsRequired forces field 1 onto the wire even when it is 0, the value a new instance
        /// starts with.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"pagingStationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pagingStationId
        {
            get
            {
                return this._pagingStationId;
            }
            set
            {
                this._pagingStationId = value;
            }
        }

        /// <summary>
        /// Field 2 is a length-prefixed string. Assigning null clears it, while assigning "" keeps
        /// it present.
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
                    // Switching to true on an absent name stores ""; switching to false discards
                    // the text.
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Field 3 is written as a varint when present. Example: pagingBusIndex = 0 makes
        /// pagingBusIndexSpecified true and writes a 0, whereas a fresh object writes nothing yet
        /// still reads 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"pagingBusIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pagingBusIndex
        {
            get
            {
                // The fallback 0 is returned only for the absent case; a stored value comes back
                // unchanged.
                return this._pagingBusIndex == null ? default(uint) : _pagingBusIndex.GetValueOrDefault();
            }
            set
            {
                this._pagingBusIndex = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pagingBusIndexSpecified
        {
            get { return this._pagingBusIndex != null; }
            set
            {
                if (value == (this._pagingBusIndex == null))
                {
                    // Acts only when the flag actually changes: true on an absent field stores 0,
                    // and false on a present one clears it.
                    this._pagingBusIndex = value ? this.pagingBusIndex : (global::System.Nullable<uint>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net skips field 3 while this returns false.
        /// </summary>
        private bool ShouldSerializepagingBusIndex() { return pagingBusIndexSpecified; }
        private void ResetpagingBusIndex() { pagingBusIndexSpecified = false; }

        /// <summary>
        /// Fields 4 and 5 hold parameter ids with the same optional pattern and fallback 0. Nothing
        /// here checks what they refer to.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"scenarioIndexParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint scenarioIndexParameterId
        {
            get
            {
                return this._scenarioIndexParameterId == null ? default(uint) : _scenarioIndexParameterId.GetValueOrDefault();
            }
            set
            {
                this._scenarioIndexParameterId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool scenarioIndexParameterIdSpecified
        {
            get { return this._scenarioIndexParameterId != null; }
            set
            {
                if (value == (this._scenarioIndexParameterId == null))
                {
                    // True on an absent field stores 0 and marks it present; false removes the
                    // stored id.
                    this._scenarioIndexParameterId = value ? this.scenarioIndexParameterId : (global::System.Nullable<uint>)null;
                }
            }
        }
        /// <summary>
        /// Looked up by name; returns false while the field is absent, so protobuf-net omits it.
        /// </summary>
        private bool ShouldSerializescenarioIndexParameterId() { return scenarioIndexParameterIdSpecified; }
        /// <summary>
        /// Returns scenarioIndexParameterId to the absent state.
        /// </summary>
        private void ResetscenarioIndexParameterId() { scenarioIndexParameterIdSpecified = false; }

        /// <summary>
        /// Field 5 is independent of field 4, so either one may be present without the other.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"activatedParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint activatedParameterId
        {
            get
            {
                return this._activatedParameterId == null ? default(uint) : _activatedParameterId.GetValueOrDefault();
            }
            set
            {
                this._activatedParameterId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool activatedParameterIdSpecified
        {
            get { return this._activatedParameterId != null; }
            set
            {
                if (value == (this._activatedParameterId == null))
                {
                    this._activatedParameterId = value ? this.activatedParameterId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeactivatedParameterId() { return activatedParameterIdSpecified; }
        private void ResetactivatedParameterId() { activatedParameterIdSpecified = false; }

        /// <summary>
        /// Field 6, same optional pattern with fallback 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"deviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint deviceId
        {
            get
            {
                return this._deviceId == null ? default(uint) : _deviceId.GetValueOrDefault();
            }
            set
            {
                this._deviceId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool deviceIdSpecified
        {
            get { return this._deviceId != null; }
            set
            {
                if (value == (this._deviceId == null))
                {
                    // True on an absent deviceId stores 0, which is then written as a real value.
                    this._deviceId = value ? this.deviceId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializedeviceId() { return deviceIdSpecified; }
        private void ResetdeviceId() { deviceIdSpecified = false; }

        /// <summary>
        /// Field 7 carries free text. As with name, absent reads as "" and assigning null clears
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
                    // True on an absent sql stores ""; false drops the stored text.
                    this._sql = value ? this.sql : (string)null;
                }
            }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Explicit IExtensible implementation: the extension store is created only on request and
        /// otherwise stays null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
