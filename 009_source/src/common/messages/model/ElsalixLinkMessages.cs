/*
 * Defines protobuf-net message contracts for meter groups and their meters, wire segments and
 * configuration load requests, which the ProtoBuf library turns into protocol buffer bytes and
 * back. Each optional member keeps its value in a nullable backing field so that "absent" stays
 * distinct from a default value. The getter hides null behind a fallback, the matching Specified
 * property reports and toggles presence, and the ShouldSerialize method lets the serializer skip
 * members that were never set. Required members are plain fields and are written even when they
 * hold zero. A MeterGroup carries its Meter objects in a list that protobuf-net fills while
 * decoding, and each class keeps an extension object for fields it does not recognise.
 */
namespace Elsalix.common.messages.model {

    #region Meter
    /// <summary>
    /// Serializable allows .NET binary serialization, and ProtoContract makes protobuf-net build a
    /// wire schema from the ProtoMember tags below; the Name values are the message names used in
    /// that schema.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MeterGroup")]
    public class MeterGroup : global::ProtoBuf.IExtensible
    {
        public MeterGroup() {}

        /// <summary>
        /// The list is readonly and created here, so meters is never null; code adds to it rather
        /// than replacing it, and protobuf-net appends decoded items to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Meter> _meters = new global::System.Collections.Generic.List<Meter>();

        private uint _meterGroupId;
        /// <summary>
        /// A required member has no nullable backing or Specified flag, so it is always written,
        /// even when it is 0; the tag numbers are the wire identity, and changing one breaks
        /// compatibility with data already encoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"meterGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint meterGroupId
        {
          get { return _meterGroupId; }
          set { _meterGroupId = value; }
        }
        /// <summary>
        /// Null means the action was not present on the wire or was never assigned; the public
        /// getter cannot show that difference, only actionSpecified can.
        /// </summary>
        private MeterGroup.MeterGroupAction? _action;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MeterGroup.MeterGroupAction action
        {
          // When unset the getter reports Create, so reading action on a fresh object gives Create
          // while actionSpecified is still false and nothing is written.
          get { return _action ?? MeterGroup.MeterGroupAction.Create; }
          set { _action = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the presence flag out of XML output, and Browsable(false) hides it from
        /// property grids; it is bookkeeping, not message data.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
          get { return _action != null; }
          // The setter only acts when the requested state differs from the current one: true on an
          // unset field stores the getter's fallback (Create), and false on a set field clears it
          // to null. Example: assigning true when action is already Delete leaves Delete in place,
          // and assigning false on an unset field does nothing.
          set { if (value == (_action == null)) _action = value ? this.action : (MeterGroup.MeterGroupAction?)null; }
        }
        /// <summary>
        /// protobuf-net calls this by naming convention before writing tag 2, so an unset action is
        /// left out of the encoded bytes entirely.
        /// </summary>
        private bool ShouldSerializeaction() { return actionSpecified; }
        /// <summary>
        /// Called by the Reset naming convention; it clears presence through actionSpecified rather
        /// than writing a value.
        /// </summary>
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// Tag 4 follows tag 2 and tag 3 is not used by this class; a new member needs a tag number
        /// that no existing member uses.
        /// </summary>
        private uint? _sequence;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint sequence
        {
          get { return _sequence ?? default(uint); }
          set { _sequence = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sequenceSpecified
        {
          get { return _sequence != null; }
          set { if (value == (_sequence == null)) _sequence = value ? this.sequence : (uint?)null; }
        }
        private bool ShouldSerializesequence() { return sequenceSpecified; }
        private void Resetsequence() { sequenceSpecified = false; }

        /// <summary>
        /// Repeated field: each Meter is written as its own tag-5 entry, and an empty list writes
        /// nothing, so a decoded group without meters has an empty list rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"meters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Meter> meters
        {
          get { return _meters; }
        }

        /// <summary>
        /// Create, ADD and NEW all have the value 1, so a comparison cannot tell them apart once
        /// assigned, and the value 0 (the default of any enum) has no name here.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MeterGroupAction")]
        public enum MeterGroupAction
        {
            [global::ProtoBuf.ProtoEnum(Name = @"Create", Value = 1)]
            Create = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"Update", Value = 2)]
            Update = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"Delete", Value = 3)]
            Delete = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"ADD", Value = 1)]
            ADD = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NEW", Value = 1)]
            NEW = 1
        }

        /// <summary>
        /// Holds wire fields this contract does not declare; it stays null until the library asks
        /// for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference, and
        /// the shared Extensible helper creates the field lazily through the ref parameter.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one meter within a MeterGroup; apart from meterId, each member is optional and
    /// follows the same presence pattern as MeterGroup.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Meter")]
    public class Meter : global::ProtoBuf.IExtensible
    {
        public Meter() {}
        
        /// <summary>
        /// meterId is tag 1 and required, so a Meter built without assigning it is still encoded
        /// with 0.
        /// </summary>
        private uint _meterId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"meterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint meterId
        {
          get { return _meterId; }
          set { _meterId = value; }
        }
        /// <summary>
        /// The action enum has the same shape as the group-level one, with Create as the fallback
        /// and ADD and NEW as aliases of it.
        /// </summary>
        private Meter.MeterAction? _action;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Meter.MeterAction action
        {
          get { return _action ?? Meter.MeterAction.Create; }
          set { _action = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
          get { return _action != null; }
          set { if (value == (_action == null)) _action = value ? this.action : (Meter.MeterAction?)null; }
        }
        private bool ShouldSerializeaction() { return actionSpecified; }
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// The next four uint members use TwosComplement, which encodes them as varints, so small
        /// values take few bytes.
        /// </summary>
        private uint? _meterTypeID;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"meterTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint meterTypeID
        {
          get { return _meterTypeID ?? default(uint); }
          set { _meterTypeID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool meterTypeIDSpecified
        {
          get { return _meterTypeID != null; }
          set { if (value == (_meterTypeID == null)) _meterTypeID = value ? this.meterTypeID : (uint?)null; }
        }
        private bool ShouldSerializemeterTypeID() { return meterTypeIDSpecified; }
        private void ResetmeterTypeID() { meterTypeIDSpecified = false; }

        /// <summary>
        /// Example: on a new Meter, meterIndexSpecified = true stores 0 and tag 4 is written as 0;
        /// assigning meterIndex = 7 then keeps presence true, and setting the flag to true again
        /// leaves 7 unchanged.
        /// </summary>
        private uint? _meterIndex;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"meterIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint meterIndex
        {
          get { return _meterIndex ?? default(uint); }
          set { _meterIndex = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool meterIndexSpecified
        {
          get { return _meterIndex != null; }
          set { if (value == (_meterIndex == null)) _meterIndex = value ? this.meterIndex : (uint?)null; }
        }
        private bool ShouldSerializemeterIndex() { return meterIndexSpecified; }
        private void ResetmeterIndex() { meterIndexSpecified = false; }

        private uint? _groupingRuleID;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"groupingRuleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint groupingRuleID
        {
          get { return _groupingRuleID ?? default(uint); }
          set { _groupingRuleID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool groupingRuleIDSpecified
        {
          get { return _groupingRuleID != null; }
          set { if (value == (_groupingRuleID == null)) _groupingRuleID = value ? this.groupingRuleID : (uint?)null; }
        }
        private bool ShouldSerializegroupingRuleID() { return groupingRuleIDSpecified; }
        private void ResetgroupingRuleID() { groupingRuleIDSpecified = false; }

        /// <summary>
        /// Tag 7 is not used after this member, and the next member is tag 8.
        /// </summary>
        private uint? _grouping;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"grouping", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint grouping
        {
          get { return _grouping ?? default(uint); }
          set { _grouping = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool groupingSpecified
        {
          get { return _grouping != null; }
          set { if (value == (_grouping == null)) _grouping = value ? this.grouping : (uint?)null; }
        }
        private bool ShouldSerializegrouping() { return groupingSpecified; }
        private void Resetgrouping() { groupingSpecified = false; }

        /// <summary>
        /// A null backing string means absent, while an assigned "" counts as present and is
        /// written; assigning null through the setter removes the name from the output.
        /// </summary>
        private string _name;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
          // Readers never see null from this getter, so checking for an empty name cannot tell
          // "absent" from "explicitly empty"; use nameSpecified for that.
          get { return _name ?? ""; }
          set { _name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified
        {
          get { return _name != null; }
          set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Stored and sent as free text; this class neither checks nor changes the contents.
        /// </summary>
        private string _sql;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
          get { return _sql ?? ""; }
          set { _sql = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sqlSpecified
        {
          get { return _sql != null; }
          set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Same values and aliases as MeterGroupAction, but a separate nested type, so values of
        /// the two enums need a cast to be compared.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MeterAction")]
        public enum MeterAction
        {
            [global::ProtoBuf.ProtoEnum(Name = @"Create", Value = 1)]
            Create = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"Update", Value = 2)]
            Update = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"Delete", Value = 3)]
            Delete = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"ADD", Value = 1)]
            ADD = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"NEW", Value = 1)]
            NEW = 1
        }

        /// <summary>
        /// Per-instance storage for unknown fields, as in MeterGroup, so unknown fields stay with
        /// the Meter they were read from.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region Wire
    /// <summary>
    /// Describes one wire segment within a wiring harness by its two required ids, optional
    /// end-node ids, optional end-point coordinates, flags and text; it has no action member of its
    /// own.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Wire")]
    public class Wire : global::ProtoBuf.IExtensible
    {
        public Wire()  {}
        
        /// <summary>
        /// Both wiringHarnessID and wireSegmentID are required and always written, so the pair is
        /// present in every encoded Wire.
        /// </summary>
        private uint _wiringHarnessID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wiringHarnessID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint wiringHarnessID
        {
          get { return _wiringHarnessID; }
          set { _wiringHarnessID = value; }
        }
        private uint _wireSegmentID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"wireSegmentID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint wireSegmentID
        {
          get { return _wireSegmentID; }
          set { _wireSegmentID = value; }
        }
        /// <summary>
        /// Unset node ids read as 0, so a caller that needs to know whether a node id was sent must
        /// check inputNodeIDSpecified or outputNodeIDSpecified.
        /// </summary>
        private uint? _inputNodeID;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"inputNodeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint inputNodeID
        {
          get { return _inputNodeID ?? default(uint); }
          set { _inputNodeID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool inputNodeIDSpecified
        {
          get { return _inputNodeID != null; }
          set { if (value == (_inputNodeID == null)) _inputNodeID = value ? this.inputNodeID : (uint?)null; }
        }
        private bool ShouldSerializeinputNodeID() { return inputNodeIDSpecified; }
        private void ResetinputNodeID() { inputNodeIDSpecified = false; }

        private uint? _outputNodeID;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"outputNodeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint outputNodeID
        {
          get { return _outputNodeID ?? default(uint); }
          set { _outputNodeID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool outputNodeIDSpecified
        {
          get { return _outputNodeID != null; }
          set { if (value == (_outputNodeID == null)) _outputNodeID = value ? this.outputNodeID : (uint?)null; }
        }
        private bool ShouldSerializeoutputNodeID() { return outputNodeIDSpecified; }
        private void ResetoutputNodeID() { outputNodeIDSpecified = false; }

        /// <summary>
        /// X1, Y1, X2 and Y2 are each optional on their own: an encoded Wire may carry one
        /// coordinate without the others, and every missing one reads as 0.
        /// </summary>
        private double? _X1;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"X1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double X1
        {
          get { return _X1 ?? 0d; }
          set { _X1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool X1Specified
        {
          get { return _X1 != null; }
          set { if (value == (_X1 == null)) _X1 = value ? this.X1 : (double?)null; }
        }
        private bool ShouldSerializeX1() { return X1Specified; }
        private void ResetX1() { X1Specified = false; }

        private double? _Y1;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Y1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double Y1
        {
          get { return _Y1 ?? 0d; }
          set { _Y1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool Y1Specified
        {
          get { return _Y1 != null; }
          set { if (value == (_Y1 == null)) _Y1 = value ? this.Y1 : (double?)null; }
        }
        private bool ShouldSerializeY1() { return Y1Specified; }
        private void ResetY1() { Y1Specified = false; }

        private double? _X2;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"X2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double X2
        {
          get { return _X2 ?? 0d; }
          set { _X2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool X2Specified
        {
          get { return _X2 != null; }
          set { if (value == (_X2 == null)) _X2 = value ? this.X2 : (double?)null; }
        }
        private bool ShouldSerializeX2() { return X2Specified; }
        private void ResetX2() { X2Specified = false; }

        private double? _Y2;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Y2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double Y2
        {
          get { return _Y2 ?? 0d; }
          set { _Y2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool Y2Specified
        {
          get { return _Y2 != null; }
          set { if (value == (_Y2 == null)) _Y2 = value ? this.Y2 : (double?)null; }
        }
        private bool ShouldSerializeY2() { return Y2Specified; }
        private void ResetY2() { Y2Specified = false; }

        /// <summary>
        /// The two bool flags keep a nullable backing so that an explicit false is written and can
        /// be told apart from "not sent".
        /// </summary>
        private bool? _visible;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"visible", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool visible
        {
          // Falls back to false when absent; visibleSpecified is the only way to see whether false
          // came from the message.
          get { return _visible ?? default(bool); }
          set { _visible = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool visibleSpecified
        {
          get { return _visible != null; }
          set { if (value == (_visible == null)) _visible = value ? this.visible : (bool?)null; }
        }
        private bool ShouldSerializevisible() { return visibleSpecified; }
        private void Resetvisible() { visibleSpecified = false; }

        /// <summary>
        /// Same presence handling as visible, with tag 10.
        /// </summary>
        private bool? _valid;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"valid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool valid
        {
          get { return _valid ?? default(bool); }
          set { _valid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool validSpecified
        {
          get { return _valid != null; }
          set { if (value == (_valid == null)) _valid = value ? this.valid : (bool?)null; }
        }
        private bool ShouldSerializevalid() { return validSpecified; }
        private void Resetvalid() { validSpecified = false; }

        /// <summary>
        /// Tag 11 carries the same optional text field as the one in Meter, with "" returned when
        /// absent.
        /// </summary>
        private string _sql;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
          get { return _sql ?? ""; }
          set { _sql = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sqlSpecified
        {
          get { return _sql != null; }
          set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
        }
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// WireAction has only Create, with value 1.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"WireAction")]
        public enum WireAction
        {
            [global::ProtoBuf.ProtoEnum(Name = @"Create", Value = 1)]
            Create = 1
        }

        /// <summary>
        /// Extension storage for unknown fields, as in the other contracts.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region Config
    /// <summary>
    /// A request about a configuration file: an optional action and an optional file name, neither
    /// of them required, so an empty Configuration encodes to no fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Configuration")]
    public class Configuration : global::ProtoBuf.IExtensible
    {
        public Configuration() {}

        /// <summary>
        /// Tag 1 is optional here, unlike the meter messages where tag 1 is a required id.
        /// </summary>
        private Configuration.ConfigAction? _action;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Configuration.ConfigAction action
        {
            // The fallback is Load, the only defined action, so reading action always gives Load
            // unless some other number was cast in or decoded.
            get { return _action ?? Configuration.ConfigAction.Load; }
            set { _action = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
            get { return _action != null; }
            set { if (value == (_action == null)) _action = value ? this.action : (Configuration.ConfigAction?)null; }
        }
        private bool ShouldSerializeaction() { return actionSpecified; }
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// The file name is sent as given, and an absent name reads as "".
        /// </summary>
        private string _filename;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"filename", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string filename
        {
            get { return _filename ?? ""; }
            set { _filename = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool filenameSpecified
        {
            get { return _filename != null; }
            // Setting true on an unset name stores "", so the field is then written as an empty
            // string; setting false discards any stored name.
            set { if (value == (_filename == null)) _filename = value ? this.filename : (string)null; }
        }
        private bool ShouldSerializefilename() { return filenameSpecified; }
        private void Resetfilename() { filenameSpecified = false; }

        /// <summary>
        /// ConfigAction has only Load, with value 1.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ConfigAction")]
        public enum ConfigAction
        {
            [global::ProtoBuf.ProtoEnum(Name = @"Load", Value = 1)]
            Load = 1
        }

        /// <summary>
        /// Extension storage for unknown fields, as in the other contracts.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
}
