/*
 * View model for one end of a wire in the processing workspace: it holds the point's pixel
 * position and turns it into margins for the node and thumb visuals. A drag runs in a fixed order:
 * StartMovingEndPoint builds the list of end points that travel together, MoveEndPointToPoint
 * shifts every entry by the pointer delta, and StopMovingEndPoint hands the total delta to the
 * workspace model. During the drag it shares state through the static workspace view model: wiring
 * start and end nodes, wire mode and selection.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Utility;
using System.Collections.Generic;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// Pairs a model end point with its parent wire and, when attached, the node view model it
    /// connects to.
    /// </summary>
    public class EndPoint_VM : ViewModelBase
    {
        private Elsalix.Rooster.Model.EndPoint     _endPoint;

        private Wire_VM _parentWireVM;
        private Node_VM _connectedNodeVM;

        /// <summary>
        /// Holds the value returned by the connected node when it fills the movement list, or true
        /// when this end point moves alone.
        /// </summary>
        private bool            _isEndPointWithThumbInList;
        /// <summary>
        /// Pixel position of the first movement entry when the drag began; StopMovingEndPoint
        /// measures the total drag delta from it.
        /// </summary>
        private double          _endPointStartX_PU;
        private double          _endPointStartY_PU;
        
        /// <summary>
        /// End points moved together during a drag. Index 0 is the reference entry, so
        /// StartMovingEndPoint must run before the other drag methods.
        /// </summary>
        private List<EndPoint_VM> _movementEndPoints;

        private double _xPixelPos;
        private double _yPixelPos;
        private bool _isDragging;
        private bool _isConnected;

        private double      _gridUnits          = ProcessingUtil.GetGridUnits();
        private double      _gridUnits_Half      = ProcessingUtil.GetGridUnits_Half();
        private double      _gridUnits_Scaled   = ProcessingUtil.GetScaledGridUnits();

        /// <summary>
        /// Thickness is a value type, so the position setters change Left and Top on these fields
        /// directly, and the getters return the updated copies.
        /// </summary>
        private Thickness _nodeMargin = new Thickness(0, 0, 0, 0);
        private Thickness _nodeThumbMargin = new Thickness(0, 0, 0, 0);

        /// <summary>
        /// The connected node starts as null; whatever attaches the end point to a node sets
        /// ConnectedNodeVM later.
        /// </summary>
        public EndPoint_VM(Elsalix.Rooster.Model.EndPoint endPoint, Wire_VM parentWireVM)
        {
            _endPoint = endPoint;
            _parentWireVM = parentWireVM;
            _connectedNodeVM = null;
            _movementEndPoints = new List<EndPoint_VM>();
        }


        #region Interface

        /// <summary>
        /// Reference comparison: only the exact model instance wrapped here matches.
        /// </summary>
        public bool IsMatch(Elsalix.Rooster.Model.EndPoint endPoint)
        {
            if (_endPoint != endPoint) return false;
            return true;
        }

        #endregion


        #region Drag

        /// <summary>
        /// When the end point is attached to a node, it moves as part of the group that node
        /// supplies. Otherwise it moves alone and its wire becomes selected.
        /// </summary>
        public void StartMovingEndPoint()
        {
            if (IsConnected && _connectedNodeVM != null)
            {
                _movementEndPoints.Clear();
                // The list is cleared first so end points from an earlier drag do not move again.
                _isEndPointWithThumbInList = _connectedNodeVM.GetEndPointsForMovement(_movementEndPoints, this);

                // The wiring start node is the node at the other end of the parent wire: end point
                // 1's node if it differs from this one, otherwise end point 2's.
                if (ParentWireVM.EndPoint1VM.ConnectedNodeVM !=_connectedNodeVM)
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode = ParentWireVM.EndPoint1VM.ConnectedNodeVM;
                else
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode = ParentWireVM.EndPoint2VM.ConnectedNodeVM;
            }
            else
            {
                // A detached end point moves alone. It is still the first entry, so the start
                // position below is its own.
                _movementEndPoints.Clear();
                _movementEndPoints.Add(this);
                if (_parentWireVM != null)
                     VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_parentWireVM);
                _isEndPointWithThumbInList = true;
            }
            // The start position is taken from entry 0, which is also the entry that
            // StopMovingEndPoint reads.
            _endPointStartX_PU = _movementEndPoints[0].XPixelPos;
            _endPointStartY_PU = _movementEndPoints[0].YPixelPos;
        }


        /// <summary>
        /// The delta is measured from this end point's own current position. For example, at (100,
        /// 50) with the pointer at (110, 45), every entry moves by (10, -5). Positions are not
        /// snapped to the grid.
        /// </summary>
        public void MoveEndPointToPoint(Point pointNewPosition)
        {
            _movementEndPoints[0].IsDragging = true;

            // computer movement delta_pu
            double xDelta_PU = pointNewPosition.X - XPixelPos;
            double yDelta_PU =  pointNewPosition.Y - YPixelPos;
            // allow free movement, no snapping to grid (smudge points)
            // move the initial selection that is being move (drag)
            foreach (EndPoint_VM endPointVM in _movementEndPoints)
            {
                // Only the pixel positions change here; the model is updated once, in
                // StopMovingEndPoint.
                endPointVM.XPixelPos += xDelta_PU;
                endPointVM.YPixelPos += yDelta_PU;
            }
        }

        /// <summary>
        /// Finishes the drag. It computes the total delta of entry 0 since StartMovingEndPoint,
        /// adjusts it when the wire ends on a ghost node, clears the wiring state and commits the
        /// delta to the model.
        /// </summary>
        public void StopMovingEndPoint()
        {
            double xDelta_PU = _movementEndPoints[0].XPixelPos - _endPointStartX_PU;
            double yDelta_PU = _movementEndPoints[0].YPixelPos - _endPointStartY_PU;

            // If connecting to a Ghost node and the wire will curve, 
            // add a node, move it down 1 grid unit, and resume the wire.
            double endPointModelY;
            // Only a ghost end node triggers the extra node insertion and the vertical correction.
            if (VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode != null && VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode.IsGhost)
            {
                endPointModelY = _movementEndPoints[0].YPixelPos;         
                Point newNodePoint = new Point();
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode.AddNode(ref newNodePoint);
                double y = _movementEndPoints[0].YPixelPos;
                // AddNode may move entry 0. Its Y is therefore read before and after the call, and
                // a change means the wire curved.
                if (endPointModelY != y)
                {
                    // At least one grid unit is taken off the vertical delta. For example, with a
                    // grid unit of 10, a start Y of 100 and a Y of 130 after AddNode, the move is
                    // max(10, 30) = 30.
                    var move = Math.Max(ProcessingUtil.GetGridUnits(), y - _endPointStartY_PU);
                    yDelta_PU -= move;
                }
            }

            _movementEndPoints[0].IsDragging = false;
            // Wire mode and both wiring nodes are cleared on every drag end, including one with
            // zero delta.
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode = false;
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode = null;
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode = null;

            // The model is updated only when there is real movement, so a click without a drag
            // changes nothing.
            if (xDelta_PU != 0.0 || yDelta_PU != 0.0)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.MoveEndPointsByDelta_Model(this._movementEndPoints, xDelta_PU, yDelta_PU);
        }

        #endregion


        #region Move

        /// <summary>
        /// Used when a block moves: it shifts this end point alone, without the drag list or any
        /// model update.
        /// </summary>
        public void MoveEndPointByDelta_FromBlock(double xDelta_PU, double yDelta_PU)
        {
            XPixelPos += xDelta_PU;
            YPixelPos += yDelta_PU;
        }

        #endregion


        #region Properties

        // Model
        public Elsalix.Rooster.Model.EndPoint EndPoint
        {
            get { return _endPoint; }
        }
 
        public Wire_VM ParentWireVM
        {
            get { return _parentWireVM; }
        }

        public Node_VM ConnectedNodeVM
        {
            get { return _connectedNodeVM; }
            set { _connectedNodeVM = value; }
        }
               
        // Position values are center of grid box (+xSPacing/2, +ySpacing/2)
        public double XPixelPos
        {
            get { return _xPixelPos; }
            set 
            {
                if (value != _xPixelPos)
                {
                    _xPixelPos = value;
                    // The node visual sits 4 pixels and the thumb 8 pixels left of the point; the
                    // same offsets apply upward in YPixelPos.
                    _nodeMargin.Left = _xPixelPos - 4;
                    _nodeThumbMargin.Left = _xPixelPos - 8;
                    // Bindings on both margins are notified as well, because those margins are
                    // derived from the position.
                    RaisePropertyChanged("XPixelPos");
                    RaisePropertyChanged("NodeMargin");
                    RaisePropertyChanged("NodeThumbMargin");
                }
            }
        }

        public double YPixelPos
        {
            get { return _yPixelPos; }
            set 
            {
                if (value != _yPixelPos)
                {
                    _yPixelPos = value;
                    _nodeMargin.Top = _yPixelPos - 4;
                    _nodeThumbMargin.Top = _yPixelPos - 8;
                    RaisePropertyChanged("YPixelPos");
                    RaisePropertyChanged("NodeMargin");
                    RaisePropertyChanged("NodeThumbMargin");
                }
            }
        }

        public bool IsDragging
        {
            get { return _isDragging; }
            set 
            {
                if (value != _isDragging) 
                {
                    _isDragging = value;
                    RaisePropertyChanged("IsDragging"); 
                }
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set 
            {
                if (value != _isConnected)
                {
                    _isConnected = value;
                    RaisePropertyChanged("IsConnected");
                }
            }
        }

        /// <summary>
        /// Setting a whole margin raises a notification even when the value is unchanged; the next
        /// position change overwrites Left or Top.
        /// </summary>
        public Thickness NodeMargin
        {
            get { return _nodeMargin; }
            set {
                _nodeMargin = value;
                RaisePropertyChanged("NodeMargin"); 
            }
        }

        public Thickness NodeThumbMargin
        {
            get { return _nodeThumbMargin; }
            set
            {
                _nodeThumbMargin = value;
                RaisePropertyChanged("NodeThumbMargin"); 
            }
        }

        #endregion
    }
}
