/*
 * Defines two protobuf-net message contracts, Block and NodeGroup, whose public properties map
 * one-to-one onto numbered wire fields. A Block can nest further Blocks through its children list
 * and owns NodeGroups, which in turn own Nodes, so one serialized Block carries a whole tree. Each
 * optional scalar lives in a nullable backing field, and its getter hides absence behind a default
 * value. A matching Specified property reports and controls presence, and ShouldSerialize/Reset
 * methods let the serializer omit absent fields. Both classes keep an IExtension slot so that
 * fields this contract does not declare survive a read-then-write round trip.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;
    using Elsalix.common.messages.model;
    
    
    /// <summary>
    /// Wire contract named "Block". It is also marked Serializable, so the same object graph can
    /// pass through .NET binary serialization as well as protobuf-net.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name="Block")]
    public class Block : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// The only non-nullable scalar here, because field 1 is declared required and has no
        /// notion of being absent.
        /// </summary>
        private uint _blockId;
        /// <summary>
        /// Optional scalars are kept as Nullable so "never set" (null) can be told apart from "set
        /// to the default value". The public getters below fold null into a default, and the
        /// Specified properties expose the distinction.
        /// </summary>
        private global::System.Nullable<BlockAction> _action;
        private global::System.Nullable<uint> _blockTypeId;
        private global::System.Nullable<double> _X;
        private global::System.Nullable<double> _Y;
        private global::System.Nullable<double> _width;
        private global::System.Nullable<double> _height;
        private global::System.Nullable<uint> _blockFamilyId;
        private string _name;
        private global::System.Nullable<uint> _BType;
        private global::System.Nullable<uint> _parentBlockID;
        private global::System.Nullable<uint> _uniquenessID;
        private global::System.Nullable<uint> _relativeID;
        /// <summary>
        /// The collection fields are readonly and created at construction, so they are never null.
        /// protobuf-net fills them by adding items to the existing list during deserialization,
        /// because the properties have no setter.
        /// </summary>
        private readonly System.Collections.Generic.List<NodeGroup> _nodegroups = new System.Collections.Generic.List<NodeGroup>();
        
        private readonly System.Collections.Generic.List<ParameterGroup> _parameterGroups = new System.Collections.Generic.List<ParameterGroup>();
        
        private readonly System.Collections.Generic.List<MeterGroup> _meterGroups = new System.Collections.Generic.List<MeterGroup>();
        
        private readonly System.Collections.Generic.List<uint> _presetIds = new System.Collections.Generic.List<uint>();
        
        private readonly System.Collections.Generic.List<Block> _children = new System.Collections.Generic.List<Block>();
        
        /// <summary>
        /// Message-typed members are plain references. Null means absent, so they need no Specified
        /// companion.
        /// </summary>
        private PagingZone _pagingZone;
        private PagingSource _pagingSource;
        private global::System.Nullable<bool> _workspace;
        private readonly System.Collections.Generic.List<RoomProcessor> _roomProcessors = new System.Collections.Generic.List<RoomProcessor>();
        
        private Parameter _roomComboParam;
        private string _sql;
        /// <summary>
        /// Holds the raw data of any wire fields with numbers this class does not declare. It is
        /// managed only through IExtensible.GetExtensionObject at the end of the class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        
        public Block()
        {
        }
        
        /// <summary>
        /// Required field 1 is written even when its value is 0, and a message lacking it fails
        /// contract checks on read.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name=@"blockId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public uint blockId
        {
            get
            {
                return this._blockId;
            }
            set
            {
                this._blockId = value;
            }
        }

        /// <summary>
        /// Optional field 2. Reading it never changes presence, so an unset action reads as Create
        /// while actionSpecified stays false and nothing is written for it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BlockAction action
        {
            get
            {
                // Null maps to Create, value 1, rather than to default(BlockAction), which would
                // be 0 and match no declared member.
                return this._action == null ? BlockAction.Create : _action.GetValueOrDefault();
            }
            set
            {
                this._action = value;
            }
        }

        /// <summary>
        /// XmlIgnore and Browsable(false) keep this presence flag out of XML output and property
        /// grids. The flag is only derived from whether _action is null.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool actionSpecified
        {
            get { return this._action != null; }
            set
            {
                // The setter acts only when the requested state differs from the current one.
                // Example: with _action null, setting true stores the getter's value, Create, so
                // the field becomes present. With _action set to Delete, setting false nulls it.
                // Setting true when it is already present leaves Delete untouched.
                if (value == (this._action == null))
                {
                    this._action = value ? this.action : (global::System.Nullable<BlockAction>)null;
                }
            }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerialize&lt;Member&gt; before writing a member, so an unset
        /// action is skipped on the wire instead of being emitted as Create.
        /// </summary>
        private bool ShouldSerializeaction() { return actionSpecified; }
        /// <summary>
        /// Reset&lt;Member&gt; is the companion convention for returning a member to its unset
        /// state. Here it nulls the backing field through the Specified setter.
        /// </summary>
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// Same optional-uint pattern as the fields below. An absent value reads as 0, so a caller
        /// that must tell "type 0" from "no type" has to check blockTypeIdSpecified.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"blockTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint blockTypeId
        {
            get
            {
                return this._blockTypeId == null ? default(uint) : _blockTypeId.GetValueOrDefault();
            }
            set
            {
                this._blockTypeId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool blockTypeIdSpecified
        {
            get { return this._blockTypeId != null; }
            set
            {
                if (value == (this._blockTypeId == null))
                {
                    this._blockTypeId = value ? this.blockTypeId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeblockTypeId() { return blockTypeIdSpecified; }
        private void ResetblockTypeId() { blockTypeIdSpecified = false; }

        /// <summary>
        /// Position and size (fields 4 to 7) follow the same nullable pattern with doubles.
        /// Assigning 0.0 counts as specified, and only XSpecified = false makes the field absent
        /// again.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"X", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double X
        {
            get
            {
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
                    // Turning XSpecified on when X is unset stores 0.0, because the getter returns
                    // default(double) for null.
                    this._X = value ? this.X : (global::System.Nullable<double>)null;
                }
            }
        }
        private bool ShouldSerializeX() { return XSpecified; }
        private void ResetX() { XSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"Y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// width and height are stored as given. Nothing in this class rejects negative or NaN
        /// values.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"width", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double width
        {
            get
            {
                return this._width == null ? default(double) : _width.GetValueOrDefault();
            }
            set
            {
                this._width = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool widthSpecified
        {
            get { return this._width != null; }
            set
            {
                if (value == (this._width == null))
                {
                    this._width = value ? this.width : (global::System.Nullable<double>)null;
                }
            }
        }
        private bool ShouldSerializewidth() { return widthSpecified; }
        private void Resetwidth() { widthSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"height", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double height
        {
            get
            {
                return this._height == null ? default(double) : _height.GetValueOrDefault();
            }
            set
            {
                this._height = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool heightSpecified
        {
            get { return this._height != null; }
            set
            {
                if (value == (this._height == null))
                {
                    this._height = value ? this.height : (global::System.Nullable<double>)null;
                }
            }
        }
        private bool ShouldSerializeheight() { return heightSpecified; }
        private void Resetheight() { heightSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"blockFamilyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint blockFamilyId
        {
            get
            {
                return this._blockFamilyId == null ? default(uint) : _blockFamilyId.GetValueOrDefault();
            }
            set
            {
                this._blockFamilyId = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool blockFamilyIdSpecified
        {
            get { return this._blockFamilyId != null; }
            set
            {
                if (value == (this._blockFamilyId == null))
                {
                    this._blockFamilyId = value ? this.blockFamilyId : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeblockFamilyId() { return blockFamilyIdSpecified; }
        private void ResetblockFamilyId() { blockFamilyIdSpecified = false; }

        /// <summary>
        /// Optional string field 9. Unlike the numeric fields, presence here is the reference being
        /// non-null rather than a Nullable wrapper.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get
            {
                // Callers never see null from this getter. An unset name reads as an empty string,
                // so use nameSpecified to tell "unset" from "set to empty".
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
            // Assigning name = "" marks the field present and it is written as an empty string.
            // Assigning name = null clears it, and then it is omitted.
            get { return this._name != null; }
            set
            {
                if (value == (this._name == null))
                {
                    // When switching presence on, this.name yields "" for a null backing field, so
                    // the stored value becomes the empty string.
                    this._name = value ? this.name : (string)null;
                }
            }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        /// <summary>
        /// Optional field 10, same pattern as blockTypeId. An unset value reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"BType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint BType
        {
            get
            {
                return this._BType == null ? default(uint) : _BType.GetValueOrDefault();
            }
            set
            {
                this._BType = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool BTypeSpecified
        {
            get { return this._BType != null; }
            set
            {
                if (value == (this._BType == null))
                {
                    this._BType = value ? this.BType : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeBType() { return BTypeSpecified; }
        private void ResetBType() { BTypeSpecified = false; }

        /// <summary>
        /// parentBlockID (field 11) is a separate optional number. This class does not keep it in
        /// step with the children list; a child placed in children keeps whatever parentBlockID it
        /// was given.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"parentBlockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint parentBlockID
        {
            get
            {
                return this._parentBlockID == null ? default(uint) : _parentBlockID.GetValueOrDefault();
            }
            set
            {
                this._parentBlockID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool parentBlockIDSpecified
        {
            get { return this._parentBlockID != null; }
            set
            {
                if (value == (this._parentBlockID == null))
                {
                    this._parentBlockID = value ? this.parentBlockID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeparentBlockID() { return parentBlockIDSpecified; }
        private void ResetparentBlockID() { parentBlockIDSpecified = false; }

        /// <summary>
        /// uniquenessID and relativeID (fields 12 and 13) repeat the optional-uint pattern. Nothing
        /// here enforces uniqueness; the value is stored as assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"uniquenessID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uniquenessID
        {
            get
            {
                return this._uniquenessID == null ? default(uint) : _uniquenessID.GetValueOrDefault();
            }
            set
            {
                this._uniquenessID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool uniquenessIDSpecified
        {
            get { return this._uniquenessID != null; }
            set
            {
                if (value == (this._uniquenessID == null))
                {
                    this._uniquenessID = value ? this.uniquenessID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeuniquenessID() { return uniquenessIDSpecified; }
        private void ResetuniquenessID() { uniquenessIDSpecified = false; }

        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"relativeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint relativeID
        {
            get
            {
                return this._relativeID == null ? default(uint) : _relativeID.GetValueOrDefault();
            }
            set
            {
                this._relativeID = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool relativeIDSpecified
        {
            get { return this._relativeID != null; }
            set
            {
                if (value == (this._relativeID == null))
                {
                    this._relativeID = value ? this.relativeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializerelativeID() { return relativeIDSpecified; }
        private void ResetrelativeID() { relativeIDSpecified = false; }

        /// <summary>
        /// Repeated field 14. It is getter-only, so callers mutate the returned list in place. An
        /// empty list writes nothing, and after a read it is simply empty rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, Name = @"nodegroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<NodeGroup> nodegroups
        {
            get { return _nodegroups; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(15, Name = @"parameterGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ParameterGroup> parameterGroups
        {
            get { return _parameterGroups; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(16, Name = @"meterGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<MeterGroup> meterGroups
        {
            get { return _meterGroups; }
        }

        /// <summary>
        /// Repeated uint field 17. TwosComplement writes each id as a plain varint. Duplicates and
        /// order are kept exactly as in the list.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(17, Name = @"presetIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<uint> presetIds
        {
            get { return _presetIds; }
        }

        /// <summary>
        /// Field 18 makes Block recursive: each child is a full Block with its own children, node
        /// groups and so on. Deep or cyclic graphs are not guarded against here.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18, Name = @"children", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Block> children
        {
            get { return _children; }
        }

        /// <summary>
        /// Optional message field 19. DefaultValue(null) marks null as the default, so a null
        /// pagingZone is simply not written, and an absent field leaves it null after a read.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name = @"pagingZone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PagingZone pagingZone
        {
            get { return _pagingZone; }
            set { _pagingZone = value; }
        }

        /// <summary>
        /// Field 20 behaves like pagingZone: null means absent, and no Specified flag is involved.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name = @"pagingSource", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PagingSource pagingSource
        {
            get { return _pagingSource; }
            set { _pagingSource = value; }
        }
        
        /// <summary>
        /// Optional bool field 21. It reads false when unset, so workspaceSpecified is the only way
        /// to tell an explicit false from no value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"workspace", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool workspace
        {
            get
            {
                return this._workspace == null ? default(bool) : _workspace.GetValueOrDefault();
            }
            set
            {
                this._workspace = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool workspaceSpecified
        {
            get { return this._workspace != null; }
            set
            {
                if (value == (this._workspace == null))
                {
                    this._workspace = value ? this.workspace : (global::System.Nullable<bool>)null;
                }
            }
        }
        private bool ShouldSerializeworkspace() { return workspaceSpecified; }
        private void Resetworkspace() { workspaceSpecified = false; }
        
        /// <summary>
        /// Repeated field 22, same getter-only list handling as nodegroups.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, Name=@"roomProcessors", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<RoomProcessor> roomProcessors
        {
            get { return _roomProcessors; }
        }
        
        /// <summary>
        /// Optional Parameter message at field 23. Null means absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name = @"roomComboParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Parameter roomComboParam
        {
            get { return _roomComboParam; }
            set { _roomComboParam = value; }
        }
        
        /// <summary>
        /// Optional string field 24 with the same null/empty handling as name: the getter returns
        /// "" when unset, and sqlSpecified reports whether a value was assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }
        
        /// <summary>
        /// Nested enum carried on the wire by its numeric value. Only 1, 2 and 3 are declared.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name="BlockAction")]
        public enum BlockAction
        {
            
            [global::ProtoBuf.ProtoEnumAttribute(Name="Create", Value=1)]
            Create = 1,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name="Update", Value=2)]
            Update = 2,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name="Delete", Value=3)]
            Delete = 3,
            
            /// <summary>
            /// ADD has the same underlying value as Create, so BlockAction.ADD ==
            /// BlockAction.Create is true. The three alias members cannot be told apart after a
            /// read, since only the number 1 travels.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name="ADD", Value=1)]
            ADD = 1,
            
            [global::ProtoBuf.ProtoEnumAttribute(Name="NEW", Value=1)]
            NEW = 1,
            
            /// <summary>
            /// A fourth name for value 1. Its name differs from Create only by case, and it
            /// compares equal to Create, ADD and NEW.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name="create", Value=1)]
            create = 1,
        }
        
        /// <summary>
        /// Explicit IExtensible implementation. Extensible.GetExtensionObject keeps unknown fields
        /// in extensionObject and only allocates storage when createIfMissing is true, so passing
        /// false on a message without extra fields returns no object.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Wire contract named "NodeGroup", reached from Block.nodegroups. It uses the same
    /// nullable-plus-Specified pattern for its optional fields.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name="NodeGroup")]
    public class NodeGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field, so it is a plain uint. The rest are nullable so their absence survives a
        /// round trip.
        /// </summary>
        private uint _nodeGroupId;
        private global::System.Nullable<NodeGroupAction> _action;
        private global::System.Nullable<uint> _sequence;
        private global::System.Nullable<uint> _minGroupNodeCount;
        private global::System.Nullable<uint> _maxGroupNodeCount;
        private global::System.Nullable<uint> _nodeTypeID;
        private readonly System.Collections.Generic.List<Node> _nodes = new System.Collections.Generic.List<Node>();
        private string _sql;
        private global::ProtoBuf.IExtension extensionObject;

        public NodeGroup()
        {
        }

        /// <summary>
        /// Required field 1. It is always written, including the value 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"nodeGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint nodeGroupId
        {
            get
            {
                return this._nodeGroupId;
            }
            set
            {
                this._nodeGroupId = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NodeGroupAction action
        {
            get
            {
                // As in Block, an unset action reads as Create (1) without becoming present, and
                // nothing is written for it.
                return this._action == null ? NodeGroupAction.Create : _action.GetValueOrDefault();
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
                // Only a change of presence is applied. Switching it on when unset stores Create,
                // and switching it off discards whatever value was held.
                if (value == (this._action == null))
                {
                    this._action = value ? this.action : (global::System.Nullable<NodeGroupAction>)null;
                }
            }
        }
        private bool ShouldSerializeaction() { return actionSpecified; }
        private void Resetaction() { actionSpecified = false; }

        /// <summary>
        /// Optional field 3 that reads 0 when unset. Ordering among groups, if any, is left to the
        /// consumer, since this class does not sort or renumber.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Optional bounds at fields 4 and 5. They are independent: nothing here checks that
        /// minGroupNodeCount is at most maxGroupNodeCount, or compares either against nodes.Count.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"minGroupNodeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint minGroupNodeCount
        {
            get
            {
                return this._minGroupNodeCount == null ? default(uint) : _minGroupNodeCount.GetValueOrDefault();
            }
            set
            {
                this._minGroupNodeCount = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool minGroupNodeCountSpecified
        {
            get { return this._minGroupNodeCount != null; }
            set
            {
                if (value == (this._minGroupNodeCount == null))
                {
                    this._minGroupNodeCount = value ? this.minGroupNodeCount : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializeminGroupNodeCount() { return minGroupNodeCountSpecified; }
        private void ResetminGroupNodeCount() { minGroupNodeCountSpecified = false; }

        /// <summary>
        /// An unset maximum reads as 0 just like an explicit 0. Use maxGroupNodeCountSpecified to
        /// tell them apart before treating the value as a limit.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"maxGroupNodeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint maxGroupNodeCount
        {
            get
            {
                return this._maxGroupNodeCount == null ? default(uint) : _maxGroupNodeCount.GetValueOrDefault();
            }
            set
            {
                this._maxGroupNodeCount = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool maxGroupNodeCountSpecified
        {
            get { return this._maxGroupNodeCount != null; }
            set
            {
                if (value == (this._maxGroupNodeCount == null))
                {
                    this._maxGroupNodeCount = value ? this.maxGroupNodeCount : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializemaxGroupNodeCount() { return maxGroupNodeCountSpecified; }
        private void ResetmaxGroupNodeCount() { maxGroupNodeCountSpecified = false; }

        /// <summary>
        /// Optional field 6, same pattern. Nothing here checks that the nodes in the list carry
        /// this type.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"nodeTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint nodeTypeID
        {
            get
            {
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
                    this._nodeTypeID = value ? this.nodeTypeID : (global::System.Nullable<uint>)null;
                }
            }
        }
        private bool ShouldSerializenodeTypeID() { return nodeTypeIDSpecified; }
        private void ResetnodeTypeID() { nodeTypeIDSpecified = false; }

        /// <summary>
        /// Repeated field 7, created once and never replaced. Deserializing into an existing
        /// instance appends to its current items rather than clearing them.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, Name=@"nodes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Node> nodes
        {
            get { return _nodes; }
        }

        /// <summary>
        /// Optional string at field 8, same as Block.sql: an empty-string default on read, and null
        /// when cleared through sqlSpecified = false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
        private bool ShouldSerializesql() { return sqlSpecified; }
        private void Resetsql() { sqlSpecified = false; }

        /// <summary>
        /// Same numbering as Block.BlockAction but a separate type. Converting between them needs a
        /// cast on the shared numeric values.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name="NodeGroupAction")]
        public enum NodeGroupAction
        {

            [global::ProtoBuf.ProtoEnumAttribute(Name = "Create", Value = 1)]
            Create = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name = "Update", Value = 2)]
            Update = 2,

            [global::ProtoBuf.ProtoEnumAttribute(Name = "Delete", Value = 3)]
            Delete = 3,

            /// <summary>
            /// ADD and NEW are aliases of Create (all 1), so any test against one of them matches
            /// the others too. This enum has no lowercase alias.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name = "ADD", Value = 1)]
            ADD = 1,

            [global::ProtoBuf.ProtoEnumAttribute(Name = "NEW", Value = 1)]
            NEW = 1,
        }

        /// <summary>
        /// Gives protobuf-net access to this instance's unknown-field store, so unrecognised fields
        /// read into a NodeGroup are written back out unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
