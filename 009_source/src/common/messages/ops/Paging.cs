// Paging: OpsMessage.paging entry, missing from the first commit; protobuf-net generated style.
namespace Elsalix.common.messages.ops
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"Paging")]
    public class Paging : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts at 0, which is none of Action's members, until action is set; because the field
        /// is required, whatever it holds is written.
        /// </summary>
        private Paging.Action _action;
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public Paging()
        {
        }

        /// <summary>
        /// Field 1 is required and has no Specified pair, so every serialized Paging carries an
        /// action.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Paging.Action action
        {
            get
            {
                return this._action;
            }
            set
            {
                this._action = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
                // A null _sql reads as an empty string, while sqlSpecified stays false and the
                // field is left out.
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
                // Acts only when presence would change: true on a null SQL stores "" (the getter's
                // value), and false on a set SQL clears it.
                if (value == (this._sql == null))
                {
                    this._sql = value ? this.sql : (string)null;
                }
            }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        [global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
        public enum Action
        {
            /// <summary>
            /// Sync is the only action declared here.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
            Sync = 1,
        }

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
