/*
 * Wraps either one model node group or a set of internal nodes with no model behind it, exposing
 * them as node view models for one side of a block. For a model group it copies node adds, removes
 * and resets into Nodes. It also keeps the add and remove permissions in step with the model and
 * pushes the remove permission down to every node. Each group holds a ghost node with no model
 * node, and cascade groups try to link a matching hardware audio port to their block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using GalaSoft.MvvmLight;

using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    public class NodeGroup_VM : ViewModelBase
    {
        /// <summary>
        /// Watches the model's AllowAdd, AllowRemove and IsCountFixedByLink; only the model-based
        /// constructor sets it.
        /// </summary>
        private PropertyObserver<NodeGroup> _observer;

        private Block_VM _blockVM;
        private NodeGroupList_VM _parentListVM;

        /// <summary>
        /// Model group being wrapped; null for internal groups, which therefore follow no model
        /// events.
        /// </summary>
        private NodeGroup _nodeGroup;

        private bool _canAddNodes;
        private bool _canRemoveNodes;

        /// <summary>
        /// Construct a NodeGroup_VM with a specified number of internal nodes
        /// </summary>
        public NodeGroup_VM(bool isInput, int internalNodeCount, 
            Block_VM blockVM, NodeGroupList_VM nodeGroupListVM)
        {
            _nodeGroup = null;

            _blockVM = blockVM;
            _parentListVM = nodeGroupListVM;

            NodeGroupType = Enums.NODE_GROUP_TYPE.InternalChannles;
            Nodes = new NodeCollection_VM();

            // Both permissions stay off because there is no model to add nodes to or remove them
            // from.
            CanAddNodes = false;
            CanRemoveNodes = false;

            // Internal nodes are created by index, so internalNodeCount 2 gives nodes 0 and 1.
            for (int i = 0; i < internalNodeCount; i++)
            {
                Nodes.Add(new Node_VM(isInput, i, this));
            }
            GhostNodeVM = new Node_VM(isInput, null, this);
        }

        /// <summary>
        /// Construct a NodeGroup_VM from an existing model NodeGroup
        /// </summary>
        public NodeGroup_VM(bool isInput, NodeGroup nodeGroup, Enums.NODE_GROUP_TYPE nodeGroupType, 
            Block_VM blockVM, NodeGroupList_VM nodeGroupListVM)
        {
            _nodeGroup = nodeGroup;
            _parentListVM = nodeGroupListVM;

            _blockVM = blockVM;

            NodeGroupType = nodeGroupType;

            // Initial values come straight from AllowAdd and AllowRemove; the handlers below
            // recompute each flag as its Allow value and not IsCountFixedByLink whenever any of
            // the three properties changes.
            CanAddNodes = _nodeGroup.AllowAdd;
            CanRemoveNodes = _nodeGroup.AllowRemove;

            this._observer = new PropertyObserver<NodeGroup>(_nodeGroup)
                .RegisterHandler(n => n.AllowAdd, n => { CanAddNodes = n.AllowAdd && !n.IsCountFixedByLink; })
                .RegisterHandler(n => n.AllowRemove, n => { CanRemoveNodes = n.AllowRemove && !n.IsCountFixedByLink; })
                .RegisterHandler(n => n.IsCountFixedByLink, n =>
                {
                    CanAddNodes = n.AllowAdd && !n.IsCountFixedByLink;
                    CanRemoveNodes = n.AllowRemove && !n.IsCountFixedByLink;
                });
            
            Nodes = new NodeCollection_VM();

            populateNodeGroup();

            // From here on, node changes in the model are copied into Nodes.
            _nodeGroup.CollectionChanged += new NotifyCollectionChangedEventHandler(nodeGroup_CollectionChanged);

            GhostNodeVM = new Node_VM(isInput, null, this);
            // Pushes the current remove permission to the new nodes, since the setter ran before
            // Nodes existed.
            resetNodeCanRemoveStates();

            if (nodeGroupType == Enums.NODE_GROUP_TYPE.CascadeAutoMixer)
            {
                // Looks up the hardware port matching the second node's audio port; any exception,
                // including one from a group with fewer than two nodes, is discarded and no link
                // is made.
                try
                {
                    AudioPort_VM matchingAudioPort =
                        VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.GetMatchingAudioPortVM(Nodes[1].Node.AudioPort);
                    if (matchingAudioPort != null)
                    {
                        // A base room block links its room-combine block instead of itself.
                        if (blockVM is Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.BaseRoomBlock_VM)
                        {
                            matchingAudioPort.SetLinkedBlock((blockVM as Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.BaseRoomBlock_VM).RoomCombineBlockVM);
                        }
                        else
                        {
                            matchingAudioPort.SetLinkedBlock(blockVM);
                        }
                    }
                }
                catch (Exception)
                { }
            }
        }

        public bool IsMatch(NodeGroup nodeGroup)
        {
            // True only for the model group this view model wraps; an internal group matches only
            // null.
            if (_nodeGroup != nodeGroup)
            {
                return false;
            }
            return true;
        }

        public Block_VM BlockVM
        {
            get { return _blockVM; }
        }

        public NodeGroup NodeGroup
        {
            get { return _nodeGroup; }
        }

        public Node_VM GhostNodeVM
        {
            get;
            private set;
        }

        public Enums.NODE_GROUP_TYPE NodeGroupType
        {
            get;
            private set;
        }

        public ObservableCollection<Node_VM> Nodes
        {
            get;
            private set;
        }

        public bool CanAddNodes
        {
            get
            {
                return _canAddNodes;
            }
            set
            {
                if (value != _canAddNodes)
                {
                    _canAddNodes = value;
                    RaisePropertyChanged("CanAddNodes");
                }
            }
        }

        public bool CanRemoveNodes
        {
            get
            {
                return _canRemoveNodes;
            }
            set
            {
                if (value != _canRemoveNodes)
                {
                    _canRemoveNodes = value;
                    RaisePropertyChanged("CanRemoveNodes");
                    resetNodeCanRemoveStates();
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Reset clears the node view models without touching permissions; Add and Remove refresh
        /// every node's remove permission afterwards.
        /// </summary>
        private void nodeGroup_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Nodes.Clear();
            }
            else
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                {
                    foreach (Node n in e.NewItems)
                    {
                        // Port-link nodes that arrive later are never shown.
                        if(!n.PortLink)
                            Nodes.Add(new Node_VM(n.Direction == VelveTia.Enums.AudioDirection.Input, n, this));
                    }
                }

                if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    foreach (Node n in e.OldItems)
                    {
                        foreach (Node_VM x in Nodes)
                        {
                            if (x.IsMatch(n))
                            {
                                Nodes.Remove(x);
                                // Leaving the inner loop at once avoids enumerating Nodes after it
                                // has changed.
                                break;
                            }
                        }
                    }
                }
                resetNodeCanRemoveStates();
            }

            // The block recomputes its maximum node count after every change, Reset included.
            if (_blockVM != null)
            {
                _blockVM.UpdateMaxNodeCount();
            }
        }

        private void populateNodeGroup()
        {
            if (_nodeGroup != null)
            {
                foreach (Node n in _nodeGroup)
                {
                    // In the first fill, port-link nodes are skipped unless their NodeTypeID is
                    // 11; the direction comes from each model node, not from the constructor's
                    // isInput.
                    if (n.NodeTypeID == 11 || !n.PortLink)
                        Nodes.Add(new Node_VM(n.Direction == VelveTia.Enums.AudioDirection.Input, n, this));
                }
            }
        }

        private void resetNodeCanRemoveStates()
        {
            // Nodes is still null while the constructors set CanRemoveNodes, so the guard is
            // needed; otherwise each node gets the group's flag.
            if (Nodes != null)
            {
                foreach (Node_VM x in Nodes)
                {
                    x.CanRemoveNode = CanRemoveNodes;
                }
            }
        }
        #endregion
    }
}
