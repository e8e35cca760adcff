using System.Collections.Generic;
using System.Linq;
using Elsalix.VelveTia.Enums;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The processing part of the configuration: blocks, wires, DSP resources and the global mute
    /// </summary>
    public partial class ConfigManager
    {
        #region Private Members

        private const string MUTE_PARAMETER = "Mute";

        private readonly BlockList _blocks = new BlockList();
        private readonly WireList _wires = new WireList();
        private DSPManager _dspManager;
        private bool _isMuted;

        #endregion

        #region Public Properties

        public BlockList Blocks
        {
            get { return _blocks; }
        }

        public WireList Wires
        {
            get { return _wires; }
        }

        public DSPManager DSPManager
        {
            get { return _dspManager ?? (_dspManager = new DSPManager(this)); }
        }

        /// <summary>
        /// The outputs were muted with MuteAll
        /// </summary>
        public bool IsMuted
        {
            get { return _isMuted; }
            private set { _isMuted = value; RaisePropertyChanged("IsMuted"); }
        }

        /// <summary>
        /// Undo and redo are not supported
        /// </summary>
        public bool UndoEnabled
        {
            get { return false; }
        }

        public bool RedoEnabled
        {
            get { return false; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Moves blocks (with their nodes), wires and the wire ends on those nodes by a grid delta
        /// </summary>
        public void MovePVObjects(BlockList blocks, WireList wires, EndPointList endPoints, double xDelta, double yDelta)
        {
            HashSet<EndPoint> ends = new HashSet<EndPoint>();
            if (endPoints != null)
                ends.UnionWith(endPoints);
            if (wires != null)
                ends.UnionWith(wires.SelectMany(w => new[] { w.End1, w.End2 }));
            if (blocks != null)
            {
                foreach (Block block in blocks.Where(b => b.ParentBlock == null || !blocks.Contains(b.ParentBlock)))
                    block.MoveBy(xDelta, yDelta);
            }
            foreach (EndPoint end in ends)
            {
                end.X += xDelta;
                end.Y += yDelta;
            }
            foreach (Wire wire in ends.Select(e => e.Wire).Distinct())
                wire.EndsMoved();
        }

        /// <summary>
        /// Deletes blocks, with the wires on their nodes, and wires
        /// </summary>
        public void DeletePVObjects(BlockList blocks, WireList wires)
        {
            if (wires != null)
            {
                foreach (Wire wire in wires.Where(w => _wires.Contains(w)).ToList())
                    wire.Delete();
            }
            if (blocks != null)
            {
                foreach (Block block in blocks.Where(b => _blocks.Contains(b) || b.ParentBlock != null).ToList())
                {
                    /* A room leaves its room combiner through its own Delete */
                    if (block is BlockRoom)
                        ((BlockRoom)block).Delete();
                    else
                        block.Delete();
                }
            }
        }

        /// <summary>
        /// Mutes every output block
        /// </summary>
        public void MuteAll()
        {
            setOutputMutes(1);
            IsMuted = true;
        }

        public void UnmuteAll()
        {
            setOutputMutes(0);
            IsMuted = false;
        }

        #endregion

        #region Internal Methods

        internal Block AddBlock(MSG.Block message)
        {
            Block block = Block.Create(this, message, null);
            _blocks.Add(block);
            DSPManager.Update();
            return block;
        }

        internal void RemoveBlock(Block block)
        {
            _blocks.Remove(block);
            DSPManager.Update();
        }

        internal AudioPort FindAudioPort(uint audioPortID)
        {
            return allDevices().SelectMany(d => d.AudioPorts).FirstOrDefault(a => a.AudioPortID == audioPortID);
        }

        /// <summary>
        /// The node of a block at a grid point that a wire can join (an I/O block's port-linked node is joined to its port)
        /// </summary>
        internal Node FindNode(double x, double y)
        {
            return _blocks.SelectMany(b => b.Nodes.Concat(b.ChildBlocks.SelectMany(c => c.Nodes))).FirstOrDefault(n => !n.PortLink && n.X == x && n.Y == y);
        }

        #endregion

        #region Private Methods

        private IEnumerable<Device> allDevices()
        {
            IEnumerable<Device> devices = _devicePorts.Values.Where(p => p.ConfiguredDevice != null).Select(p => p.ConfiguredDevice);
            return _configuredHost == null ? devices : devices.Concat(new[] { _configuredHost });
        }

        private void setOutputMutes(float value)
        {
            foreach (Block block in _blocks.Where(b => b.BType == 2))
            {
                foreach (Parameter mute in block.Parameters.Where(p => p.Name == MUTE_PARAMETER))
                    mute.RealValue = value;
            }
        }

        private void dbManager_OnReadBlock(MSG.Block message)
        {
            /* The devices are read before the blocks: the blocks' view models join the hardware of the file being read */
            if (_blocks.Count == 0)
                ConfiguredHost = _configuredHost;
            _blocks.Add(Block.Create(this, message, null));
        }

        private void dbManager_OnReadWire(MSG.Wire message)
        {
            new Wire(this, message);
        }

        private void clearProcessing()
        {
            _wires.Clear();
            _blocks.Clear();
            IsMuted = false;
        }

        #endregion
    }
}
