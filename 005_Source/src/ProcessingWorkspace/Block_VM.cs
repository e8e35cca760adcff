using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Interfaces;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    #region Constructor
    /// <summary>
    /// View model for one processing block. It wraps a Block model, keeps flat InputNodes and
    /// OutputNodes lists in step with the node groups, and acts both as a drag source for moving
    /// blocks and as a drop target for cascade inputs.
    /// </summary>
    public class Block_VM : BaseProcessingItem_VM, IDragSource, IDropTarget, IDragDropBehavior, INotifyPropertyChanged
    {
        #region Enums

        #endregion

        #region Public Variables

        #endregion

        #region Private Variables

        private string _ioBlockPath = string.Empty;
        protected Block _block;
        private Node _ioChannelsNode;
        private AudioPort_VM _ioAudioPortVM;
        private Device_VM _ioDeviceVM;

        private PropertyObserver<Block> _observerBlock;
        private PropertyObserver<Name_VM> _observerBlockName;
        private PropertyObserver<Name_VM> _observerIODeviceName;

        protected int _maxNodeCount;

        private bool _modelIsFullyLoaded;
        private bool _hasProperties = true;
        private bool _hasPresetProperties = true;
        private BaseDSPBlockProperty_VM _propertyVM;
        private BLOCK_CATEGORY _category;
        private BLOCK_TYPE _type;

        private bool _isCascasdeInputDragInProgress = false;

        private PRESET_STATE _presetState;

        private string _typeName = string.Empty;

        private int _width;
        private int _storeWidthChangesPreModelLoad;
        private BLOCK_STATE _state;
        public static string WindowTitleFormat = "{0} - {1}";
        private bool _isPresetDragInProgress = false;
        private bool _canAddCascadeAutoMixers = false;

        private RelayCommand _panToBlockCommand;
        private RelayCommand _showPresetsCommand;
        private RelayCommand<NodeGroup_VM> _removeCascadeInput;
        #endregion

        #region Constructor, Destructor, & Load
        /// <summary>
        /// Constructor without a model. _block stays null, so IsBlockInBlock reports true,
        /// ChildBlockVMs stays null, and no observers or messenger handlers are registered. Input
        /// and Output must exist before populateNodes subscribes to them.
        /// </summary>
        public Block_VM(int inputs, int outputs, string name, BLOCK_CATEGORY category, BLOCK_TYPE type)
        {
            NameVM = new Name_VM(name);
            Category = category;
            Type = type;

            HasProperties = false;
            HasPresetProperties = false;

            // The node lists are created before populateNodes, which fills them and hooks their
            // change events.
            Input = new NodeGroupList_VM(inputs, this, true);
            Output = new NodeGroupList_VM(outputs, this, false);
            InputNodes = new ObservableCollection<Node_VM>();
            OutputNodes = new ObservableCollection<Node_VM>();

            populateNodes();
        }

        /// <summary>
        /// Paging station blocks get a name view model for their station. Paging zone blocks get
        /// zone flags and leave PagingStationNameVM null. All other blocks get a
        /// PagingStationNameVM that wraps the block itself.
        /// </summary>
        public Block_VM(Block block, BLOCK_CATEGORY category, BLOCK_TYPE type)
        {
            _block = block;
            ChildBlockVMs = new ObservableCollection<Block_VM>();

            NameVM = new Name_VM(_block);
            Category = category;
            Type = type;

            // Paging
            if (_block is IPagingStationBlock)
                PagingStationNameVM = new Name_VM((_block as IPagingStationBlock).Station);
            else if (_block is IPagingZoneBlock)
                PagingZoneFlagVMs = new Collection_VM<PagingZone>((_block as IPagingZoneBlock).Zones, createPagingZoneFlagVM);
            else
                PagingStationNameVM = new Name_VM(_block);

            if (block != null)
            {
                Category = category;
                Type = type;

                // PRESETS - Preset Button should be hidden on ProcProgBuses, Meter.
                if (Type == BLOCK_TYPE.DIST_PROG_BUS || Type == BLOCK_TYPE.METER)
                {
                    HasPresetProperties = false;
                }

                // Do initial checks for the IO Block.
                setupForIOBlock();

                // The model stores grid units and the view model stores pixels. The observer below
                // keeps both in step after construction.
                XPixelPos = ProcessingUtil.GridUnitsToPixels(_block.X);
                YPixelPos = ProcessingUtil.GridUnitsToPixels(_block.Y);

                // The initial state is computed once here. Later changes arrive through the preset
                // collection handler and the ActivePreset observer.
                updatePresetState(_block.Presets.Count, _block.ActivePreset);

                _block.Presets.CollectionChanged += Presets_CollectionChanged;

                _observerBlock = new PropertyObserver<Block>(_block)
                    .RegisterHandler(n => n.X, n => XPixelPos = ProcessingUtil.GridUnitsToPixels(n.X))
                    .RegisterHandler(n => n.Y, n => YPixelPos = ProcessingUtil.GridUnitsToPixels(n.Y))
                    .RegisterHandler(n => n.ActivePreset, n => updatePresetState(n.Presets.Count, n.ActivePreset));

                // The handler dereferences PropertyVM, so a name change needs it to be set.
                // CreateBlockVM assigns it only after this constructor returns.
                _observerBlockName = new PropertyObserver<Name_VM>(NameVM)
                   .RegisterHandler(n => n.Name, n => { PropertyVM.PropertyWindowTitle = n.Name; });

                // _ioDeviceVM is set only by setupForIOBlock, and only for IO blocks other than
                // the fixed analog ones. That is why setupForIOBlock has to run before this point.
                if (_ioDeviceVM != null)
                {
                    _observerIODeviceName = new PropertyObserver<Name_VM>(_ioDeviceVM.NameVM)
                       .RegisterHandler(n => n.Name, n => { updateTypeName(); });
                }

                // The flag is seeded once and then followed through the same block observer, so
                // the view stays in step with the model without polling.
                if (_block is IAutomixerBlock)
                {
                    CanAddCascadeAutoMixers = (_block as IAutomixerBlock).CanAddCascadeInput;

                    _observerBlock.RegisterHandler(n => (n as IAutomixerBlock).CanAddCascadeInput, n =>
                    {
                        CanAddCascadeAutoMixers = (n as IAutomixerBlock).CanAddCascadeInput;
                    });
                }

                // The model node groups are wrapped only now, and populateNodes must follow after
                // the lists exist.
                Input = new NodeGroupList_VM(_block.InputNodeGroups, this, true);
                Output = new NodeGroupList_VM(_block.OutputNodeGroups, this, false);
                InputNodes = new ObservableCollection<Node_VM>();
                OutputNodes = new ObservableCollection<Node_VM>();
                populateNodes();

                // Runs after setupForIOBlock and populateNodes, because Channels and the node
                // groups both feed the count.
                UpdateMaxNodeCount();

                // The tokens are plain strings, so senders must use exactly the same text.
                // StartDrag and EndDrag below send "Drag Drop State Change" themselves.
                VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Show Block Properties",
                    new Action<MessagingPayload>(handleShowBlockProperty));

                VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Drag Drop State Change",
                    new Action<MessagingPayload>(handleDragDropStateChange));

                // The delete handler is the only place where the messenger registrations and the
                // device move subscription are released.
                _block.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(block_OnObjectDeleted);
            }
        }

        /// <summary>
        /// Factory for Collection_VM. The cast requires every item in the zone collection to be a
        /// PagingZone.
        /// </summary>
        private IMatchable createPagingZoneFlagVM(Object modelObject)
        {
            return new PagingZoneFlag_VM((PagingZone)modelObject);
        }

        /// <summary>
        /// Determines whether this Block_VM wraps the given Block.
        /// </summary>
        public bool IsMatch(Block block)
        {
            // Reference comparison, so a different Block instance with the same content does not
            // match.
            if (_block != block)
                return false;

            return true;
        }

        /// <summary>
        /// Virtual function that is overridden in RoomProcessorBlock_VM
        /// </summary>
        public virtual void UpdateMaxNodeCount()
        {
            // Check the number of nodes on the Input and Output sides.
            int pagingNodeCount = 0;
            int pagingZoneFlagCount = 0;

            // A paging station reserves one extra row on the output side, and each paging zone
            // flag reserves one on the input side. The taller side sets the count. Example: 4
            // input rows plus 2 zone flags against 3 output rows gives 6, and Height_GridUnits
            // then gives 9.
            if (IsPagingStation)
                pagingNodeCount = 1;

            if (PagingZoneFlagVMs != null)
                pagingZoneFlagCount = PagingZoneFlagVMs.ItemVMs.Count;

            // Input and output nodes.
            _maxNodeCount = Math.Max(getNodeCount(Input) + pagingZoneFlagCount,  getNodeCount(Output) + pagingNodeCount);

            // The Analog Input/Outputs.
            if (Channels != null)
            {
                // IO blocks can be taller than their nodes, because each hardware channel needs
                // its own row.
                _maxNodeCount = Math.Max(_maxNodeCount, Channels.Count);
            }

            // The pixel height is computed on read, so it has to be raised by hand whenever the
            // count changes.
            RaisePropertyChanged("NodesAndBarsHeight_Pixels");
        }


        public string GetBlockWindowDetails(Windows.Property.BaseProperty_VM basePropertyVM)
        {
            string windowPath = string.Empty;
            // The IO path is built once in setupForIOBlock. It stays empty if that setup failed.
            if (IsIOBlock)
                windowPath = _ioBlockPath;
            else if (Type == BLOCK_TYPE.PAGING_STATION)
            {
                // Only the station's own property window gets the plain type name. Any other
                // property window on a station block gets the station name followed by the control
                // settings name.
                if (basePropertyVM is PagingStationProperty_VM)
                {
                    windowPath = TypeName;
                }
                else
                {
                    // The resource key is formed from the parent processor type, not from this
                    // block's type, so the sub-blocks below are titled "processor : settings".
                    string processorName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"),
                        BLOCK_TYPE.PAGING_STATION.ToString()));
                    string settingsName = SH.Get("String.Processing.Block_PAGING_STATION_CONTROL_Name");
                    windowPath = SH.Format("{0} : {1}", processorName, settingsName);
                }
            }
            else if (Type == BLOCK_TYPE.PAGING_STATION_LEVEL
                || Type == BLOCK_TYPE.PAGING_STATION_COMP
                || Type == BLOCK_TYPE.PAGING_STATION_PEQ)
            {
                string processorName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"),
                     BLOCK_TYPE.PAGING_STATION.ToString()));
                string settingsName = TypeName;
                windowPath = SH.Format("{0} : {1}", processorName, settingsName);
            }
            else if (Type == BLOCK_TYPE.ZONE_PROCESSOR_LEVEL
                || Type == BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE
                || Type == BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR)
            {
                string processorName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"),
                     BLOCK_TYPE.ZONE_PROCESSOR.ToString()));
                string settingsName = TypeName;
                windowPath = SH.Format("{0} : {1}", processorName, settingsName);
            }
            else if (Type == BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER
                || Type == BLOCK_TYPE.ROOM_PROCESSOR_MIXER
                || Type == BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR
                || Type == BLOCK_TYPE.ROOM_PROCESSOR_LEVEL
                || Type == BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE)
            {
                string processorName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"),
                    BLOCK_TYPE.ROOM_PROCESSOR.ToString()));
                string settingsName = TypeName;
                windowPath = SH.Format("{0} : {1}", processorName, settingsName);
            }
            else
            {
                // Non-IO blocks use the palette format key here, while TypeName uses the block
                // format key.
                windowPath = SH.Get(SH.Format(SH.Get("String.Processing.Palette_Name_Format"), Type.ToString()));
            }
            return windowPath;
        }
        #endregion

        #region Public Commands


        #endregion

        #region Public Methods
        /// <summary>
        /// Use this method to move items by as delta.  Mostly we need to ensure endpoints are updated.
        /// </summary>
        /// <param name="xDelta_PU"></param>
        /// <param name="yDelta_PU"></param>
        public override void MoveItemByDelta(double xDelta_PU, double yDelta_PU)
        {
            // If the wiring isn't currently selected, we need to update it along with the block because it'll move.
            base.MoveItemByDelta(xDelta_PU, yDelta_PU);

            // Input and output sides follow the same rule. An endpoint on a selected wire is left
            // for that wire's own move, so it is not shifted twice.
            foreach (NodeGroup_VM nodeGroupVM in Input.NodeGroups)
            {
                foreach (Node_VM nodeVM in nodeGroupVM.Nodes)
                {
                    foreach (EndPoint_VM epVM in nodeVM.EndPoints)
                    {
                        if (!epVM.ParentWireVM.IsSelected)
                            epVM.MoveEndPointByDelta_FromBlock(xDelta_PU, yDelta_PU);
                    }
                }
            }

            foreach (NodeGroup_VM nodeGroupVM in Output.NodeGroups)
            {
                foreach (Node_VM nodeVM in nodeGroupVM.Nodes)
                {
                    foreach (EndPoint_VM epVM in nodeVM.EndPoints)
                    {
                        if (!epVM.ParentWireVM.IsSelected)
                            epVM.MoveEndPointByDelta_FromBlock(xDelta_PU, yDelta_PU);
                    }
                }
            }
        }

        /// <summary>
        /// Add to the list passed in endpoints that do not have associated Wire_VM's selected.
        /// This is mostly for the ProcessingSelectManager to call when moving blocks.
        /// </summary>
        /// <param name="endPointList"></param>
        public void GetEndPointsForMove(EndPointList endPointList)
        {
            // For the Block to move, we need to know all the endpoints whose wires aren't selected.
            foreach (NodeGroup_VM nodeGroupVM in Input.NodeGroups)
            {
                // Uses the same filter as MoveItemByDelta, so the list matches what a move shifts.
                // It adds to the caller's list without clearing it, so calling it twice adds the
                // same endpoints twice.
                foreach (Node_VM nodeVM in nodeGroupVM.Nodes)
                {
                    foreach (EndPoint_VM epVM in nodeVM.EndPoints)
                    {
                        if (!epVM.ParentWireVM.IsSelected)
                            endPointList.Add(epVM.EndPoint);
                    }
                }
            }

            foreach (NodeGroup_VM nodeGroupVM in Output.NodeGroups)
            {
                foreach (Node_VM nodeVM in nodeGroupVM.Nodes)
                {
                    foreach (EndPoint_VM epVM in nodeVM.EndPoints)
                    {
                        if (!epVM.ParentWireVM.IsSelected)
                            endPointList.Add(epVM.EndPoint);
                    }
                }
            }
        }

        /// <summary>
        /// This method gets the first available node that has zero endpoints.
        /// </summary>
        public Node_VM GetFirstAvailableInputNode()
        {
            Node_VM foundNode = null;
            // Input blocks have no input side to wire into, and a block with no input nodes has
            // nothing to offer. Both cases return null.
            if (Category != BLOCK_CATEGORY.INPUT && InputNodes.Count > 0)
            {
                foreach (NodeGroup_VM nodeGroup in Input.NodeGroups)
                {
                    // Paging channel and distributed program bus groups never offer an existing
                    // node. Each group is tried for a free node first, then for its ghost node,
                    // before the next group is searched.
                    if (nodeGroup.NodeGroupType != NODE_GROUP_TYPE.PagingChannels && nodeGroup.NodeGroupType != NODE_GROUP_TYPE.DistributedProgramBusChannels)
                    {
                        foreach (Node_VM node in nodeGroup.Nodes)
                        {
                            if (node.EndPoints.Count <= 0)
                            {
                                foundNode = node;
                                break;
                            }
                        }
                    }

                    if (foundNode != null)
                        break;

                    // Distributed program bus groups offer no ghost node either. Paging channel
                    // groups still can, when they allow adding nodes.
                    if (foundNode == null && nodeGroup.NodeGroupType != NODE_GROUP_TYPE.DistributedProgramBusChannels
                        && nodeGroup.GhostNodeVM != null && nodeGroup.CanAddNodes)
                    {
                        foundNode = nodeGroup.GhostNodeVM;
                        break;
                    }
                }

                // If we couldn't find an empty Node or a ghost node, pick the first available for input.
                if (foundNode == null)
                {
                    // The last resort may return a node that already has endpoints, as long as its
                    // group has type None.
                    foreach (Node_VM node in InputNodes)
                    {
                        if (node.NodeGroupVM.NodeGroupType == NODE_GROUP_TYPE.None)
                        {
                            foundNode = node;
                            break;
                        }
                    }
                }
            }
            return foundNode;
        }

        /// <summary>
        /// This method gets the first available node that has zero endpoints.
        /// </summary>
        public Node_VM GetFirstAvailableOutputNode()
        {
            Node_VM foundNode = null;
            // Mirrors the input search, but only paging channel groups are skipped. Distributed
            // program bus groups on the output side can offer both nodes and ghost nodes.
            if (Category != BLOCK_CATEGORY.OUTPUT && OutputNodes.Count > 0)
            {
                foreach (NodeGroup_VM nodeGroup in Output.NodeGroups)
                {
                    if (nodeGroup.NodeGroupType != NODE_GROUP_TYPE.PagingChannels)
                    {
                        foreach (Node_VM node in nodeGroup.Nodes)
                        {
                            if (node.EndPoints.Count <= 0)
                            {
                                foundNode = node;
                                break;
                            }
                        }
                    }

                    if (foundNode != null)
                        break;

                    if (foundNode == null && nodeGroup.GhostNodeVM != null && nodeGroup.CanAddNodes)
                    {
                        foundNode = nodeGroup.GhostNodeVM;
                        break;
                    }
                }

                // If we couldn't find an empty Node or a ghost node, pick the first available for output.
                if (foundNode == null)
                {
                    foreach (Node_VM node in OutputNodes)
                    {
                        if (node.NodeGroupVM.NodeGroupType == NODE_GROUP_TYPE.None)
                        {
                            foundNode = node;
                            break;
                        }
                    }
                }
            }
            return foundNode;
        }
        #endregion

        #region Private Methods
        // Events when the preset collection on the model changes.
        private void Presets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updatePresetState(_block.Presets.Count, _block.ActivePreset);
        }

        // Events when the model's node groups changes.
        private void InputNodeGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset clears the flat list outright. Add and Remove are handled below, and any other
            // action is ignored.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                InputNodes.Clear();
                return;
            }

            // Nodes of an added group are appended to the end of InputNodes, whatever index the
            // group takes in Input.NodeGroups.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (NodeGroup_VM nodeGroup in e.NewItems)
                {
                    // Do an initial insert of the nodes in the new node group.
                    foreach (Node_VM node in nodeGroup.Nodes)
                    {
                        InputNodes.Add(node);
                    }
                    nodeGroup.Nodes.CollectionChanged += new NotifyCollectionChangedEventHandler(InputNodes_CollectionChanged);
                }
            }

            // Only the nodes are removed here. The handler hooked on the removed group's node
            // collection stays attached.
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (NodeGroup_VM nodeGroup in e.OldItems)
                {
                    foreach (Node_VM nodeVM in nodeGroup.Nodes)
                    {
                        InputNodes.Remove(nodeVM);
                    }
                }
            }
        }

        // Events when the model's node groups changes.
        private void OutputNodeGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                OutputNodes.Clear();
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (NodeGroup_VM nodeGroup in e.NewItems)
                {
                    // Do an initial insert of the nodes in the new node group.
                    foreach (Node_VM node in nodeGroup.Nodes)
                    {
                        OutputNodes.Add(node);
                    }
                    nodeGroup.Nodes.CollectionChanged += new NotifyCollectionChangedEventHandler(OutputNodes_CollectionChanged);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (NodeGroup_VM nodeGroup in e.OldItems)
                {
                    foreach (Node_VM nodeVM in nodeGroup.Nodes)
                    {
                        OutputNodes.Remove(nodeVM);
                    }
                }
            }
        }

        // Events when a node is added or removed from the node group.
        private void InputNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Look at the sender to figure out where to add the node.  This way of doing it isn't 'pretty', but we rely on the NodeGroups being set on Input before
            // we get updated, in order to reconstruct sync up of the internal Node_VM collection.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                // The insert position is the sum of the node counts of all groups before the
                // sender's group, plus the node's index inside that group. Example: groups with 3
                // and 2 nodes, and a node added at index 1 of the second group, gives position 3 +
                // 1 = 4. The sender's group must already contain the node when this runs.
                foreach (Node_VM node in e.NewItems)
                {
                    // Need to take the insert position both in terms of the current NodeGroup as well as the position in the NodeGroup.  This calc is not 'pretty' but it works.
                    int nodeGroupIndex = 0;
                    int nodeIndexOffset = 0;
                    foreach (NodeGroup_VM nodeGroup in Input.NodeGroups)
                    {
                        if (nodeGroup.Nodes == (sender as NodeCollection_VM))
                        {
                            nodeGroupIndex = Input.NodeGroups.IndexOf(nodeGroup);
                            break;
                        }
                        else
                        {
                            nodeIndexOffset += nodeGroup.Nodes.Count;
                        }
                    }
                    // If no group matches the sender, nodeGroupIndex stays 0 while the offset has
                    // summed every group.
                    int nodeInsertIndex = Input.NodeGroups[nodeGroupIndex].Nodes.IndexOf(node);

                    int insertPos = nodeIndexOffset + nodeInsertIndex;
                    InputNodes.Insert(insertPos, node);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (Node_VM nodeVM in e.OldItems)
                {
                    // Matched by the wrapped model Node rather than by view model reference. The
                    // break is required, because continuing a foreach after Remove throws on the
                    // next step.
                    foreach (Node_VM n in InputNodes)
                    {
                        if (n.IsMatch(nodeVM.Node))
                        {
                            InputNodes.Remove(n);
                            break;
                        }
                    }
                }
            }
        }

        // Events when a node is added or removed from the node group.
        private void OutputNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Look at the sender to figure out where to add the node.  This way of doing it isn't 'pretty', but we rely on the NodeGroups being set on Output before
            // we get updated, in order to reconstruct sync up of the internal Node_VM collection.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (Node_VM node in e.NewItems)
                {
                    // Need to take the insert position both in terms of the current NodeGroup as well as the position in the NodeGroup.  This calc is not 'pretty' but it works.
                    int nodeGroupIndex = 0;
                    int nodeIndexOffset = 0;
                    foreach (NodeGroup_VM nodeGroup in Output.NodeGroups)
                    {
                        if (nodeGroup.Nodes == (sender as NodeCollection_VM))
                        {
                            nodeGroupIndex = Output.NodeGroups.IndexOf(nodeGroup);
                            break;
                        }
                        else
                        {
                            nodeIndexOffset += nodeGroup.Nodes.Count;
                        }
                    }
                    int nodeInsertIndex = Output.NodeGroups[nodeGroupIndex].Nodes.IndexOf(node);

                    int insertPos = nodeIndexOffset + nodeInsertIndex;
                    OutputNodes.Insert(insertPos, node);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (Node_VM nodeVM in e.OldItems)
                {
                    foreach (Node_VM n in OutputNodes)
                    {
                        if (n.IsMatch(nodeVM.Node))
                        {
                            OutputNodes.Remove(n);
                            break;
                        }
                    }
                }
            }
        }

        // Events when the model is deleted.
        private void block_OnObjectDeleted(object sender)
        {
            // Clean up event listeners...
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleShowBlockProperty);
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleDragDropStateChange);

            // Removing a new delegate for the same target and method detaches the one added in
            // setupForIOBlock. Any exception from the model is swallowed.
            if (_ioChannelsNode != null && _ioChannelsNode.AudioPort != null && _ioChannelsNode.AudioPort.ParentDevice != null)
            {
                try
                {
                    _ioChannelsNode.AudioPort.ParentDevice.OnMove -= new Model.Device.MoveHandler(device_OnMove);
                }
                catch (Exception)
                { }
            }
        }

        // Events when the target device moves.
        void device_OnMove()
        {
            // The matching audio port view model is looked up again on every move. A block nested
            // inside another block never links itself to the port. This requires _ioChannelsNode
            // to be set, which only setupForIOBlock does.
            _ioAudioPortVM = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.GetMatchingAudioPortVM(_ioChannelsNode.AudioPort);
            if (_ioAudioPortVM != null && !IsBlockInBlock)
                _ioAudioPortVM.SetLinkedBlock(this);
        }

        /// <summary>
        /// This is a command property.
        /// </summary>
        public ICommand PanToBlock
        {
            get { return _panToBlockCommand ?? (_panToBlockCommand = new RelayCommand(doPanToBlock)); }
        }

        private void doPanToBlock()
        {
            ProcessingWorkspace_VM procWorkspaceVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            if (procWorkspaceVM != null)
            {
                // Centre of the block, including the bars. Example: with NodesAndBarsHeight_Pixels
                // 40 and GetGridUnits() 10, y is YPixelPos + (40 + 25) / 2 = YPixelPos + 32.5.
                double xAbsolute = this.XPixelPos + this.Width_Pixels / 2;
                double yAbsolute = (this.YPixelPos + (this.NodesAndBarsHeight_Pixels + ProcessingUtil.GetGridUnits() * 2.5) / 2);

                Point pointAbsolute = new Point(xAbsolute, yAbsolute);
                procWorkspaceVM.NavigationManagerVM.PanWS_Absolute(pointAbsolute);

                // Panning comes first, then the block becomes the current selection.
                procWorkspaceVM.SelectionManager.SelectItem(this);
            }
        }

        /// <summary>
        /// This method shows the Preset References window.
        /// </summary>
        public ICommand ShowPresets
        {
            get { return _showPresetsCommand ?? (_showPresetsCommand = new RelayCommand(doShowPresets, canShowPresets)); }
        }

        private void doShowPresets()
        {
            try
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowPresetReferencesWindow.Execute(
                    new PresetReferencesProperty_VM(this));
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "ShowPresetReferencesWindow", "", ex, OOPS.VIEW_MODEL);
            }
        }

        private bool canShowPresets()
        {
            // The command is always enabled.
            return true;
        }

        /// <summary>
        /// Removes a cascade input port from the block
        /// </summary>
        public ICommand RemoveCascadeInput
        {
            get { return _removeCascadeInput ?? (_removeCascadeInput = new RelayCommand<NodeGroup_VM>(doRemoveCascadeInput, canRemoveCascadeInput)); }
        }

        private void doRemoveCascadeInput(NodeGroup_VM nodeGroupVM)
        {
            // Only automixer blocks act on this. canRemoveCascadeInput already disables the
            // command for all other blocks.
            if (_block is IAutomixerBlock)
                (_block as IAutomixerBlock).RemoveCascadeInput(nodeGroupVM.NodeGroup);
        }

        private bool canRemoveCascadeInput(NodeGroup_VM nodeGroupVM)
        {
            if (_block is IAutomixerBlock)
                return true;

            return false;
        }

        private void handleShowBlockProperty(MessagingPayload payload)
        {
            // Every Block_VM receives this message, and only the one wrapping the payload's block
            // opens its property window.
            Block block = payload.Parameter as Block;
            if (block == _block)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowBlockProperties.Execute(PropertyVM);
        }

        // This method calcs the number of nodes.
        private int getNodeCount(NodeGroupList_VM nodeGroupList)
        {
            int count = 0;
            foreach (NodeGroup_VM nodeGroup in nodeGroupList.NodeGroups)
            {
                // Distributed program bus and cascade automixer groups take one row each, whatever
                // their node count. Other groups take one row per node, plus one for the ghost
                // node while they can add nodes. An automixer that can still take a cascade input
                // adds a further row. Example: a 4-node group that can add nodes, a cascade group
                // and that spare cascade row give 4 + 1 + 1 + 1 = 7.
                if (nodeGroup.NodeGroupType == NODE_GROUP_TYPE.DistributedProgramBusChannels)
                {
                    count++;
                }
                else if (nodeGroup.NodeGroupType == NODE_GROUP_TYPE.CascadeAutoMixer)
                {
                    count++;
                }
                else
                {
                    count += nodeGroup.Nodes.Count;
                    if (nodeGroup.CanAddNodes)
                    {
                        count++;
                    }
                }
            }

            if (_block is IAutomixerBlock && (_block as IAutomixerBlock).CanAddCascadeInput)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// This method populates the local input and output node collections.
        /// </summary>
        private void populateNodes()
        {
            // The group collections are hooked before the nodes are copied, so groups added later
            // are still picked up.
            Input.NodeGroups.CollectionChanged += new NotifyCollectionChangedEventHandler(InputNodeGroups_CollectionChanged);
            Output.NodeGroups.CollectionChanged += new NotifyCollectionChangedEventHandler(OutputNodeGroups_CollectionChanged);
            foreach (NodeGroup_VM nodeGroup in Input.NodeGroups)
            {
                // Paging channel groups are left out of the flat lists, and changes to their nodes
                // are not tracked.
                if (nodeGroup.NodeGroupType != NODE_GROUP_TYPE.PagingChannels)
                {
                    foreach (Node_VM node in nodeGroup.Nodes)
                    {
                        InputNodes.Add(node);
                    }
                    nodeGroup.Nodes.CollectionChanged += new NotifyCollectionChangedEventHandler(InputNodes_CollectionChanged);
                }
            }
            foreach (NodeGroup_VM nodeGroup in Output.NodeGroups)
            {
                if (nodeGroup.NodeGroupType != NODE_GROUP_TYPE.PagingChannels)
                {
                    foreach (Node_VM node in nodeGroup.Nodes)
                    {
                        OutputNodes.Add(node);
                    }
                    nodeGroup.Nodes.CollectionChanged += new NotifyCollectionChangedEventHandler(OutputNodes_CollectionChanged);
                }
            }
        }

        /// <summary>
        /// This method does some special init for things if it is an IO block.
        /// </summary>
        private void setupForIOBlock()
        {
            if (IsIOBlock)
            {
                try
                {
                    // The channels node is the first node of the first group on the IO side. An
                    // empty group throws here, the catch below swallows it, and _ioBlockPath then
                    // stays empty.
                    _ioChannelsNode = (Category == BLOCK_CATEGORY.INPUT) ? _block.InputNodeGroups[0][0] : _block.OutputNodeGroups[0][0];
                    if (_ioChannelsNode.AudioPort.ParentDevice != null)
                    {
                        // Called once before subscribing, so the port link and Channels are set
                        // right away instead of waiting for the first move.
                        device_OnMove();
                        _ioChannelsNode.AudioPort.ParentDevice.OnMove += new Model.Device.MoveHandler(device_OnMove);
                    }

                    if (Type == BLOCK_TYPE.FIXED_ANALOG_INPUT || Type == BLOCK_TYPE.FIXED_ANALOG_OUTPUT)
                    {
                        // Fixed analog blocks use the HAL1 model name as the path prefix. All
                        // other IO blocks take the path of the matched device window.
                        _ioBlockPath = DEVICE_MODEL.HAL1.ToString();
                    }
                    else
                    {
                        _ioDeviceVM = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.GetMatchingDeviceVM(_ioChannelsNode.AudioPort.ParentDevice);
                        if (_ioDeviceVM != null)
                        {
                            _ioBlockPath = _ioDeviceVM.PortVM.GetDeviceWindowPath();
                        }
                    }
                    // The final path is "prefix : block name". The prefix may be empty when no
                    // device view model was matched.
                    string blockName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), Type.ToString()));
                    _ioBlockPath = SH.Format("{0} : {1}", _ioBlockPath, blockName);
                }
                catch (Exception)
                { }
            }
        }

        private void updatePresetState(int presetsCount, Preset activePreset)
        {
            // Base Minimum, Anything higher is extra.
            int expectedMinCount = 1;

            // ProcProgBus's and Meter's have no Presets, so when they are in the palette, we have to show
            // '-' instead of the Presets Button, the property button.
            // ProcProgBus's and Meter's being inside a block will always be at 0 since the above case can't apply inside a block.
            if (IsBlockInBlock && Type != BLOCK_TYPE.ROOM_PROCESSOR)
                expectedMinCount = 0;

            // Example on the workspace: 1 preset gives NOT_STORED. 2 presets with an active preset
            // whose ID is not 1 and which is not room control give STORED_ACTIVE. Otherwise the
            // result is STORED_NOTACTIVE. Inside a block (except ROOM_PROCESSOR) the threshold is
            // 0, so a single preset already counts as stored.
            if (presetsCount <= expectedMinCount)
            {
                PresetState = PRESET_STATE.NOT_STORED;
            }
            else
            {
                if (activePreset != null && activePreset.PresetID != 1 && !activePreset.IsRoomControl)
                    PresetState = PRESET_STATE.STORED_ACTIVE;
                else
                    PresetState = PRESET_STATE.STORED_NOTACTIVE;
            }
        }

        private void updateTypeName()
        {
            RaisePropertyChanged("TypeName");
        }

        private void handleDragDropStateChange(MessagingPayload payload)
        {
            // StartDrag sends a BlockList and EndDrag sends null, and both reset the highlight.
            // Only an audio port that can become a cascade input lights the block as a valid
            // target.
            AudioPort_VM apVM = payload.Parameter as AudioPort_VM;

            if (apVM != null && apVM.CanAddAsCascadeInput)
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            else 
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
        }


        #region Drag and Drop Methods

        /// <summary>
        /// Method for the drag sources
        /// </summary>
        /// <param name="dragSourceInfo"></param>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            dragSourceInfo.Operation = BridaNix.DnD.DragDropOp.Move;
            dragSourceInfo.CursorType = ElsalixCursorType.DND_MoveBlocks;

            // Drop targets tell sources apart by this name. Drop only reacts to
            // "ProcessingPalette_IOBlocks".
            dragSourceInfo.Name = "Block";
            BlockList blockList = new BlockList();

            // The drag carries every selected block, not just the one under the pointer.
            SelectionList selectedItems = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.CurrentSelection;

            foreach (BaseProcessingItem_VM item in selectedItems)
            {
                if (item is Block_VM)
                    blockList.Add((item as Block_VM).Block);
            }

            dragSourceInfo.Data = blockList;

            IsPresetDragInProgress = true;
            // Broadcast to every block, so all highlights return to NORMAL while blocks are being
            // moved.
            VMLocator.MainStatic.UIMessenger.Send(new MessagingPayload() { Parameter = blockList }, "Drag Drop State Change");
        }

        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            IsPresetDragInProgress = false;
            VMLocator.MainStatic.UIMessenger.Send(new MessagingPayload() { Parameter = null }, "Drag Drop State Change");
        }

        /// <summary>
        /// Drag and Drop Implementation
        /// </summary>
        /// <param name="dropInfo"></param>
        public virtual void DragOver(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null)
                return;


            // The first DragOver turns a valid target into the hovered state, and DragLeave turns
            // it back.
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID)
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER;

            // Copy is chosen only for a cascade-capable audio port dragged from the IO palette
            // onto an automixer. Every other case is a Move.
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                // Check if the AutomixerBlock_VM can handle the item in question.
                if (string.Compare(dropInfo.DragSourceInfo.Name, "ProcessingPalette_IOBlocks") == 0 
                    && _block is IAutomixerBlock && (dropInfo.DragSourceInfo.Data as AudioPort_VM).CanAddAsCascadeInput)
                {
                    dropInfo.DragSourceInfo.Operation = DragDropOp.Copy;
                }
                else
                {
                    dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
                }
            }
            else
            {
                dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
            }
        }

        public virtual void Drop(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null)
                return;

            // Check if the AutomixerBlock_VM can handle the item in question.
            if (string.Compare(dropInfo.DragSourceInfo.Name, "ProcessingPalette_IOBlocks") == 0 
                && _block is IAutomixerBlock && (dropInfo.DragSourceInfo.Data as AudioPort_VM).CanAddAsCascadeInput)
            {
                // Any exception from the port lookup or from AddCascadeInput is caught and
                // ignored, so the drop then has no effect that the user is told about.
                try
                {
                    // The dropped audio port.
                    AudioPort droppedAP = (dropInfo.DragSourceInfo.Data as AudioPort_VM).AudioPort;

                    // Input port on the Automixer.
                    AudioPort polyInputPort = droppedAP.ParentDevice.AudioPorts[1];

                    (_block as IAutomixerBlock).AddCascadeInput(droppedAP, polyInputPort);
                }
                catch (Exception)
                { }
            }
        }

        public virtual void DragLeave(DropTargetInfo dropInfo)
        {
            // A drop target that was valid before the hover stays highlighted as valid after the
            // pointer leaves.
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
        }

        #endregion

        #endregion

        #region Public Properties
        public Block Block
        {
            get { return _block; }
        }

        /// <summary>
        /// Gets inputs
        /// </summary>
        public NodeGroupList_VM Input
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets outputs
        /// </summary>
        public NodeGroupList_VM Output
        {
            get;
            private set;
        }

        /// <summary>
        /// This property collects all the nodes on the input side of the block.
        /// </summary>
        public ObservableCollection<Node_VM> InputNodes
        {
            get;
            private set;
        }

        /// <summary>
        /// This property collects all the nodes on the output side of the block.
        /// </summary>
        public ObservableCollection<Node_VM> OutputNodes
        {
            get;
            private set;
        }

        /// <summary>
        /// This property collects all of the Analog Input/Outputs AudioChannels.
        /// </summary>
        public ObservableCollection<AudioChannel_VM> Channels
        {
            get
            {
                // Null unless setupForIOBlock or a device move matched an audio port view model.
                // UpdateMaxNodeCount then ignores it.
                if (_ioAudioPortVM != null)
                    return _ioAudioPortVM.AudioChannelVMs;

                return null;
            }
        }

        /// <summary>
        /// This is the collection of Block VM's inside this Block VM.
        /// This is used to align lines drawn off parent block.  This is currently only used for the IO blocks
        /// since their line will line up with the children.  This is basically a virtual list of nodes.
        /// </summary>
        public ObservableCollection<Block_VM> ChildBlockVMs
        {
            // Set only by the model constructor, so it is null for blocks built without a model.
            get;
            private set;
        }

        public Collection_VM<PagingZone> PagingZoneFlagVMs
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicator if this block is an IO block.
        /// </summary>
        public bool IsIOBlock
        {
            get { return (Category == BLOCK_CATEGORY.INPUT || Category == BLOCK_CATEGORY.OUTPUT); }
        }

        public Name_VM NameVM
        {
            get;
            set;
        }

        public Name_VM PagingStationNameVM
        {
            get;
            set;
        }

        public bool IsPagingStation
        {
            get { return _block is IPagingStationBlock; }
        }

        public bool IsPagingZone
        {
            get { return _block is IPagingZoneBlock; }
        }

        /// <summary>
        /// Gets/Sets whether the model is fully loaded or not. 
        /// Used to set values that aren't setup yet in the constructor, but rely on data from the model.
        /// </summary>
        public bool ModelIsFullyLoaded
        {
            get { return _modelIsFullyLoaded; }
            set
            {
                // A one-way latch. Setting false, or true a second time, does nothing. The first
                // true applies the last width stored while loading.
                if (!_modelIsFullyLoaded)
                {
                    if (value)
                    {
                        _modelIsFullyLoaded = value;
                        // When the data is loaded, we need to update the width.
                        Width = _storeWidthChangesPreModelLoad;
                    }
                }
            }
        }

        /// <summary>
        /// The property held for this block.
        /// </summary>
        public BaseDSPBlockProperty_VM PropertyVM
        {
            get { return _propertyVM; }
            set
            {
                _propertyVM = value;
                RaisePropertyChanged("PropertyVM");
            }
        }

        /// <summary>
        /// This is the category of the block.
        /// </summary>
        public BLOCK_CATEGORY Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged("Category");
            }
        }

        /// <summary>
        /// This is the type of the block.
        /// </summary>
        public BLOCK_TYPE Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// Indicator whether this is a block in a block.
        /// </summary>
        public virtual bool IsBlockInBlock
        {
            get
            {
                // A view model without a model counts as nested, which also lowers the preset
                // threshold in updatePresetState.
                if (_block == null)
                    return true;

                return _block.Workspace == false;
            }
        }

        /// <summary>
        /// Gets/Sets whether the block has properties or not.
        /// </summary>
        public bool HasProperties
        {
            get { return _hasProperties; }
            set
            {
                _hasProperties = value;
                RaisePropertyChanged("HasProperties");
            }
        }

        /// <summary>
        /// Gets/Sets whether the block has Preset properties or not.
        /// </summary>
        public bool HasPresetProperties
        {
            get { return _hasPresetProperties; }
            set
            {
                _hasPresetProperties = value;
                RaisePropertyChanged("HasPresetProperties");
            }
        }

        public bool IsCascasdeInputDragInProgress
        {
            get { return _isCascasdeInputDragInProgress; }
            set
            {
                _isCascasdeInputDragInProgress = value;
                RaisePropertyChanged("IsCascasdeInputDragInProgress");
            }
        }

        /// <summary>
        /// This is a proper viewing label for the type of block.
        /// </summary>
        public string TypeName
        {
            get
            {
                // Recomputed on every read, overwriting _typeName, so the getter always returns
                // the computed name.
                if (IsIOBlock)
                {
                    string processorName = string.Empty;
                    string blockName = string.Empty;
                    if (Type == BLOCK_TYPE.FIXED_ANALOG_INPUT || Type == BLOCK_TYPE.FIXED_ANALOG_OUTPUT)
                    {
                        processorName = DEVICE_MODEL.HAL1.ToString();
                    }
                    else
                    {
                        // The name is empty when no device view model was matched for the IO port.
                        processorName = _ioDeviceVM != null ? _ioDeviceVM.NameVM.Name : string.Empty;
                    }
                    blockName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), Type.ToString()));
                    _typeName = SH.Format("{0} : {1}", processorName, blockName);
                }
                else
                {
                    _typeName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), Type.ToString()));
                }
                return _typeName;
            }
            set
            {
                _typeName = value;
                RaisePropertyChanged("TypeName");
            }
        }

        /// <summary>
        /// Gets/Sets the state of the block wrt the Preset loaded or not.
        /// </summary>
        public PRESET_STATE PresetState
        {
            get { return _presetState; }
            set
            {
                // Notifies only on a real change, so repeated updatePresetState calls with the
                // same result stay silent.
                if (value != _presetState)
                {
                    _presetState = value;
                    RaisePropertyChanged("PresetState");
                }
            }
        }

        /// <summary>
        /// Gets/Sets the width of the block in GridUnits.
        /// </summary>
        public int Width
        {
            get { return _width; }
            set
            {
                // Before the model is loaded, a new value is only remembered. _width stays put and
                // nothing is raised. Example: _width 0 and Width = 12 during load store 12;
                // setting ModelIsFullyLoaded to true then applies 12 and writes it to the model if
                // that differs. A value equal to the current _width is not remembered at all.
                if (value != _width)
                {
                    _storeWidthChangesPreModelLoad = value;

                    if (ModelIsFullyLoaded)
                    {
                        _width = value;

                        // Only update the model if we aren't loading. 
                        // This is because if we are loading, then the messing with the model is just going to set the values, causing
                        // looped updates or screwed up values.
                        if (_block != null && _width != _block.Width)
                        {
                            // Save changes back to the model.
                            _block.Width = _width;
                        }

                        RaisePropertyChanged("Width");
                        RaisePropertyChanged("Width_Pixels");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Width in GridUnits.
        /// </summary>
        public int Width_GridUnits
        {
            get { return Width; }
        }

        /// <summary>
        /// Gets the height in GridUnits.
        /// </summary>
        public int Height_GridUnits
        {
            // Node rows plus 3 grid units for the block's own bars. Example: 6 rows give 9.
            get { return _maxNodeCount + 3; }
        }

        /// <summary>
        /// Calculate the Width of the Block based on our set width in grid units.
        /// </summary>
        public double Width_Pixels
        {
            // Uses _width, so it stays at the pre-load width until ModelIsFullyLoaded is set.
            get { return ProcessingUtil.GridUnitsToPixels(_width); }
        }

        /// <summary>
        /// Calculate the Nodes Height of the Block based on our set number of nodes in grid units.
        /// </summary>
        public double NodesAndBarsHeight_Pixels
        {
            get
            {
                double adjustedHeight = ProcessingUtil.GridUnitsToPixels(_maxNodeCount);
                return adjustedHeight;
            }
        }

        /// <summary>
        /// This is the current state of the Block.
        /// </summary>
        public BLOCK_STATE State
        {
            get { return _state; }
            set
            {
                _state = value;
                RaisePropertyChanged("State");
            }
        }

        /// <summary>
        /// Track if a preset is being dragged from or to the block.
        /// </summary>
        public bool IsPresetDragInProgress
        {
            get { return _isPresetDragInProgress; }
            set
            {
                _isPresetDragInProgress = value;
                RaisePropertyChanged("IsPresetDragInProgress");
            }
        }

        /// <summary>
        /// Gets and sets whether the automixer can still be linked with another automixer
        /// cascade port. TRUE = yes it can link; FALSE = no it can't - can't link anymore 
        /// with another automixer.
        /// </summary>
        public bool CanAddCascadeAutoMixers
        {
            get { return _canAddCascadeAutoMixers; }
            set 
            {
                _canAddCascadeAutoMixers = value;
                RaisePropertyChanged("CanAddCascadeAutoMixers");
            }
        }
        #endregion

        #region Enums

        #endregion

        #region Events
        #endregion

        #region Properties

        #region DragDrop
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;

        /// <summary>
        /// This property is used for highlighting the Block as a visual cue if a
        /// droppable block is currently being dragged.
        /// </summary>
        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get { return _dndHighlightState; }
            set
            {
                if (value != _dndHighlightState)
                {
                    // Set the internal variable to know highlight state has been cleared.
                    _dndHighlightState = value;

                    RaisePropertyChanged("DnDHighlightState");

                    // Both valid and hover mean a cascade input drag is in progress. Any other
                    // state ends it.
                    if (_dndHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID
                        || _dndHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
                    {
                        IsCascasdeInputDragInProgress = true;
                    }
                    else
                    {
                        IsCascasdeInputDragInProgress = false;
                    }
                }
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
