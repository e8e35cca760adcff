using System.Linq;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An input or output of a block, at a place on the workspace grid; an I/O block's node is linked to its audio port
    /// </summary>
    public class Node : ObservableObject
    {
        private readonly ConfigManager _configManager;

        internal Node(ConfigManager configManager, NodeGroup nodeGroup, MSG.Node message)
            : base(false)
        {
            _configManager = configManager;
            NodeGroup = nodeGroup;
            Message = message;
            EndPoints = new EndPointList();
            if (message.portLink && message.audioPortID != 0 && configManager != null)
            {
                AudioPort = configManager.FindAudioPort(message.audioPortID);
                if (AudioPort != null)
                    AudioPort.LinkedNode = this;
            }
        }

        #region Public Properties

        public string Name
        {
            get { return Message.Name; }
            set
            {
                if (Message.Name != value)
                {
                    Message.Name = value;
                    _configManager.Write(db => db.UpdateNode(Message));
                    RaisePropertyChanged("Name");
                }
            }
        }

        public uint NodeTypeID
        {
            get { return Message.nodeTypeID; }
        }

        public AudioDirection Direction
        {
            get { return (AudioDirection)Message.direction; }
        }

        public bool PortLink
        {
            get { return Message.portLink; }
        }

        /// <summary>
        /// The audio port an I/O block's node is linked to
        /// </summary>
        public AudioPort AudioPort { get; private set; }

        public double X
        {
            get { return Message.X; }
        }

        public double Y
        {
            get { return Message.Y; }
        }

        /// <summary>
        /// The ends of the wires on the node
        /// </summary>
        public EndPointList EndPoints { get; private set; }

        public Block ParentBlock
        {
            get { return NodeGroup.ParentBlock; }
        }

        #endregion

        /// <summary>
        /// Removes the node, and the wires on it, from a group that allows it
        /// </summary>
        public void Delete()
        {
            if (!NodeGroup.AllowRemove)
                return;
            foreach (EndPoint endPoint in EndPoints.ToList())
                endPoint.Wire.Delete();
            _configManager.Write(db => db.DeleteNode(NodeID));
            NodeGroup.RemoveNode(this);
        }

        #region Internal Members

        internal MSG.Node Message { get; private set; }

        internal NodeGroup NodeGroup { get; private set; }

        internal uint NodeID
        {
            get { return Message.nodeId; }
        }

        internal void MoveTo(double x, double y)
        {
            Message.X = x;
            Message.Y = y;
            _configManager.Write(db => db.UpdateNode(Message));
            RaisePropertyChanged("X");
            RaisePropertyChanged("Y");
        }

        internal void Unlink()
        {
            if (AudioPort != null && AudioPort.LinkedNode == this)
                AudioPort.LinkedNode = null;
        }

        #endregion
    }
}
