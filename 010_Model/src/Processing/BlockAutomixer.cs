/*
 * Manages an automixer's cascade inputs. Each cascade input is a two-pin node group tied to a
 * device's mix and amplitude audio ports. AddCascadeInput writes the group to the configuration
 * store, mirrors it in the block message and in InputNodeGroups, then raises NodesChanged and the
 * CanAddCascadeInput change. RemoveCascadeInput undoes those steps: it deletes each node's wires
 * and stored node, then the group. Cascade groups are told apart only by node type, which the base
 * mixer also checks so it makes no parameters for them.
 */
using System.Linq;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A gain-sharing automixer or automatrix mixer: a mixer into which other devices' automixers are cascaded, each cascade
    /// input a node group of two pins linked to the device's mix and amplitude audio ports
    /// </summary>
    [System.Serializable]
    public class BlockAutomixer : BlockMixer, IAutomixerBlock
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockAutomixer";

        /// <summary>
        /// Caps cascade groups per block; ordinary mixer input groups do not count toward it.
        /// </summary>
        private const int MAX_CASCADE_INPUTS = 8;

        #endregion

        #region Constructor

        internal BlockAutomixer(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
        }

        #endregion

        #region Public Properties

        public bool CanAddCascadeInput
        {
            // Counts only cascade groups, so with 8 cascade groups this is false however many
            // mixer inputs exist.
            get { return InputNodeGroups.Count(isCascadeInput) < MAX_CASCADE_INPUTS; }
        }

        #endregion

        #region Public Methods

        public NodeGroup AddCascadeInput(AudioPort mixAudioPort, AudioPort amplitudeAudioPort)
        {
            // Returns null instead of throwing when the block is full, a port is missing, both
            // ports are the same port, or either port already has a linked node.
            if (!CanAddCascadeInput || mixAudioPort == null || amplitudeAudioPort == null || mixAudioPort == amplitudeAudioPort
                || mixAudioPort.LinkedNode != null || amplitudeAudioPort.LinkedNode != null)
                return null;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddCascadeInput", Name, mixAudioPort.Name + ", " + amplitudeAudioPort.Name);
            // The new group's sequence is one past the highest in use, so sequences 0, 1, 4 give
            // 5; an empty list gives 0.
            int sequence = Message.nodegroups.Count == 0 ? 0 : (int)Message.nodegroups.Max(g => g.sequence) + 1;
            MSG.NodeGroup message = null;
            ConfigManager.Write(db =>
            {
                message = db.CreateCascadingAutomixerNodes(BlockID, sequence, mixAudioPort.AudioPortID, amplitudeAudioPort.AudioPortID);
                return message.sql;
            });
            // No group is added to the model when the write yields no message.
            if (message == null)
                return null;
            /* The pins stay as made; the catalogue's counts of the group say the same when it is read back. */
            message.minGroupNodeCount = (uint)message.nodes.Count;
            message.maxGroupNodeCount = (uint)message.nodes.Count;
            Message.nodegroups.Add(message);
            NodeGroup nodeGroup = new NodeGroup(ConfigManager, this, message);
            InputNodeGroups.Add(nodeGroup);
            NodesChanged();
            // The cap check depends on the group count, so bindings are told it may have changed.
            RaisePropertyChanged("CanAddCascadeInput");
            return nodeGroup;
        }

        public void RemoveCascadeInput(NodeGroup nodeGroup)
        {
            // Ignores null, groups of other blocks and ordinary input groups.
            if (nodeGroup == null || !InputNodeGroups.Contains(nodeGroup) || !isCascadeInput(nodeGroup))
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveCascadeInput", Name, string.Join(", ", nodeGroup.Select(n => n.Name)));
            foreach (Node node in nodeGroup.ToList())
            {
                foreach (EndPoint endPoint in node.EndPoints.ToList())
                    endPoint.Wire.Delete();
                // Copied into a local so the write lambda captures the ID rather than the node.
                uint nodeID = node.NodeID;
                ConfigManager.Write(db => db.DeleteNode(nodeID));
                node.Unlink();
            }
            uint nodeGroupID = nodeGroup.Message.nodeGroupId;
            ConfigManager.Write(db => db.DeleteNodeGroup(nodeGroupID));
            Message.nodegroups.Remove(nodeGroup.Message);
            InputNodeGroups.Remove(nodeGroup);
            NodesChanged();
            RaisePropertyChanged("CanAddCascadeInput");
        }

        #endregion

        #region Private Methods

        private static bool isCascadeInput(NodeGroup nodeGroup)
        {
            return nodeGroup.Message.nodeTypeID == NODE_TYPE_CASCADE;
        }

        #endregion
    }
}
