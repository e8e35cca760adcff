/*
 * Holds one parameter group as a protobuf-net contract: a required group ID, an optional action
 * and sequence, a repeated list of Parameter entries and optional SQL. Each optional scalar sits
 * in a nullable field, so "unset" stays apart from a set default. Its getter returns the default
 * while it is unset. Its Specified property reports and toggles presence, and its ShouldSerialize
 * method lets protobuf-net write the field only when it is present.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"ParameterGroup")]
    public class ParameterGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1 is required and not nullable, so it is always written, 0 included.
        /// </summary>
        private uint _parameterGroupId;
        private global::System.Nullable<ParameterGroupAction> _action;
        private global::System.Nullable<uint> _sequence;
        private readonly System.Collections.Generic.List<Parameter> _parameters = new System.Collections.Generic.List<Parameter>();
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public ParameterGroup()
        {
        }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"parameterGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parameterGroupId
        {
            get
            {
                return this._parameterGroupId;
            }
            set
            {
                this._parameterGroupId = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ParameterGroupAction action
        {
            get
            {
                // An unset action reads as Create, which is also the value actionSpecified stores
                // when it is switched on.
                return this._action == null ? ParameterGroupAction.Create : _action.GetValueOrDefault();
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
                // Acts only when the request differs from the current state: true on an unset
                // field stores the getter's value (Create here), and false on a set field clears
                // it; true on a set field or false on an unset one changes nothing.
                if (value == (this._action == null))
                {
                    this._action = value ? this.action : (global::System.Nullable<ParameterGroupAction>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerializeaction to skip the field while it is unset;
        /// Resetaction clears it through actionSpecified.
        /// </summary>
        private bool ShouldSerializeaction() { return actionSpecified; }
        private void Resetaction() { actionSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint sequence
        {
            get
            {
                // An unset sequence reads as 0; only sequenceSpecified tells it from an explicit
                // 0.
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

        /// <summary>
        /// The list is created once and exposed only through a getter, so it is never null and
        /// protobuf-net adds decoded entries to it instead of replacing it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Parameter> parameters
        {
            get { return _parameters; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
                // A null _sql reads as an empty string, but assigning "" makes sqlSpecified true,
                // so an explicitly empty SQL is still written.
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

        [global::ProtoBuf.ProtoContractAttribute(Name=@"ParameterGroupAction")]
        public enum ParameterGroupAction
        {
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
            Create = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
            Update = 2,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
            Delete = 3,

            /// <summary>
            /// ADD and NEW carry the same value 1 as Create, so on the wire and in comparisons the
            /// three cannot be told apart, and an action decoded as 1 equals all of them.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ADD", Value=1)]
            ADD = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"NEW", Value=1)]
            NEW = 1,
        }

        /// <summary>
        /// Gives protobuf-net the store for fields this contract does not declare, and creates it
        /// in extensionObject only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
