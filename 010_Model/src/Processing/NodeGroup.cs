/*
 * Builds one group's nodes from its message in sequence order and keeps Count between the
 * message's minimum and maximum. AddNode has the database create the node first, and only then
 * adds it to the message, the collection and the block. RemoveNode undoes the same steps and
 * unlinks the audio port; Node.Delete calls it after deleting the database row. After either one,
 * AllowAdd and AllowRemove are raised again and the parent block is told.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The nodes of one type of a block; nodes can be added and removed within the catalogue's counts
    /// </summary>
    public class NodeGroup : ObservableCollection<Node>
    {
        private readonly ConfigManager _configManager;

        internal NodeGroup(ConfigManager configManager, Block parentBlock, MSG.NodeGroup message)
        {
            _configManager = configManager;
            ParentBlock = parentBlock;
            Message = message;
            foreach (MSG.Node node in message.nodes.OrderBy(n => n.sequence))
                Add(new Node(configManager, this, node));
        }

        #region Public Properties

        /// <summary>
        /// The node count is set by a link to another block, not by the user
        /// </summary>
        public bool IsCountFixedByLink
        {
            get { return false; }
        }

        public bool AllowAdd
        {
            get { return Count < Message.maxGroupNodeCount; }
        }

        public bool AllowRemove
        {
            get { return Count > Message.minGroupNodeCount; }
        }

        #endregion

        /// <summary>
        /// Adds a node below the block's last node of the same direction
        /// </summary>
        public Node AddNode()
        {
            if (!AllowAdd)
                return null;
            Block block = ParentBlock;
            bool input = block.InputNodeGroups.Contains(this);
            // Row is the number of nodes already on this side of the block. With 3 input nodes
            // across all input groups, the new node lands at Y + HEADER_HEIGHT + 3, just below
            // them.
            int row = (input ? block.InputNodeGroups : block.OutputNodeGroups).Sum(g => g.Count);
            // Inputs sit on the block's left column and outputs on its last column, X + Width - 1.
            double x = input ? block.X : block.X + block.Width - 1;
            double y = block.Y + Block.HEADER_HEIGHT + row;
            MSG.Node message = null;
            _configManager.Write(db => { message = db.CreateNode(block.BlockID, block.BlockTypeID, Message.nodeGroupId, Message.nodeTypeID, x, y); return message.sql; });
            // If Write leaves message null, the group stays unchanged and null is returned.
            if (message == null)
                return null;
            Message.nodes.Add(message);
            Node node = new Node(_configManager, this, message);
            Add(node);
            countChanged();
            block.OnNodesChanged(this, node, true);
            block.NodesChanged();
            return node;
        }

        #region Internal Members

        internal Block ParentBlock { get; private set; }

        internal MSG.NodeGroup Message { get; private set; }

        internal void RemoveNode(Node node)
        {
            Message.nodes.Remove(node.Message);
            Remove(node);
            // Unlink clears the audio port's LinkedNode only while it still points at this node.
            node.Unlink();
            countChanged();
            ParentBlock.OnNodesChanged(this, node, false);
            ParentBlock.NodesChanged();
        }

        #endregion

        private void countChanged()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("AllowAdd"));
            OnPropertyChanged(new PropertyChangedEventArgs("AllowRemove"));
        }
    }
}
