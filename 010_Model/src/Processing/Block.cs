using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A DSP block on the processing workspace: its nodes, parameters and meters as the catalogue makes its type
    /// </summary>
    [Serializable]
    public partial class Block : ObservableRenamable, ISerializable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "Block";

        /// <summary>
        /// Grid rows of a block's title bar, above its nodes
        /// </summary>
        internal const double HEADER_HEIGHT = 1;

        private const uint BTYPE_OUTPUT = 2;
        private const uint GROUPING_RULE_BAND = 3;
        private const uint BAND_FREQUENCY = 1000;

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly Dictionary<uint, ParameterGroup> _parameterGroups = new Dictionary<uint, ParameterGroup>();
        private readonly ParameterGroupList _bands = new ParameterGroupList();

        #endregion

        #region Constructor

        protected Block(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(false)
        {
            _configManager = configManager;
            Message = message;
            ParentBlock = parentBlock;
            base.Name = message.name;

            ChildBlocks = new BlockList();
            foreach (MSG.Block child in message.children)
                ChildBlocks.Add(Create(configManager, child, this));

            InputNodeGroups = new NodeGroupList();
            OutputNodeGroups = new NodeGroupList();
            foreach (MSG.NodeGroup nodeGroup in message.nodegroups.OrderBy(g => g.sequence))
            {
                NodeGroup group = new NodeGroup(configManager, this, nodeGroup);
                if (isInput(nodeGroup))
                    InputNodeGroups.Add(group);
                else
                    OutputNodeGroups.Add(group);
            }

            for (uint kind = 1; kind <= 6; kind++)
                _parameterGroups[kind] = new ParameterGroup(0);
            foreach (MSG.ParameterGroup parameterGroup in message.parameterGroups)
                AddParameters(parameterGroup);

            BlockMeters = new MeterGroup();
            foreach (MSG.Meter meter in message.meterGroups.SelectMany(g => g.meters).OrderBy(m => m.meterIndex))
                BlockMeters.Add(new Meter(this, meter));
        }

        /// <summary>
        /// A copy of a block for the clipboard, made from its message alone: it belongs to no configuration, so deleting
        /// or moving it changes nothing but the copy
        /// </summary>
        protected Block(SerializationInfo info, StreamingContext context)
            : this(null, (MSG.Block)info.GetValue("Message", typeof(MSG.Block)), null)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(Block));
            info.AddValue("Message", Message);
        }

        /// <summary>
        /// Makes the model object of a block by its block type
        /// </summary>
        internal static Block Create(ConfigManager configManager, MSG.Block message, Block parentBlock)
        {
            if (configManager == null)
                return new Block(null, message, parentBlock);
            Block block = null;
            createPagingBlock(configManager, message, parentBlock, ref block);
            createRoomBlock(configManager, message, parentBlock, ref block);
            if (block != null)
                return block;
            switch (message.blockTypeId)
            {
                case 3:
                case 23:
                    return new BlockMultiBand(configManager, message, parentBlock);
                case 73:
                    return new BlockDistributedProgramBus(configManager, message, parentBlock);
                case 66:
                case 67:
                case 68:
                case 69:
                    return BlockMixer.CreateMixer(configManager, message, parentBlock);
            }
            if (message.BType == 1 || message.BType == BTYPE_OUTPUT)
                return new BlockSimpleDeviceLink(configManager, message, parentBlock);
            return new Block(configManager, message, parentBlock);
        }

        /// <summary>
        /// The paging blocks (stations, zones) and the room-combining blocks are made by their own parts of the model
        /// </summary>
        static partial void createPagingBlock(ConfigManager configManager, MSG.Block message, Block parentBlock, ref Block block);
        static partial void createRoomBlock(ConfigManager configManager, MSG.Block message, Block parentBlock, ref Block block);

        #endregion

        #region Public Properties

        public uint BlockID
        {
            get { return Message.blockId; }
        }

        public uint BlockTypeID
        {
            get { return Message.blockTypeId; }
        }

        /// <summary>
        /// The block's place in grid units; setting it moves the block with its nodes
        /// </summary>
        public double X
        {
            get { return Message.X; }
            set { MoveBy(value - Message.X, 0); }
        }

        public double Y
        {
            get { return Message.Y; }
            set { MoveBy(0, value - Message.Y); }
        }

        public double Width
        {
            get { return Message.width; }
            set
            {
                if (Message.width != value)
                {
                    Message.width = value;
                    _configManager.Write(db => db.UpdateBlock(Message));
                    RaisePropertyChanged("Width");
                }
            }
        }

        /// <summary>
        /// The block's height in grid units: its title bar and the longer of its node columns, unless set
        /// </summary>
        public double Height
        {
            get
            {
                if (Message.heightSpecified)
                    return Message.height;
                return HEADER_HEIGHT + System.Math.Max(InputNodeGroups.Sum(g => g.Count), OutputNodeGroups.Sum(g => g.Count));
            }
            set
            {
                Message.height = value;
                _configManager.Write(db => db.UpdateBlock(Message));
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// The block is drawn on the processing workspace (a child block is drawn inside its parent)
        /// </summary>
        public bool Workspace
        {
            get { return Message.workspace && ParentBlock == null; }
        }

        public Block ParentBlock { get; private set; }

        public BlockList ChildBlocks { get; private set; }

        public NodeGroupList InputNodeGroups { get; private set; }

        public NodeGroupList OutputNodeGroups { get; private set; }

        public ParameterGroup BlockDSPParameters
        {
            get { return _parameterGroups[1]; }
        }

        public ParameterGroup BlockECMParameters
        {
            get { return _parameterGroups[2]; }
        }

        public ParameterGroup BlockGUIParameters
        {
            get { return _parameterGroups[3]; }
        }

        public ParameterGroup BlockPSParameters
        {
            get { return _parameterGroups[4]; }
        }

        public ParameterGroup BlockPeripheralParameters
        {
            get { return _parameterGroups[5]; }
        }

        public ParameterGroup BlockSSParameters
        {
            get { return _parameterGroups[6]; }
        }

        public MeterGroup BlockMeters { get; private set; }

        /// <summary>
        /// The device whose audio port an I/O block stands for
        /// </summary>
        public Device ParentDevice
        {
            get
            {
                Node linked = Nodes.FirstOrDefault(n => n.AudioPort != null);
                return linked == null ? null : linked.AudioPort.ParentDevice;
            }
        }

        public uint DeviceID
        {
            get { return ParentDevice == null ? 0 : ParentDevice.DeviceID; }
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    Message.name = value;
                    base.Name = value;
                    _configManager.Write(db => db.UpdateBlockName(BlockID, value));
                }
            }
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            if (validation == NameValidation.OK && _configManager.AllBlocks().Any(b => b != this && b.Name == name))
                validation = NameValidation.NOT_UNIQUE;
            return validation;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Places a new block of a type from the palette
        /// </summary>
        public static Block CreateBlock(ConfigManager configManager, uint blockTypeID, double x, double y, string name, double width)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "CreateBlock", "", "Type " + blockTypeID);
            MSG.Block message = null;
            configManager.Write(db =>
            {
                message = db.CreateBlock(blockTypeID, x, y, string.IsNullOrEmpty(name) ? db.GetUniqueBlockName(blockTypeID, true) : name, width, HEADER_HEIGHT);
                return message.sql;
            });
            return message == null ? null : configManager.AddBlock(message);
        }

        /// <summary>
        /// Places the I/O block of a device's audio port, its node linked to the port
        /// </summary>
        public static Block CreateIOBlock(ConfigManager configManager, AudioPort audioPort, double x, double y, string name, double width)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "CreateIOBlock", "", audioPort.Name);
            if (audioPort.LinkedNode != null)
                return audioPort.LinkedNode.ParentBlock;
            MSG.Block message = null;
            configManager.Write(db =>
            {
                message = db.CreateBlock(audioPort.BlockTypeID, audioPort.AudioPortID, x, y, string.IsNullOrEmpty(name) ? audioPort.Name : name, width, HEADER_HEIGHT);
                return message.sql;
            });
            return message == null ? null : configManager.AddBlock(message);
        }

        /// <summary>
        /// Places a copy of a block with its settings where the block now is (the clipboard's block has been moved there
        /// from originalX, originalY); an I/O block, which stands for one audio port, is not copied
        /// </summary>
        public static bool CreateBlockFromCopy(ConfigManager configManager, Block block, double originalX, double originalY)
        {
            if (block.Nodes.Any(n => n.PortLink))
                return false;
            MSG.Block message = null;
            configManager.Write(db => { message = db.CopyBlock(block.Message, HEADER_HEIGHT, null, originalX, originalY); return message.sql; });
            if (message == null)
                return false;
            message.workspace = true;
            configManager.AddBlock(message);
            return true;
        }

        /// <summary>
        /// Settings can be pasted from a block of the same type
        /// </summary>
        public bool IsPasteCompatible(Block block)
        {
            return block != null && block != this && block.BlockTypeID == BlockTypeID;
        }

        /// <summary>
        /// Takes the parameter values of a block of the same type
        /// </summary>
        public void Paste(Block block)
        {
            if (!IsPasteCompatible(block))
                return;
            foreach (KeyValuePair<uint, ParameterGroup> group in _parameterGroups)
            {
                foreach (Parameter parameter in group.Value)
                {
                    Parameter source = block._parameterGroups[group.Key].GetByIndex((int)parameter.ParameterIndex);
                    if (source != null)
                        parameter.CopyFrom(source);
                }
            }
        }

        /// <summary>
        /// Adds a band to a multi-band block
        /// </summary>
        public void AddBand()
        {
            MSG.ParameterGroup message = null;
            _configManager.Write(db => { message = db.CreateBand(BlockID, BAND_FREQUENCY); return message.sql; });
            if (message != null)
            {
                Message.parameterGroups.Add(message);
                AddParameters(message);
            }
        }

        /// <summary>
        /// Removes a band of a multi-band block; the last band stays
        /// </summary>
        public void RemoveBand(int index)
        {
            if (index < 0 || index >= _bands.Count || _bands.Count < 2)
                return;
            ParameterGroup band = _bands[index];
            _configManager.Write(db => db.DeleteBand(band.ParameterGroupID));
            Message.parameterGroups.RemoveAll(g => g.parameterGroupId == band.ParameterGroupID);
            _bands.RemoveAt(index);
        }

        public void Delete()
        {
            if (_configManager == null)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Delete", Name, "");
            foreach (Block child in ChildBlocks.ToList())
                child.Delete();
            foreach (EndPoint endPoint in Nodes.SelectMany(n => n.EndPoints).ToList())
                endPoint.Wire.Delete();
            _configManager.Write(db => db.DeleteBlock(Message));
            foreach (Node node in Nodes)
                node.Unlink();
            if (ParentBlock != null)
            {
                ParentBlock.ChildBlocks.Remove(this);
                ParentBlock.Message.children.Remove(Message);
            }
            _configManager.RemoveBlock(this);
            RaiseObjectDeleted();
        }

        #endregion

        #region Internal Members

        internal MSG.Block Message { get; private set; }

        internal ConfigManager ConfigManager
        {
            get { return _configManager; }
        }

        internal uint BType
        {
            get { return Message.BType; }
        }

        internal IEnumerable<Node> Nodes
        {
            get { return InputNodeGroups.Concat(OutputNodeGroups).SelectMany(g => g); }
        }

        internal virtual IEnumerable<Parameter> Parameters
        {
            get { return _parameterGroups.Values.Concat(_bands).SelectMany(g => g); }
        }

        /// <summary>
        /// The parameter groups of the block's bands
        /// </summary>
        protected ParameterGroupList Bands
        {
            get { return _bands; }
        }

        /// <summary>
        /// Its X and Y are its place in the room combine layout (rooms, walls), apart from its nodes on the workspace
        /// </summary>
        protected virtual bool HasLayoutPlace
        {
            get { return false; }
        }

        /// <summary>
        /// Moves the block, its nodes and its child blocks
        /// </summary>
        internal void MoveBy(double dx, double dy)
        {
            moveBy(dx, dy, false);
        }

        /// <summary>
        /// A node was added to or removed from one of the block's groups; blocks whose parameters follow their nodes
        /// (mixers) add or remove them here
        /// </summary>
        internal protected virtual void OnNodesChanged(NodeGroup nodeGroup, Node node, bool added)
        {
        }

        /// <summary>
        /// Lets a block type keep a parameter in groups of its own; false leaves it to the block's kind groups and bands
        /// </summary>
        protected virtual bool TakeParameter(Parameter parameter)
        {
            return false;
        }

        internal void NodesChanged()
        {
            RaisePropertyChanged("Height");
            _configManager.DSPManager.Update();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A block with a layout place keeps its nodes when moved in the layout, and its place when moved with its parent
        /// </summary>
        private void moveBy(double dx, double dy, bool withParent)
        {
            bool movePlace = !HasLayoutPlace || !withParent;
            bool moveNodes = !HasLayoutPlace || withParent;
            if (movePlace)
            {
                Message.X += dx;
                Message.Y += dy;
            }
            if (_configManager == null)
                return;
            if (movePlace)
                _configManager.Write(db => db.UpdateBlock(Message));
            if (moveNodes)
            {
                foreach (Node node in Nodes)
                    node.MoveTo(node.X + dx, node.Y + dy);
            }
            foreach (Block child in ChildBlocks)
                child.moveBy(dx, dy, true);
            RaisePropertyChanged("X");
            RaisePropertyChanged("Y");
        }

        private static bool isInput(MSG.NodeGroup nodeGroup)
        {
            if (nodeGroup.nodes.Count > 0)
                return nodeGroup.nodes[0].direction == (uint)AudioDirection.INPUT;
            /* An emptied group: the catalogue's input node types. */
            return nodeGroup.nodeTypeID == 1 || nodeGroup.nodeTypeID == 12;
        }

        /// <summary>
        /// Puts a parameter group read or created for the block into the block's groups
        /// </summary>
        protected void AddParameters(MSG.ParameterGroup message)
        {
            ParameterGroup band = null;
            foreach (MSG.Parameter parameter in message.parameters)
            {
                Parameter created = new Parameter(_configManager, this, parameter);
                if (TakeParameter(created))
                    continue;
                if (parameter.groupingRuleID == GROUPING_RULE_BAND)
                {
                    if (band == null)
                        band = new ParameterGroup(message.parameterGroupId);
                    band.Add(created);
                }
                else if (_parameterGroups.ContainsKey(parameter.parameterIndexTypeID))
                {
                    _parameterGroups[parameter.parameterIndexTypeID].Add(created);
                }
            }
            if (band != null)
                _bands.Add(band);
        }

        #endregion
    }
}
