/*
 * Builds the view-model list of node groups for one side, input or output, of a processing block,
 * and keeps it in step with the model. One constructor makes a single internal group of a given
 * channel count. The other wraps a model NodeGroupList, and the block type decides which model
 * groups are wrapped, with which group type, and which internal groups are added. After that first
 * pass the list subscribes to the model list's CollectionChanged, so later adds, removes and
 * resets in the model are copied into NodeGroups. Each model change then asks the owning block to
 * recompute its maximum node count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;


using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    public class NodeGroupList_VM : ViewModelBase
    {
        /// <summary>
        /// Model list being mirrored; it stays null for the channel-count constructor, so that list
        /// never follows model changes.
        /// </summary>
        private NodeGroupList _nodeGroupList;
        /// <summary>
        /// Owning block; its Type picks the grouping rules, and it is told to recompute its maximum
        /// node count after each model change.
        /// </summary>
        private Block_VM _blockVM;

        /// <summary>
        /// Makes exactly one internal group with no model attached; for example channels = 4 gives
        /// one group whose nodes are numbered 0 to 3.
        /// </summary>
        public NodeGroupList_VM(int channels, Block_VM blockVM, bool isInputList)
        {
            _blockVM = blockVM;
            NodeGroups = new ObservableCollection<NodeGroup_VM>();

            addNodeGroup(new NodeGroup_VM(isInputList, channels, _blockVM, this));
        }

        /// <summary>
        /// blockVM must be non-null here because the populate methods read its Type without a
        /// check, while a null model list leaves NodeGroups empty and unsubscribed.
        /// </summary>
        public NodeGroupList_VM(NodeGroupList nodeGroupList, Block_VM blockVM, bool isInputList)
        {
            _nodeGroupList = nodeGroupList;
            _blockVM = blockVM;
            NodeGroups = new ObservableCollection<NodeGroup_VM>();

            if (isInputList)
            {
                populateInputNodeGroups();
            }
            else
            {
                populateOutputNodeGroups();
            }
        }

        public ObservableCollection<NodeGroup_VM> NodeGroups { get; private set; }

        /// <summary>
        /// Mirrors model changes for input lists; only Reset, Add and Remove change NodeGroups, and
        /// any other action falls through to the node-count update alone.
        /// </summary>
        private void inputNodeGroupList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                NodeGroups.Clear();
            }
            else
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                {
                    foreach (NodeGroup n in e.NewItems)
                    {
                        // Groups added later to these three block types always become cascade
                        // groups, whatever their position; on every other block they become normal
                        // groups.
                        if (_blockVM.Type == Enums.BLOCK_TYPE.GAINSHARE_AUTO_MIXER
                            || _blockVM.Type == Enums.BLOCK_TYPE.BASE_ROOM
                            || _blockVM.Type == Enums.BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER)
                        {
                            addNodeGroup(new NodeGroup_VM(true, n, Enums.NODE_GROUP_TYPE.CascadeAutoMixer, _blockVM, this));
                        }
                        else
                        {
                            addNodeGroup(new NodeGroup_VM(true, n, Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        }
                    }
                }

                if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    foreach (NodeGroup x in e.OldItems)
                    {
                        // The group to remove is found by matching its model group, so NodeGroups
                        // does not have to keep the model's order.
                        removeNodeGroup(x);
                    }
                }
            }

            // Runs after every event, Reset included, so the block's maximum node count follows
            // the new set of groups.
            if (_blockVM != null)
            {
                _blockVM.UpdateMaxNodeCount();
            }
        }

        /// <summary>
        /// Output counterpart of the input handler; here every added group is a normal-channel
        /// group whatever the block type.
        /// </summary>
        private void outputNodeGroupList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                NodeGroups.Clear();
            }
            else
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                {
                    foreach (NodeGroup n in e.NewItems)
                    {
                        addNodeGroup(new NodeGroup_VM(false, n, Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                    }
                }

                if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    foreach (NodeGroup x in e.OldItems)
                    {
                        removeNodeGroup(x);
                    }
                }
            }

            if (_blockVM != null)
            {
                _blockVM.UpdateMaxNodeCount();
            }
        }

        private void addNodeGroup(NodeGroup_VM nodeGroupVM)
        {
            NodeGroups.Add(nodeGroupVM);
        }

        /// <summary>
        /// Removes the first view model that wraps the given model group; if none matches, nothing
        /// changes.
        /// </summary>
        private void removeNodeGroup(NodeGroup nodeGroup)
        {
            foreach (NodeGroup_VM x in NodeGroups)
            {
                if (x.IsMatch(nodeGroup))
                {
                    NodeGroups.Remove(x);
                    // Stopping right after the removal is required, since going on enumerating an
                    // ObservableCollection after changing it throws.
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the input groups in model order; the block type decides each group's type and
        /// whether a model group is replaced by an internal one.
        /// </summary>
        private void populateInputNodeGroups()
        {
            if (_nodeGroupList != null)
            {
                switch (_blockVM.Type)
                {
                    case Enums.BLOCK_TYPE.ZONE_PROCESSOR:
                        // Indexes 0 and 1 assume the model list holds at least two groups: the
                        // first becomes the distributed program bus input, the second the normal
                        // inputs.
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.DistributedProgramBusChannels, _blockVM, this));
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[1], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR:
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.DistributedProgramBusChannels, _blockVM, this));
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[1], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.PAGING_STATION_LEVEL:
                    case Enums.BLOCK_TYPE.PAGING_STATION_COMP:
                    case Enums.BLOCK_TYPE.ZONE_PROCESSOR_LEVEL:
                    case Enums.BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE:
                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_LEVEL:
                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE:
                        // These block types ignore the model list at first and show one internal
                        // group with a single node.
                        addNodeGroup(new NodeGroup_VM(true, 1, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.PAGING_STATION_PEQ:
                        // Falls back to one internal single-node group when the model list is
                        // empty.
                        if (_nodeGroupList.Count > 0)
                        {
                            addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        }
                        else
                        {
                            addNodeGroup(new NodeGroup_VM(true, 1, _blockVM, this));
                        }
                        break;

                    case Enums.BLOCK_TYPE.PAGING_ZONE:
                    case Enums.BLOCK_TYPE.PAGING_ZONE_EMERG:
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR:
                        // Model group 0 is the bus input and one internal single-node group
                        // follows it; model groups past the first are not wrapped.
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.DistributedProgramBusChannels, _blockVM, this));
                        addNodeGroup(new NodeGroup_VM(true, 1, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.BASE_ROOM:
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[1], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        // Groups from index 2 on are cascade inputs; for example five model groups
                        // give two normal groups and three cascade groups.
                        for (int i = 2; i < _nodeGroupList.Count; i++)
                        {
                            addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[i], Enums.NODE_GROUP_TYPE.CascadeAutoMixer, _blockVM, this));
                        }
                        break;

                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER:
                        // When the block is not a BlockRPAutomixer, no input groups are added at
                        // all.
                        if (_blockVM.Block is BlockRPAutomixer)
                        {
                            int baseRoomCount = (_blockVM.Block as BlockRPAutomixer).BaseRoomCount;
                            for (int i = 0; i < _nodeGroupList.Count; i++)
                            {
                                // The first BaseRoomCount groups are normal and the rest are
                                // cascade; with BaseRoomCount 3 and five groups, indices 0 to 2
                                // are normal and 3 and 4 are cascade.
                                Enums.NODE_GROUP_TYPE nodeGroupType =
                                    i < baseRoomCount
                                    ? Enums.NODE_GROUP_TYPE.NormalChannels
                                    : Enums.NODE_GROUP_TYPE.CascadeAutoMixer;
                                addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[i],
                                    nodeGroupType, _blockVM, this));
                            }
                        }
                        break;

                    case Enums.BLOCK_TYPE.GAINSHARE_AUTO_MIXER:
                        addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        // Only the first group is normal; every later one, for example indices 1
                        // to 3 of four groups, is a cascade input.
                        for (int i = 1; i < _nodeGroupList.Count; i++)
                        {
                            addNodeGroup(new NodeGroup_VM(true, _nodeGroupList[i], Enums.NODE_GROUP_TYPE.CascadeAutoMixer, _blockVM, this));
                        }
                        break;

                    default:
                        foreach (NodeGroup x in _nodeGroupList)
                        {
                            addNodeGroup(new NodeGroup_VM(true, x, Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        }
                        break;
                }

                // Subscribed after the first pass for every block type, including those that began
                // with internal groups, so later model additions are still appended as wrapped
                // groups.
                _nodeGroupList.CollectionChanged += new NotifyCollectionChangedEventHandler(inputNodeGroupList_CollectionChanged);
            }
        }

        /// <summary>
        /// Builds the output groups; unlike inputs, most special cases replace the model list with
        /// one internal single-node group.
        /// </summary>
        private void populateOutputNodeGroups()
        {
            if (_nodeGroupList != null)
            {
                switch (_blockVM.Type)
                {
                    case Enums.BLOCK_TYPE.PAGER1_MIC_INPUT:
                    case Enums.BLOCK_TYPE.PAGING_STATION_COMP:
                    case Enums.BLOCK_TYPE.PAGING_STATION_PEQ:
                    case Enums.BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR:
                    case Enums.BLOCK_TYPE.ZONE_PROCESSOR_LEVEL:
                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER:
                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_MIXER:
                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_LEVEL:
                        addNodeGroup(new NodeGroup_VM(false, 1, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR:
                        // Every model group is wrapped, and one internal single-node group is
                        // appended after them.
                        foreach (NodeGroup x in _nodeGroupList)
                        {
                            addNodeGroup(new NodeGroup_VM(false, x, Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        }
                        addNodeGroup(new NodeGroup_VM(false, 1, _blockVM, this));
                        break;

                    case Enums.BLOCK_TYPE.DIST_PROG_BUS:
                        // Only model group 0 is shown, typed as the distributed program bus
                        // output.
                        addNodeGroup(new NodeGroup_VM(false, _nodeGroupList[0], Enums.NODE_GROUP_TYPE.DistributedProgramBusChannels, _blockVM, this));
                        break; 
                    
                    case Enums.BLOCK_TYPE.PAGER1:
                    // These blocks start with no output groups.
                    case Enums.BLOCK_TYPE.PAGING_STATION:
                        break;
                    
                    default:
                        foreach (NodeGroup x in _nodeGroupList)
                        {
                            addNodeGroup(new NodeGroup_VM(false, x, Enums.NODE_GROUP_TYPE.NormalChannels, _blockVM, this));
                        }
                        break;
                }

                _nodeGroupList.CollectionChanged += new NotifyCollectionChangedEventHandler(outputNodeGroupList_CollectionChanged);
            }
        }

    }
}
