// PresetGroup: OpsMessage.presetGroups entry, missing from the first commit; protobuf-net generated style.
namespace Elsalix.common.messages.ops
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"PresetGroup")]
    public class PresetGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// action and presetGroupId are required and not nullable, so both are always written; a
        /// new instance holds 0 for each, and 0 is not an Action member.
        /// </summary>
        private PresetGroup.Action _action;
        private uint _presetGroupId;
        private string _sql;
        private global::System.Nullable<uint> _value;
        private global::ProtoBuf.IExtension extensionObject;

        public PresetGroup()
        {
        }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PresetGroup.Action action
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

        /// <summary>
        /// ConfigManager's hal_OnOpsMessage passes this ID with sql to DBManager's SyncPresetGroup
        /// and then looks up the selector with the same ID.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"presetGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint presetGroupId
        {
            get
            {
                return this._presetGroupId;
            }
            set
            {
                this._presetGroupId = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
                // A null _sql reads as an empty string, and the SQL is written only while
                // sqlSpecified is true.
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

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint value
        {
            get
            {
                // An unset value reads as 0; valueSpecified tells that apart from an explicit 0.
                return this._value == null ? default(uint) : _value.GetValueOrDefault();
            }
            set
            {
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
                // Here the bare value is the setter's bool argument and this.value is the uint
                // property, so true on an unset field stores 0 and false on a set field clears it;
                // other cases change nothing.
                if (value == (this._value == null))
                {
                    this._value = value ? this.value : (global::System.Nullable<uint>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net writes field 4 only when this returns true.
        /// </summary>
        private bool ShouldSerializevalue() { return valueSpecified; }
        private void Resetvalue() { valueSpecified = false; }

        [global::ProtoBuf.ProtoContractAttribute(Name=@"Action")]
        public enum Action
        {
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Sync", Value=1)]
            Sync = 1,

            /// <summary>
            /// The enum member named Value is separate from the uint property named value.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Value", Value=2)]
            Value = 2,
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
