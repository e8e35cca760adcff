/*
 * Defines the protobuf-net contract for one node record: a required numeric id plus thirteen
 * optional fields. These are an action, six unsigned integers, a name, X and Y coordinates, two
 * flags and a text field named sql. Each optional field sits in a nullable or reference backing
 * field, so "never set" differs from "set to the default value". The public property hides that
 * difference by returning a fallback, while the matching Specified property, ShouldSerialize
 * method and Reset method report and control presence. The serializer writes an optional field
 * only when its backing field is non-null, and unrecognised incoming fields are kept in the
 * extension object.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"Node")]
    public class Node : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Compile-time constant equal to 1. Because it is const, its value is copied into any code
        /// that reads it, so changing it means rebuilding those callers. Nothing in this class
        /// compares direction against it.
        /// </summary>
        public const uint DIRECTION_IN = 1;
        /// <summary>
        /// The required field is a plain uint, not nullable, so it has no absent state and no
        /// Specified flag.
        /// </summary>
        private uint _nodeId;
        /// <summary>
        /// Null means action was never set; the getter then reports Create and nothing is written
        /// for field 2.
        /// </summary>
        private global::System.Nullable<NodeAction> _action;
        private global::System.Nullable<uint> _nodeTypeID;
        private global::System.Nullable<uint> _sequence;
        private global::System.Nullable<uint> _direction;
        private global::System.Nullable<uint> _groupRuleId;
        private global::System.Nullable<uint> _audioPortID;
        private global::System.Nullable<uint> _dspNodeID;
        /// <summary>
        /// String fields use null itself as the absent marker instead of a Nullable wrapper; their
        /// getters turn null into the empty string.
        /// </summary>
        private string _Name;
        private global::System.Nullable<double> _X;
        private global::System.Nullable<double> _Y;
        private global::System.Nullable<bool> _portLink;
        private global::System.Nullable<bool> _visible;
        private string _sql;
        /// <summary>
        /// Holds fields read from the wire that match no member here; it is created lazily through
        /// GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        public Node()
        {
        }

        /// <summary>
        /// IsRequired makes protobuf-net write field 1 on every serialization, including when it is
        /// 0. TwosComplement writes it as a plain varint, so ids from 0 to 127 take one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"nodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint nodeId
        {
            get
            {
                return this._nodeId;
            }
            set
            {
                this._nodeId = value;
            }
        }

        /// <summary>
        /// Field 2 is written as the enum's number. When action is unset, reading it yields Create
        /// rather than 0, because NodeAction has no member with value 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NodeAction action
        {
            get
            {
                // The absent fallback is Create (value 1), not default(NodeAction), which would be
                // 0 and match no named member.
                return this._action == null ? NodeAction.Create : _action.GetValueOrDefault();
            }
            set
            {
                // Assigning any value, Create included, marks the field present, so it is written
                // even though it equals the getter's fallback.
                this._action = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this flag out of XML output as an element of its own, and
        /// Browsable(false) hides it from property grids. It exists only to report and change
        /// whether action is present.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
            // True exactly when action was assigned or read from the wire.
            get { return this._action != null; }
            set
            {
                // Acts only when the request differs from the current state: true on an absent
                // field, or false on a present one. Otherwise the stored value is left untouched.
                if (value == (this._action == null))
                {
                    // Setting true on an unset field stores the getter's fallback, Create, and
                    // setting false discards the value. Example: after action = Delete, setting
                    // actionSpecified to false and then true leaves action as Create, not Delete.
                    this._action = value ? this.action : (global::System.Nullable<NodeAction>)null;
                }
            }
        }
        /// <summary>
        /// Found by name through the ShouldSerialize convention. protobuf-net consults it and skips
        /// field 2 while it returns false.
        /// </summary>
        private bool ShouldSerializeaction() { return actionSpecified; }
        /// <summary>
        /// Reset convention method: returns action to the absent state by way of actionSpecified.
        /// </summary>
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// Same presence pattern as action, with 0 as the fallback. After nodeTypeID = 0 the field
        /// is present and a 0 is written, while a fresh Node writes nothing for field 3.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"nodeTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint nodeTypeID
        {
            get
            {
                // Returns 0 when absent, so reading alone cannot tell "unset" from "set to 0";
                // check nodeTypeIDSpecified for that.
                return this._nodeTypeID == null ? default(uint) : _nodeTypeID.GetValueOrDefault();
            }
            set
            {
                this._nodeTypeID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nodeTypeIDSpecified
        {
            get { return this._nodeTypeID != null; }
            set
            {
                if (value == (this._nodeTypeID == null))
                {
                    // On an unset field, true stores 0 and makes it present; false drops whatever
                    // value was there.
                    this._nodeTypeID = value ? this.nodeTypeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net omits field 3 while this returns false.
        /// </summary>
        private bool ShouldSerializenodeTypeID() { return nodeTypeIDSpecified; }
        private void ResetnodeTypeID() { nodeTypeIDSpecified = false; }

        /// <summary>
        /// Field 4 follows the same optional pattern, with 0 returned when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint sequence
        {
            get
            {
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
        /// Field 5 is a plain uint. Nothing here limits it to DIRECTION_IN, so any value is stored
        /// and written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint direction
        {
            get
            {
                return this._direction == null ? default(uint) : _direction.GetValueOrDefault();
            }
            set
            {
                this._direction = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool directionSpecified
        {
            get { return this._direction != null; }
            set
            {
                if (value == (this._direction == null))
                {
                    // True on an unset direction stores 0, which differs from DIRECTION_IN, so the
                    // field becomes present with value 0.
                    this._direction = value ? this.direction : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializedirection() { return directionSpecified; }
        private void Resetdirection() { directionSpecified = false; }

        /// <summary>
        /// Field 6, same optional pattern with fallback 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"groupRuleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint groupRuleId
        {
            get
            {
                return this._groupRuleId == null ? default(uint) : _groupRuleId.GetValueOrDefault();
            }
            set
            {
                this._groupRuleId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool groupRuleIdSpecified
        {
            get { return this._groupRuleId != null; }
            set
            {
                if (value == (this._groupRuleId == null))
                {
                    this._groupRuleId = value ? this.groupRuleId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializegroupRuleId() { return groupRuleIdSpecified; }
        private void ResetgroupRuleId() { groupRuleIdSpecified = false; }

        /// <summary>
        /// Field 7, same optional pattern with fallback 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"audioPortID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint audioPortID
        {
            get
            {
                return this._audioPortID == null ? default(uint) : _audioPortID.GetValueOrDefault();
            }
            set
            {
                this._audioPortID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool audioPortIDSpecified
        {
            get { return this._audioPortID != null; }
            set
            {
                if (value == (this._audioPortID == null))
                {
                    this._audioPortID = value ? this.audioPortID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeaudioPortID() { return audioPortIDSpecified; }
        private void ResetaudioPortID() { audioPortIDSpecified = false; }

        /// <summary>
        /// Field 8, same optional pattern with fallback 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"dspNodeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dspNodeID
        {
            get
            {
                return this._dspNodeID == null ? default(uint) : _dspNodeID.GetValueOrDefault();
            }
            set
            {
                this._dspNodeID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dspNodeIDSpecified
        {
            get { return this._dspNodeID != null; }
            set
            {
                if (value == (this._dspNodeID == null))
                {
                    this._dspNodeID = value ? this.dspNodeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializedspNodeID() { return dspNodeIDSpecified; }
        private void ResetdspNodeID() { dspNodeIDSpecified = false; }

        /// <summary>
        /// Field 9 is a length-prefixed UTF-8 string on the wire. Assigning null makes it absent
        /// again, while assigning "" keeps it present and writes an empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get
            {
                // An absent name reads as "", so this getter never hands callers null.
                return _Name ?? "";
            }
            set
            {
                this._Name = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NameSpecified
        {
            get { return this._Name != null; }
            set
            {
                if (value == (this._Name == null))
                {
                    // True on an absent name stores "" through the getter; false drops the stored
                    // text.
                    this._Name = value ? this.Name : (string)null;
                }
            }
        }
        private bool ShouldSerializeName() { return NameSpecified; }
        private void ResetName() { NameSpecified = false; }

        /// <summary>
        /// Fields 10 and 11 use DataFormat.Default, which for double is the 64-bit fixed-width
        /// encoding, so each present coordinate costs 8 bytes plus its tag.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"X", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double X
        {
            get
            {
                // An absent coordinate reads as 0.0, which looks the same as a node placed at zero
                // unless XSpecified is checked.
                return this._X == null ? default(double) : _X.GetValueOrDefault();
            }
            set
            {
                this._X = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool XSpecified
        {
            get { return this._X != null; }
            set
            {
                if (value == (this._X == null))
                {
                    // True on an absent X stores 0.0 and marks it present.
                    this._X = value ? this.X : (global::System.Nullable<double>)null;
                }
            }
        }
        private bool ShouldSerializeX() { return XSpecified; }
        private void ResetX() { XSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"Y", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double Y
        {
            get
            {
                return this._Y == null ? default(double) : _Y.GetValueOrDefault();
            }
            set
            {
                this._Y = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool YSpecified
        {
            get { return this._Y != null; }
            set
            {
                if (value == (this._Y == null))
                {
                    this._Y = value ? this.Y : (global::System.Nullable<double>)null;
                }
            }
        }
        private bool ShouldSerializeY() { return YSpecified; }
        private void ResetY() { YSpecified = false; }

        /// <summary>
        /// Fields 12 and 13 are flags: an absent flag reads as false, and portLinkSpecified tells
        /// whether a false was actually set or received.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"portLink", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool portLink
        {
            get
            {
                return this._portLink == null ? default(bool) : _portLink.GetValueOrDefault();
            }
            set
            {
                this._portLink = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool portLinkSpecified
        {
            get { return this._portLink != null; }
            set
            {
                if (value == (this._portLink == null))
                {
                    // True on an absent flag stores false and marks it present, so a false is then
                    // written.
                    this._portLink = value ? this.portLink : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializeportLink() { return portLinkSpecified; }
        private void ResetportLink() { portLinkSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"visible", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool visible
        {
            get
            {
                // Returns false both when visible is absent and when it was set to false.
                return this._visible == null ? default(bool) : _visible.GetValueOrDefault();
            }
            set
            {
                this._visible = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool visibleSpecified
        {
            get { return this._visible != null; }
            set
            {
                if (value == (this._visible == null))
                {
                    this._visible = value ? this.visible : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializevisible() { return visibleSpecified; }
        private void Resetvisible() { visibleSpecified = false; }

        /// <summary>
        /// Field 14 is treated as plain text by this class: it is carried and written like Name,
        /// with "" as the absent fallback.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
                    // True on an absent sql stores ""; false drops the text so nothing is written.
                    this._sql = value ? this.sql : (string)null;
                }
            }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Enum written by number. ADD and NEW are extra names for value 1, so they compare equal
        /// to Create, and a decoded 1 keeps no trace of which name the sender used.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"NodeAction")]
        public enum NodeAction
        {
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
            Create = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
            Update = 2,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
            Delete = 3,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ADD", Value=1)]
            ADD = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"NEW", Value=1)]
            NEW = 1,
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference.
        /// Extensible.GetExtensionObject creates the store on first use only when createIfMissing
        /// is true, and otherwise returns null while none exists.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
