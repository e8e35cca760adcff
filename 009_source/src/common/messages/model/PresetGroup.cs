/*
 * Describes one preset group as a protobuf-net contract: a required ID plus an optional action,
 * name, two flags, a link ID, a room ID, an index and SQL. Every optional member is stored as a
 * nullable value or a possibly null string, so absence stays apart from a default. The getters
 * substitute the default, the Specified properties read and toggle presence, and the
 * ShouldSerialize methods let protobuf-net leave absent members out. ConfigManager reads index
 * from the copy DBManager returns and uses it to pick a selector's preset.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"PresetGroup")]
    public class PresetGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1 is required, so it is always written, and an ID of 0 cannot be told from one
        /// that was never set.
        /// </summary>
        private uint _presetGroupId;
        private global::System.Nullable<PresetGroupAction> _presetGroupAction;
        private string _name;
        private global::System.Nullable<bool> _noSelectionEnabled;
        private global::System.Nullable<bool> _master;
        private global::System.Nullable<uint> _activeLinkId;
        private global::System.Nullable<uint> _roomProcId;
        private global::System.Nullable<int> _index;
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public PresetGroup()
        {
        }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"presetGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"presetGroupAction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PresetGroupAction presetGroupAction
        {
            get
            {
                // An unset action reads as Create, so a group without an action looks like a
                // create to anyone reading the property.
                return this._presetGroupAction == null ? PresetGroupAction.Create : _presetGroupAction.GetValueOrDefault();
            }
            set
            {
                this._presetGroupAction = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool presetGroupActionSpecified
        {
            get { return this._presetGroupAction != null; }
            set
            {
                // Changes nothing unless the request flips presence: true on an unset field stores
                // Create (the getter's value), and false on a set field clears it back to null.
                if (value == (this._presetGroupAction == null))
                {
                    this._presetGroupAction = value ? this.presetGroupAction : (global::System.Nullable<PresetGroupAction>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net calls this so that presetGroupAction is written only when present; the
        /// Reset method clears it through the Specified setter.
        /// </summary>
        private bool ShouldSerializepresetGroupAction() { return presetGroupActionSpecified; }
        private void ResetpresetGroupAction() { presetGroupActionSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get
            {
                // A null name reads as an empty string while nameSpecified still reports false; an
                // assigned "" counts as present and is written.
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
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"noSelectionEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool noSelectionEnabled
        {
            get
            {
                // An unset flag reads as false; noSelectionEnabledSpecified tells it from an
                // explicit false, and switching presence on stores false.
                return this._noSelectionEnabled == null ? default(bool) : _noSelectionEnabled.GetValueOrDefault();
            }
            set
            {
                this._noSelectionEnabled = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool noSelectionEnabledSpecified
        {
            get { return this._noSelectionEnabled != null; }
            set
            {
                if (value == (this._noSelectionEnabled == null))
                {
                    this._noSelectionEnabled = value ? this.noSelectionEnabled : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializenoSelectionEnabled() { return noSelectionEnabledSpecified; }
        private void ResetnoSelectionEnabled() { noSelectionEnabledSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"master", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool master
        {
            get
            {
                // Same rules as noSelectionEnabled: an unset master reads false and is left out of
                // the message.
                return this._master == null ? default(bool) : _master.GetValueOrDefault();
            }
            set
            {
                this._master = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool masterSpecified
        {
            get { return this._master != null; }
            set
            {
                if (value == (this._master == null))
                {
                    // As in every Specified setter here, setting true on a master that is already
                    // present keeps its current value instead of resetting it.
                    this._master = value ? this.master : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializemaster() { return masterSpecified; }
        private void Resetmaster() { masterSpecified = false; }

        /// <summary>
        /// TwosComplement writes this uint as a plain varint, so small IDs stay short: 100 takes
        /// one byte and 300 takes two.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"activeLinkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint activeLinkId
        {
            get
            {
                // An unset activeLinkId reads as 0, so check activeLinkIdSpecified before taking 0
                // as a link ID.
                return this._activeLinkId == null ? default(uint) : _activeLinkId.GetValueOrDefault();
            }
            set
            {
                this._activeLinkId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool activeLinkIdSpecified
        {
            get { return this._activeLinkId != null; }
            set
            {
                if (value == (this._activeLinkId == null))
                {
                    // Switching presence on stores 0, the value the getter gave while the field
                    // was unset.
                    this._activeLinkId = value ? this.activeLinkId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeactiveLinkId() { return activeLinkIdSpecified; }
        private void ResetactiveLinkId() { activeLinkIdSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"roomProcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roomProcId
        {
            get
            {
                // An unset roomProcId reads as 0 and is not serialized, while an explicit 0 is
                // written.
                return this._roomProcId == null ? default(uint) : _roomProcId.GetValueOrDefault();
            }
            set
            {
                this._roomProcId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool roomProcIdSpecified
        {
            get { return this._roomProcId != null; }
            set
            {
                if (value == (this._roomProcId == null))
                {
                    this._roomProcId = value ? this.roomProcId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeroomProcId() { return roomProcIdSpecified; }
        private void ResetroomProcId() { roomProcIdSpecified = false; }

        /// <summary>
        /// index is signed, so negatives such as -1 can be carried; with TwosComplement, protobuf
        /// encodes a negative int as a ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get
            {
                return this._index == null ? default(int) : _index.GetValueOrDefault();
            }
            set
            {
                this._index = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool indexSpecified
        {
            get { return this._index != null; }
            set
            {
                if (value == (this._index == null))
                {
                    // Switching presence on stores 0 and switching it off stores null; an explicit
                    // -1 stays present.
                    this._index = value ? this.index : (global::System.Nullable<int>)null;
                }
            }
        }
        private bool ShouldSerializeindex() { return indexSpecified; }
        private void Resetindex() { indexSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get
            {
                // Null reads as an empty string; only sqlSpecified separates an absent SQL from an
                // empty one.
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
        /// Like the other ShouldSerialize methods, this lets protobuf-net skip sql while _sql is
        /// null.
        /// </summary>
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        [global::ProtoBuf.ProtoContractAttribute(Name=@"PresetGroupAction")]
        public enum PresetGroupAction
        {
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
            Create = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
            Update = 2,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
            Delete = 3,

            /// <summary>
            /// This member has its own value 4, so it decodes back as itself rather than as Create.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"CREATE_OR_DONT_MODIFY", Value=4)]
            CREATE_OR_DONT_MODIFY = 4,
        }

        /// <summary>
        /// Hands protobuf-net the store for undeclared fields, created in extensionObject only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
