/*
 * Presents one model node of a processing block to the workspace UI and keeps the two in step. A
 * model-backed instance mirrors the node's name in both directions. It rebuilds its EndPoints list
 * from the node's endpoint collection, looking each endpoint's view model up in the shared
 * processing workspace and pointing it back at this node. A null node gives a ghost, and the
 * index-based constructor gives an unwired placeholder named by position. The public methods pass
 * add and delete requests to the model, refresh command availability, and decide which wire
 * endpoints move together when one is dragged.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    public class Node_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Registration that copies the model's Name into this view model on each change; it is
        /// created only when a model node is given.
        /// </summary>
        private PropertyObserver<Model.Node> _observer;
        private Model.Node _node;
        private NodeGroup_VM _nodeGroupVM;
        private string _name = String.Empty;
        private bool _noWiring;
        /// <summary>
        /// Stays INTERNAL for ghosts and placeholders; only the constructor given a real node sets
        /// INPUT or OUTPUT.
        /// </summary>
        private INTERNAL_NODE_TYPE _internalNodeType = INTERNAL_NODE_TYPE.INTERNAL;
        private bool _isWiringSourceTarget;
        private bool _canRemoveNode;
        private bool _isMuted;
        private bool _isBypassed;
        private bool _isGhost;
        private UI_DND_HIGHLIGHT_STATE _uiDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;

        #region Constructor/Destructor
        /// <summary>
        /// nodeGroupVM must not be null, because its BlockVM is read at once. node may be null,
        /// which yields a ghost with no EndPoints collection and no name observer.
        /// </summary>
        public Node_VM(bool isInput, Model.Node node, NodeGroup_VM nodeGroupVM)
        {
            _node = node;
            _nodeGroupVM = nodeGroupVM;

            // Nodes of a block nested inside another block cannot be wired.
            if (_nodeGroupVM.BlockVM.IsBlockInBlock == true)
            {
                _noWiring = true;
            }
            else
            {
                _noWiring = false;
            }

            //Assign internal node type
            _internalNodeType = INTERNAL_NODE_TYPE.INTERNAL;
            if (isInput == true)
            {
                Direction = CHANNEL_DIRECTION.INPUT;
            }
            else
            {
                Direction = CHANNEL_DIRECTION.OUTPUT;
            }

            if (_node != null)
            {
                Name = _node.Name;
                _observer = new PropertyObserver<Model.Node>(_node).RegisterHandler(n => n.Name, n => { this.Name = n.Name; });

                // The list is created before it is populated and before the model event is
                // subscribed, so the handler never meets a null list; ghosts never get one.
                EndPoints = new ObservableCollection<EndPoint_VM>();
                populateEndPoints();
                // Later adds, removes and resets on the model's endpoint list arrive through
                // endPoints_CollectionChanged.
                _node.EndPoints.CollectionChanged += new NotifyCollectionChangedEventHandler(endPoints_CollectionChanged);

                if (isInput == true)
                {
                    _internalNodeType = INTERNAL_NODE_TYPE.INPUT;
                }
                else
                {
                    _internalNodeType = INTERNAL_NODE_TYPE.OUTPUT;
                }
            }
            else
            {
                IsGhost = true;
            }
            
            IsWiringSourceTarget = false;

            IsMuted = false;
            IsBypassed = false;

            CanRemoveNode = false;

            // When the node's type ID is 11, the name editor is bound to the node's AudioPort
            // instead of the node itself; a ghost takes the else branch with a null node.
            if ((_node != null) && (_node.NodeTypeID == 11))
            {
                NameVM = new Name_VM(_node.AudioPort);
            }
            else
            {
                NameVM = new Name_VM(_node);
            }
        }

        /// <summary>
        /// Builds a placeholder with no model node: wiring is off and the label is one-based, so
        /// input index 0 reads "Input 1". EndPoints is left null, which IsNodeConnected reports as
        /// not connected.
        /// </summary>
        public Node_VM(bool isInput, int index, NodeGroup_VM nodeGroupVM)
        {
            _nodeGroupVM = nodeGroupVM;

            IsGhost = false;
            IsWiringSourceTarget = false;

            IsMuted = false;
            IsBypassed = false;

            CanRemoveNode = false;

            _noWiring = true;
            _internalNodeType = INTERNAL_NODE_TYPE.INTERNAL;

            this.NameVM = new Name_VM(null);
            if (isInput == true)
            {
                this.Direction = CHANNEL_DIRECTION.INPUT;
                this.NameVM.Name = "Input " + (index + 1).ToString();
            }
            else
            {
                this.Direction = CHANNEL_DIRECTION.OUTPUT;
                this.NameVM.Name = "Output " + (index + 1).ToString();
            }
        }
        #endregion //Constructor/Destructor

        #region Properties
        public CHANNEL_DIRECTION Direction { get; set; }

        public double NodeX { get { return _node.X; } }

        public double NodeY { get { return _node.Y; } }

        public Name_VM NameVM { get; set; }

        public ObservableCollection<EndPoint_VM> EndPoints { get; private set; }

        /// <summary>
        /// The setter writes back to the model only when the model's name differs, so a value that
        /// arrived from the model through the observer stops here instead of echoing back.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");

                    if (_node != null && _name != _node.Name)
                    {
                        _node.Name = _name;
                    }
                }
            }
        }

        public bool NoWiring { get { return _noWiring; } }

        public INTERNAL_NODE_TYPE InternalNodeType { get { return _internalNodeType; } }

        public bool IsWiringSourceTarget
        {
            get
            {
                return _isWiringSourceTarget;
            }
            set
            {
                if (value != _isWiringSourceTarget)
                {
                    _isWiringSourceTarget = value;
                    RaisePropertyChanged("IsWiringSourceTarget");
                }
            }
        }

        public bool CanRemoveNode
        {
            get
            {
                return _canRemoveNode;
            }
            set
            {
                if (value != _canRemoveNode)
                {
                    _canRemoveNode = value;
                    RaisePropertyChanged("CanRemoveNode");
                }
            }
        }

        public bool IsMuted
        {
            get
            {
                return _isMuted;
            }
            set
            {
                if (value != _isMuted)
                {
                    _isMuted = value;
                    RaisePropertyChanged("IsMuted");
                }
            }
        }

        public bool IsBypassed
        {
            get
            {
                return _isBypassed;
            }
            set
            {
                if (value != _isBypassed)
                {
                    _isBypassed = value;
                    RaisePropertyChanged("IsBypassed");
                }
            }
        }

        public bool IsGhost
        {
            get
            {
                return _isGhost;
            }
            set
            {
                if (value != _isGhost)
                {
                    _isGhost = value;
                    RaisePropertyChanged("IsGhost");
                }
            }
        }

        /// <summary>
        /// True only for a model-backed output node, the only kind whose internal type is OUTPUT,
        /// whose block view model is a BaseRoomBlock_VM.
        /// </summary>
        public bool IsRoomCombineOutput
        {
            get
            {
                Block_VM blockVM = _nodeGroupVM.BlockVM;

                if (blockVM is BaseRoomBlock_VM && _internalNodeType == INTERNAL_NODE_TYPE.OUTPUT)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Computed on each read; the collection handler raises its change notification after every
        /// model endpoint change.
        /// </summary>
        public bool IsNodeConnected { get { return EndPoints != null && EndPoints.Count > 0 ? true : false; } }

        /// <summary>
        /// Unlike the other properties, this setter raises a change notification even when the
        /// value is unchanged.
        /// </summary>
        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState 
        { 
            get 
            { 
                return _uiDnDHighlightState; 
            } 
            set 
            {                
                _uiDnDHighlightState = value;                
                RaisePropertyChanged("UIDnDHighlightState");
            } 
        } 

        #endregion //Properties

        #region Event Handlers
        /// <summary>
        /// Mirrors the model's endpoint list into EndPoints. A reset clears the mirror outright,
        /// and adds and removes are handled item by item. Other actions such as Replace or Move
        /// change nothing but still raise IsNodeConnected.
        /// </summary>
        void endPoints_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                EndPoints.Clear();
            }
            else
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                {
                    foreach (Model.EndPoint endPoint in e.NewItems)
                    {
                        addEndPoint(endPoint);
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    foreach (Model.EndPoint endPoint in e.OldItems)
                    {
                        removeEndPoint(endPoint);
                    }
                }
            }
            RaisePropertyChanged("IsNodeConnected");
        }
        #endregion //Event Handlers

        #region Private Functions
        /// <summary>
        /// Called once at construction to bring in the endpoints the node already has.
        /// </summary>
        void populateEndPoints()
        {
            foreach (Model.EndPoint endPoint in _node.EndPoints)
            {
                addEndPoint(endPoint);
            }
        }

        /// <summary>
        /// Endpoints with no matching view model in the workspace are skipped, so EndPoints can
        /// hold fewer items than the model list.
        /// </summary>
        void addEndPoint(Model.EndPoint endPoint)
        {
            EndPoint_VM endPointVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.GetMatchingEndPoint(endPoint);

            if (endPointVM != null)
            {
                endPointVM.ConnectedNodeVM = this;
                EndPoints.Add(endPointVM);
            }
        }

        /// <summary>
        /// Only the first matching view model is detached and removed. The break is needed because
        /// removing from a collection while enumerating it makes the next iteration throw.
        /// </summary>
        void removeEndPoint(Model.EndPoint endPoint)
        {
            foreach (EndPoint_VM endPointVM in EndPoints)
            {
                if (endPointVM.IsMatch(endPoint))
                {
                    endPointVM.ConnectedNodeVM = null;
                    EndPoints.Remove(endPointVM);
                    break;
                }
            }
        }
        #endregion //Private Functions

        #region Public Functions

        /// <summary>
        /// Compares by reference, so a ghost matches only null.
        /// </summary>
        public bool IsMatch(Model.Node node)
        {
            if (_node != node)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks the model node group to create a node. On success it writes that node's grid X and
        /// Y into newNodeLocation_PU, each converted to pixels and offset by
        /// ProcessingUtil.GetGridUnits_Half(). The point is left untouched and false is returned
        /// when there is no group, when the model returns null, or when an exception is logged
        /// through GH.Oops.
        /// </summary>
        public bool AddNode(ref System.Windows.Point newNodeLocation_PU)
        {
            const String clss = "Model";
            const String cmpnt = "NodeGroup";
            const String mthd = "AddNode";
            const String obj = "";
            const OOPS logFlag = OOPS.MANAGER | OOPS.UI;
            bool addNodeSuccess = false;

            try
            {
                if (_nodeGroupVM != null)
                {
                    Elsalix.Rooster.Model.Node newNode = _nodeGroupVM.NodeGroup.AddNode();
                    if (newNode != null)
                    {
                        newNodeLocation_PU.X = ProcessingUtil.GridUnitsToPixels(newNode.X) + ProcessingUtil.GetGridUnits_Half();
                        newNodeLocation_PU.Y = ProcessingUtil.GridUnitsToPixels(newNode.Y) + ProcessingUtil.GetGridUnits_Half();

                        addNodeSuccess = true;
                        // Command availability is refreshed only after a node was actually added.
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
                    }
                }
            }
            catch (Exception oops)
            {
                GH.Oops(clss, cmpnt, mthd, obj, oops, logFlag);
            }

            return addNodeSuccess;
        }

        /// <summary>
        /// Deletes the model node, and does nothing for a ghost or placeholder. Exceptions are
        /// logged, not rethrown.
        /// </summary>
        public void RemoveNode()
        {
            const String clss = "Model";
            const String cmpnt = "Node";
            const String mthd = "Delete";
            const String obj = "";
            const OOPS logFlag = OOPS.MANAGER | OOPS.UI;

            try
            {
                if (_node != null)
                {
                    _node.Delete();
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
                }
            }
            catch (Exception oops)
            {
                GH.Oops(clss, cmpnt, mthd, obj, oops, logFlag);
            }
        }

        public Model.Node Node { get { return _node; } }

        public NodeGroup_VM NodeGroupVM { get { return _nodeGroupVM; } }

        /// <summary>
        /// Clears endPointsForMovement and fills it with the endpoints that move along with the
        /// dragged one. If some of this node's wires are selected, only their endpoints are taken,
        /// and the result tells whether the thumb's endpoint is among them. For example, with three
        /// endpoints, only wire B selected and the thumb on A, the list holds B's endpoint and
        /// false is returned. If none are selected, every endpoint is taken and true is returned.
        /// With no endpoints, the list stays empty and false is returned.
        /// </summary>
        public bool GetEndPointsForMovement(List<EndPoint_VM> endPointsForMovement, EndPoint_VM endPointWithThumb)
        {
            bool thumbFound = false;
            endPointsForMovement.Clear();

            if (EndPoints.Count >= 1)
            {
                foreach (EndPoint_VM endPointVM in EndPoints)
                {                    
                    if (endPointVM.ParentWireVM.IsSelected == true)
                    {
                        endPointsForMovement.Add(endPointVM);
                        if (endPointVM == endPointWithThumb)
                        {
                            thumbFound = true;
                        }
                    }
                }

                if (endPointsForMovement.Count == 0)
                {
                    // Clears the whole workspace selection, not just this node's wires, before
                    // selecting every wire of this node.
                    ProcessingWorkspace_VM pw_VM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
                    pw_VM.SelectionManager.DeselectAll();
                    
                    foreach (EndPoint_VM endPointVM in EndPoints)
                    {
                        endPointsForMovement.Add(endPointVM);
                        pw_VM.SelectionManager.AddToSelection(endPointVM.ParentWireVM, true);
                    }

                    thumbFound = true;
                }
            }

            return thumbFound;
        }
        #endregion //Public Functions
    }
}
