/*
 * Defines a protocol-buffer message contract for a parameter record that protobuf-net can read and
 * write. It holds one required unsigned id, twenty-five optional scalar or string members, a
 * repeated list of RoomCombination items, and an extension slot for data the contract does not
 * declare. Each optional member keeps a nullable backing field whose null state means absent, and
 * its public getter hides that by returning 0, false, an empty string or Create. The paired
 * ...Specified properties read and toggle that presence. The private ShouldSerialize/Reset methods
 * let serializers that follow those naming conventions skip absent members. Assigning any value
 * through a public setter, even a default one, marks the member present.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    /// <summary>
    /// Besides the protobuf contract, the class is marked for .NET runtime serialization, which
    /// works on the private fields by name. Renaming or retyping a backing field therefore affects
    /// that format even when the protobuf field numbers stay the same.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"Parameter")]
    public class Parameter : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is the only scalar field that is not nullable. Field 1 is required, so it has no
        /// presence flag and is always written, as 0 when never assigned.
        /// </summary>
        private uint _parameterId;
        /// <summary>
        /// From here on, the nullable backing fields encode presence. Null means the member was
        /// neither received nor set and will not be written. Any value, including 0 or false, means
        /// it will be written.
        /// </summary>
        private global::System.Nullable<ParameterAction> _action;
        private global::System.Nullable<uint> _parameterTypeID;
        private global::System.Nullable<uint> _parameterIndex;
        private global::System.Nullable<uint> _parameterIndexTypeID;
        private global::System.Nullable<uint> _groupingRuleID;
        private global::System.Nullable<uint> _grouping;
        private global::System.Nullable<uint> _controlTypeId;
        private global::System.Nullable<uint> _dataTypeID;
        private global::System.Nullable<uint> _taper;
        private global::System.Nullable<uint> _ecmIndex;
        private global::System.Nullable<uint> _activeLinkId;
        /// <summary>
        /// String fields use null as their absent state. An empty string is a present value and is
        /// written, unlike null.
        /// </summary>
        private string _name;
        private string _value;
        private string _min;
        private string _max;
        private string _absoluteMin;
        private string _absoluteMax;
        private string _offAtMin;
        private global::System.Nullable<bool> _linkable;
        private global::System.Nullable<bool> _readOnly;
        private global::System.Nullable<int> _resolution;
        private global::System.Nullable<uint> _parameterLinkId;
        private global::System.Nullable<uint> _linkSelectionTypeID;
        private global::System.Nullable<bool> _linkMaster;
        private global::System.Nullable<bool> _linkInvert;
        /// <summary>
        /// Created once with the object and never replaced, so roomCombos can never be null.
        /// </summary>
        private readonly System.Collections.Generic.List<RoomCombination> _roomCombos = new System.Collections.Generic.List<RoomCombination>();
        private string _sql;
        /// <summary>
        /// Holds the store for unknown fields. It stays null until GetExtensionObject is called
        /// with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Leaves every optional member absent and roomCombos empty. parameterId starts at 0, and
        /// it would still be written as 0 because it is required.
        /// </summary>
        public Parameter()
        {
        }

        /// <summary>
        /// Field 1 is written as a varint. Because of IsRequired, the serializer writes it even
        /// when the value is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"parameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parameterId
        {
            get
            {
                return this._parameterId;
            }
            set
            {
                this._parameterId = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ParameterAction action
        {
            get
            {
                // Reports Create when absent, so callers can't tell an unset action from an
                // explicit Create without checking actionSpecified.
                return this._action == null ? ParameterAction.Create : _action.GetValueOrDefault();
            }
            set
            {
                // Storing any enum value, Create included, makes actionSpecified true. The field
                // is Nullable, so this setter has no way to clear it; use actionSpecified = false
                // for that.
                this._action = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of XML output, and Browsable(false) hides it in
        /// property grids. XmlSerializer still uses a public member named &lt;property&gt;Specified
        /// to decide whether to write action.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
            get { return this._action != null; }
            set
            {
                // This test is true only when the request flips presence: asking for true while
                // absent, or false while present. Asking for the state the field already has
                // changes nothing, so a stored Delete survives actionSpecified = true.
                if (value == (this._action == null))
                {
                    // Turning presence on stores whatever the getter reports, which for an absent
                    // action is Create. On a fresh Parameter, actionSpecified = true leaves action
                    // == Create and makes field 2 serializable. Turning presence off stores null.
                    this._action = value ? this.action : (global::System.Nullable<ParameterAction>)null;
                }
            }
        }
        /// <summary>
        /// Found by name rather than called directly. Serializers look for
        /// ShouldSerialize&lt;member&gt; and Reset&lt;member&gt; to skip absent members and to
        /// clear them. Renaming the property without renaming these two breaks the match.
        /// </summary>
        private bool ShouldSerializeaction() { return actionSpecified; }
        /// <summary>
        /// Clearing goes through the Specified setter, so the field is set to null only when a
        /// value is present; otherwise nothing changes.
        /// </summary>
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// Field 3 uses TwosComplement, which here is a plain varint: an id up to 127 takes one
        /// byte, and 300 takes two.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"parameterTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parameterTypeID
        {
            get
            {
                // Absent reads as 0, the same as a stored 0. Only parameterTypeIDSpecified tells
                // the two apart.
                return this._parameterTypeID == null ? default(uint) : _parameterTypeID.GetValueOrDefault();
            }
            set
            {
                this._parameterTypeID = value;
            }
        }

        /// <summary>
        /// Read this before trusting parameterTypeID. A value of 0 together with false here means
        /// the sender never supplied field 3.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool parameterTypeIDSpecified
        {
            get { return this._parameterTypeID != null; }
            set
            {
                if (value == (this._parameterTypeID == null))
                {
                    // Switching presence on while absent stores the getter's 0. The message will
                    // then carry an explicit 0 for field 3.
                    this._parameterTypeID = value ? this.parameterTypeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeparameterTypeID() { return parameterTypeIDSpecified; }
        private void ResetparameterTypeID() { parameterTypeIDSpecified = false; }

        /// <summary>
        /// Field 4. Setting parameterIndex = 0 differs from leaving it unset: the first writes a
        /// zero on the wire, and the second writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"parameterIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parameterIndex
        {
            get
            {
                return this._parameterIndex == null ? default(uint) : _parameterIndex.GetValueOrDefault();
            }
            set
            {
                this._parameterIndex = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool parameterIndexSpecified
        {
            get { return this._parameterIndex != null; }
            set
            {
                if (value == (this._parameterIndex == null))
                {
                    this._parameterIndex = value ? this.parameterIndex : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeparameterIndex() { return parameterIndexSpecified; }
        private void ResetparameterIndex() { parameterIndexSpecified = false; }

        /// <summary>
        /// Field 5 is independent of parameterIndex. Nothing here requires one to be present when
        /// the other is, so a message may carry either, both or neither.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"parameterIndexTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parameterIndexTypeID
        {
            get
            {
                return this._parameterIndexTypeID == null ? default(uint) : _parameterIndexTypeID.GetValueOrDefault();
            }
            set
            {
                this._parameterIndexTypeID = value;
            }
        }

        /// <summary>
        /// Setting this to false after parameterIndexTypeID = 7 discards the 7. Setting it back to
        /// true then stores 0, not 7, because the getter reports 0 for an absent value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool parameterIndexTypeIDSpecified
        {
            get { return this._parameterIndexTypeID != null; }
            set
            {
                if (value == (this._parameterIndexTypeID == null))
                {
                    this._parameterIndexTypeID = value ? this.parameterIndexTypeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeparameterIndexTypeID() { return parameterIndexTypeIDSpecified; }
        private void ResetparameterIndexTypeID() { parameterIndexTypeIDSpecified = false; }

        /// <summary>
        /// Fields 6 and 7 (groupingRuleID and grouping) are set and flagged separately. No check in
        /// this class keeps them consistent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"groupingRuleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint groupingRuleID
        {
            get
            {
                return this._groupingRuleID == null ? default(uint) : _groupingRuleID.GetValueOrDefault();
            }
            set
            {
                this._groupingRuleID = value;
            }
        }

        /// <summary>
        /// Unlike the getter, this flag reports whether field 6 was actually received or assigned.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool groupingRuleIDSpecified
        {
            get { return this._groupingRuleID != null; }
            set
            {
                if (value == (this._groupingRuleID == null))
                {
                    this._groupingRuleID = value ? this.groupingRuleID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializegroupingRuleID() { return groupingRuleIDSpecified; }
        private void ResetgroupingRuleID() { groupingRuleIDSpecified = false; }

        /// <summary>
        /// Field 7 is written only when grouping was assigned or groupingSpecified was set to true.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"grouping", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint grouping
        {
            get
            {
                return this._grouping == null ? default(uint) : _grouping.GetValueOrDefault();
            }
            set
            {
                this._grouping = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool groupingSpecified
        {
            get { return this._grouping != null; }
            set
            {
                if (value == (this._grouping == null))
                {
                    this._grouping = value ? this.grouping : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializegrouping() { return groupingSpecified; }
        private void Resetgrouping() { groupingSpecified = false; }

        /// <summary>
        /// Field 8. The getter returns 0 for an absent id, so code that switches on controlTypeId
        /// sees that case as a 0 entry.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"controlTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint controlTypeId
        {
            get
            {
                return this._controlTypeId == null ? default(uint) : _controlTypeId.GetValueOrDefault();
            }
            set
            {
                this._controlTypeId = value;
            }
        }

        /// <summary>
        /// Clearing this flag drops field 8 from the next write but does not change what
        /// controlTypeId returns for the absent case, which is still 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool controlTypeIdSpecified
        {
            get { return this._controlTypeId != null; }
            set
            {
                if (value == (this._controlTypeId == null))
                {
                    this._controlTypeId = value ? this.controlTypeId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializecontrolTypeId() { return controlTypeIdSpecified; }
        private void ResetcontrolTypeId() { controlTypeIdSpecified = false; }

        /// <summary>
        /// Field 9 holds an unsigned id written as a varint. It is not checked against any list of
        /// known types here.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"dataTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dataTypeID
        {
            get
            {
                return this._dataTypeID == null ? default(uint) : _dataTypeID.GetValueOrDefault();
            }
            set
            {
                this._dataTypeID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dataTypeIDSpecified
        {
            get { return this._dataTypeID != null; }
            set
            {
                if (value == (this._dataTypeID == null))
                {
                    this._dataTypeID = value ? this.dataTypeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializedataTypeID() { return dataTypeIDSpecified; }
        private void ResetdataTypeID() { dataTypeIDSpecified = false; }

        /// <summary>
        /// Field 10 is an unsigned number written as a varint. Values above 127 take two or more
        /// bytes, for example 300 takes two.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"taper", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint taper
        {
            get
            {
                return this._taper == null ? default(uint) : _taper.GetValueOrDefault();
            }
            set
            {
                this._taper = value;
            }
        }

        /// <summary>
        /// Lets a caller send an explicit taper of 0 without assigning the property: setting this
        /// flag to true on an absent field stores 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool taperSpecified
        {
            get { return this._taper != null; }
            set
            {
                if (value == (this._taper == null))
                {
                    this._taper = value ? this.taper : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializetaper() { return taperSpecified; }
        private void Resettaper() { taperSpecified = false; }

        /// <summary>
        /// Field 11. When absent, ecmIndex reads as 0, like the other unsigned members.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"ecmIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ecmIndex
        {
            get
            {
                return this._ecmIndex == null ? default(uint) : _ecmIndex.GetValueOrDefault();
            }
            set
            {
                this._ecmIndex = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ecmIndexSpecified
        {
            get { return this._ecmIndex != null; }
            set
            {
                if (value == (this._ecmIndex == null))
                {
                    this._ecmIndex = value ? this.ecmIndex : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeecmIndex() { return ecmIndexSpecified; }
        private void ResetecmIndex() { ecmIndexSpecified = false; }

        /// <summary>
        /// Field 12 is stored apart from parameterLinkId (field 23). This class does not link the
        /// two.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"activeLinkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint activeLinkId
        {
            get
            {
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
            // Presence here means only that field 12 was set; it says nothing about whether the id
            // is valid.
            get { return this._activeLinkId != null; }
            set
            {
                if (value == (this._activeLinkId == null))
                {
                    this._activeLinkId = value ? this.activeLinkId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeactiveLinkId() { return activeLinkIdSpecified; }
        private void ResetactiveLinkId() { activeLinkIdSpecified = false; }

        /// <summary>
        /// Field 13. Strings are written as length-prefixed UTF-8, which is how protocol buffers
        /// encode strings.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get
            {
                // Null reads as an empty string, so callers never need a null check. nameSpecified
                // still separates an explicit empty name from an absent one.
                return _name ?? "";
            }
            set
            {
                // Assigning null here has the same effect as nameSpecified = false. Assigning an
                // empty string marks the name present.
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
                    // Enabling presence while absent stores the empty string from the getter, so
                    // an empty name is then written for field 13.
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Field 14 holds the value as text. This class does no parsing and no check against min,
        /// max, absoluteMin or absoluteMax.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
            get
            {
                return _value ?? "";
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
                if (value == (this._value == null))
                {
                    this._value = value ? this.value : (string)null;
                }
            }
        }
        private bool ShouldSerializevalue() { return valueSpecified; }
        private void Resetvalue() { valueSpecified = false; }

        /// <summary>
        /// Fields 15 and 16 are strings, so any ordering between min and max is up to the code that
        /// reads them.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"min", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string min
        {
            get
            {
                return _min ?? "";
            }
            set
            {
                this._min = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool minSpecified
        {
            get { return this._min != null; }
            set
            {
                if (value == (this._min == null))
                {
                    this._min = value ? this.min : (string)null;
                }
            }
        }
        private bool ShouldSerializemin() { return minSpecified; }
        private void Resetmin() { minSpecified = false; }

        /// <summary>
        /// Absent reads as an empty string here too, so a caller that parses max must handle empty
        /// text as well as malformed text.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = @"max", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string max
        {
            get
            {
                return _max ?? "";
            }
            set
            {
                this._max = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool maxSpecified
        {
            get { return this._max != null; }
            set
            {
                if (value == (this._max == null))
                {
                    this._max = value ? this.max : (string)null;
                }
            }
        }
        private bool ShouldSerializemax() { return maxSpecified; }
        private void Resetmax() { maxSpecified = false; }

        /// <summary>
        /// Fields 17 and 18 form a second string pair beside min and max. No rule here ties the two
        /// pairs together.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name = @"absoluteMin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string absoluteMin
        {
            get
            {
                return _absoluteMin ?? "";
            }
            set
            {
                this._absoluteMin = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool absoluteMinSpecified
        {
            get { return this._absoluteMin != null; }
            set
            {
                if (value == (this._absoluteMin == null))
                {
                    this._absoluteMin = value ? this.absoluteMin : (string)null;
                }
            }
        }
        private bool ShouldSerializeabsoluteMin() { return absoluteMinSpecified; }
        private void ResetabsoluteMin() { absoluteMinSpecified = false; }

        /// <summary>
        /// Field 18 is written only when present; the empty string returned for an absent value is
        /// never put on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name = @"absoluteMax", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string absoluteMax
        {
            get
            {
                return _absoluteMax ?? "";
            }
            set
            {
                this._absoluteMax = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool absoluteMaxSpecified
        {
            get { return this._absoluteMax != null; }
            set
            {
                if (value == (this._absoluteMax == null))
                {
                    this._absoluteMax = value ? this.absoluteMax : (string)null;
                }
            }
        }
        private bool ShouldSerializeabsoluteMax() { return absoluteMaxSpecified; }
        private void ResetabsoluteMax() { absoluteMaxSpecified = false; }

        /// <summary>
        /// Field 19 is kept as a string even though its name suggests a yes/no setting. Its text is
        /// passed through unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name = @"offAtMin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string offAtMin
        {
            get
            {
                return _offAtMin ?? "";
            }
            set
            {
                this._offAtMin = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool offAtMinSpecified
        {
            get { return this._offAtMin != null; }
            set
            {
                if (value == (this._offAtMin == null))
                {
                    this._offAtMin = value ? this.offAtMin : (string)null;
                }
            }
        }
        private bool ShouldSerializeoffAtMin() { return offAtMinSpecified; }
        private void ResetoffAtMin() { offAtMinSpecified = false; }

        /// <summary>
        /// Field 20 is written as a varint 0 or 1, and it reads as false when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name = @"linkable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool linkable
        {
            get
            {
                return this._linkable == null ? default(bool) : _linkable.GetValueOrDefault();
            }
            set
            {
                this._linkable = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool linkableSpecified
        {
            get { return this._linkable != null; }
            set
            {
                if (value == (this._linkable == null))
                {
                    this._linkable = value ? this.linkable : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializelinkable() { return linkableSpecified; }
        private void Resetlinkable() { linkableSpecified = false; }

        /// <summary>
        /// Field 21 is only a flag carried in the message. The setters in this class never consult
        /// it, so a Parameter with readOnly true can still be changed in memory.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name = @"readOnly", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool readOnly
        {
            get
            {
                return this._readOnly == null ? default(bool) : _readOnly.GetValueOrDefault();
            }
            set
            {
                this._readOnly = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool readOnlySpecified
        {
            // Lets a reader tell an explicit false from a missing flag, which both read as false
            // through readOnly.
            get { return this._readOnly != null; }
            set
            {
                if (value == (this._readOnly == null))
                {
                    this._readOnly = value ? this.readOnly : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializereadOnly() { return readOnlySpecified; }
        private void ResetreadOnly() { readOnlySpecified = false; }

        /// <summary>
        /// Field 22 is the only signed integer here. With TwosComplement a negative resolution is
        /// written as a ten-byte varint: -1 takes ten bytes while 1 takes one.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name = @"resolution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int resolution
        {
            get
            {
                // Absent reads as 0, so a present 0 and an absent value differ only through
                // resolutionSpecified.
                return this._resolution == null ? default(int) : _resolution.GetValueOrDefault();
            }
            set
            {
                this._resolution = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool resolutionSpecified
        {
            get { return this._resolution != null; }
            set
            {
                if (value == (this._resolution == null))
                {
                    this._resolution = value ? this.resolution : (global::System.Nullable<int>)null;
                }
            }
        }
        private bool ShouldSerializeresolution() { return resolutionSpecified; }
        private void Resetresolution() { resolutionSpecified = false; }

        /// <summary>
        /// Field 23. When absent it reads as 0, so code that treats 0 as "no link" cannot tell that
        /// case from a link id explicitly set to 0 unless it checks parameterLinkIdSpecified.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name = @"parameterLinkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parameterLinkId
        {
            get
            {
                return this._parameterLinkId == null ? default(uint) : _parameterLinkId.GetValueOrDefault();
            }
            set
            {
                this._parameterLinkId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool parameterLinkIdSpecified
        {
            get { return this._parameterLinkId != null; }
            set
            {
                if (value == (this._parameterLinkId == null))
                {
                    this._parameterLinkId = value ? this.parameterLinkId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeparameterLinkId() { return parameterLinkIdSpecified; }
        private void ResetparameterLinkId() { parameterLinkIdSpecified = false; }

        /// <summary>
        /// Field 24 is stored as a plain unsigned number. This class does not map it to a set of
        /// selection kinds.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name = @"linkSelectionTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint linkSelectionTypeID
        {
            get
            {
                return this._linkSelectionTypeID == null ? default(uint) : _linkSelectionTypeID.GetValueOrDefault();
            }
            set
            {
                this._linkSelectionTypeID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool linkSelectionTypeIDSpecified
        {
            get { return this._linkSelectionTypeID != null; }
            set
            {
                if (value == (this._linkSelectionTypeID == null))
                {
                    this._linkSelectionTypeID = value ? this.linkSelectionTypeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializelinkSelectionTypeID() { return linkSelectionTypeIDSpecified; }
        private void ResetlinkSelectionTypeID() { linkSelectionTypeIDSpecified = false; }

        /// <summary>
        /// Fields 25 and 26 are two separate flags. A parameter may have both set, either one, or
        /// neither, with no check here.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name = @"linkMaster", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool linkMaster
        {
            get
            {
                return this._linkMaster == null ? default(bool) : _linkMaster.GetValueOrDefault();
            }
            set
            {
                this._linkMaster = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool linkMasterSpecified
        {
            // False means field 25 is missing, not that linkMaster is false; use linkMaster for
            // the value.
            get { return this._linkMaster != null; }
            set
            {
                if (value == (this._linkMaster == null))
                {
                    this._linkMaster = value ? this.linkMaster : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializelinkMaster() { return linkMasterSpecified; }
        private void ResetlinkMaster() { linkMasterSpecified = false; }

        /// <summary>
        /// Field 26 reads as false when absent and is written only when present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name = @"linkInvert", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool linkInvert
        {
            get
            {
                return this._linkInvert == null ? default(bool) : _linkInvert.GetValueOrDefault();
            }
            set
            {
                this._linkInvert = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool linkInvertSpecified
        {
            get { return this._linkInvert != null; }
            set
            {
                if (value == (this._linkInvert == null))
                {
                    this._linkInvert = value ? this.linkInvert : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializelinkInvert() { return linkInvertSpecified; }
        private void ResetlinkInvert() { linkInvertSpecified = false; }

        /// <summary>
        /// Field 27 is repeated and has no IsRequired setting or Specified pair. An empty list
        /// writes nothing, and each RoomCombination is written as its own nested message.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(27, Name = @"roomCombos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<RoomCombination> roomCombos
        {
            // There is no setter, so callers change the contents through the list itself. Reading
            // into an instance that already holds items adds to them rather than replacing them,
            // following protocol-buffer merge rules for repeated fields.
            get { return _roomCombos; }
        }

        /// <summary>
        /// Field 28 carries its text as an opaque string. Nothing in this class reads, checks or
        /// runs it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
                    // Enabling presence while absent stores an empty string, so field 28 is then
                    // written with empty text.
                    this._sql = value ? this.sql : (string)null;
                }
            }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Nested in Parameter, so other code names it Parameter.ParameterAction. It is marked as
        /// its own contract for protobuf-net.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"ParameterAction")]
        public enum ParameterAction
        {
            /// <summary>
            /// Only the values 1, 2 and 3 are declared. The action getter reports Create (1) when
            /// the field is absent.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Create", Value=1)]
            Create = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Update", Value=2)]
            Update = 2,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=3)]
            Delete = 3,

            /// <summary>
            /// ADD and NEW reuse value 1, so they are aliases of Create: Create == ADD == NEW is
            /// true, and a 1 on the wire decodes to that single value. Which of the three names
            /// ToString returns is not defined, so compare values rather than names.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"ADD", Value=1)]
            ADD = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name=@"NEW", Value=1)]
            NEW = 1,
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IExtensible reference. protobuf-net calls it to store and fetch fields this contract
        /// doesn't declare, keeping them across a read-write round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passes the field by ref so the helper can create the extension object on first need
            // and save it back into extensionObject. With createIfMissing false and nothing stored
            // yet, the result is null.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
