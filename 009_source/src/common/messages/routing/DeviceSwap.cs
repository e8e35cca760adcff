// DeviceSwap: the ops device swap message OpsMsgSendQueue queues, missing from the first commit; protobuf-net generated style.
namespace Elsalix.common.messages.routing
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceSwap")]
    public class DeviceSwap : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The only data field; null means absent, which ShouldSerializesql uses to leave field 1
        /// out.
        /// </summary>
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public DeviceSwap()
        {
        }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
                // Reads as an empty string when null, so callers never get null from sql; an
                // assigned "" is present and written.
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
                // Flips presence only when the request differs: true on a null SQL stores "", and
                // false on a set SQL clears it.
                if (value == (this._sql == null))
                {
                    this._sql = value ? this.sql : (string)null;
                }
            }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Gives protobuf-net the store for undeclared fields, created in extensionObject only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
