using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Class for dragging a nodes output; generates a wire on the canvas between nodes.
    /// </summary>
    internal class WiringAdorner : Adorner
    {
        #region PRIVATE DATA
        /// <summary>
        /// start point of wire drawn
        /// </summary>
        private Point _pointStart;

        /// <summary>
        /// end point of wire drawn
        /// </summary>
        private Point _pointCurrent;

        /// <summary>
        /// PathGeometry representing wire
        /// </summary>
        private PathGeometry _pathGeometryWire;
        
        /// <summary>
        /// Rect representing node
        /// </summary>
        private Rect _rectNode;

        /// <summary>
        /// pen used to draw wire
        /// </summary>
        private Pen _penWire;

        /// <summary>
        /// pen used to draw node
        /// </summary>
        private Pen _penNode;

        /// <summary>
        /// brush used to draw node
        /// </summary>
        private Brush _brushNode;

        /// <summary>
        /// a reference to owning processing canvas
        /// </summary>
        private ProcessingCanvas _processingCanvas;

        /// <summary>
        /// reference to processing workspace vm
        /// </summary>
        private ViewModel.ProcessingWorkspace.ProcessingWorkspace_VM _processingWorkspaceVM;

        /// <summary>
        /// used as offset from starting mouse down position of wire
        /// </summary>
        private double _gridUnits_Half = ViewModel.Utility.ProcessingUtil.GetGridUnits_Half();
        #endregion PRIVATE DATA

        #region CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the WiringAdorner class
        /// </summary>
        /// <param name="processingCanvas">processing canvas that contains wire and where wire will be drawn</param>
        /// <param name="startPoint">position to start drawing</param>
        public WiringAdorner(ProcessingCanvas processingCanvas, Point startPoint) : base(processingCanvas)
        {
            _processingCanvas = processingCanvas;
            _processingWorkspaceVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;

            _pointStart = startPoint;

            // The end starts offset diagonally by half a grid unit, e.g. start (40,40) with a half
            // unit of 5 gives (45,45).
            _pointCurrent = new Point(_pointStart.X + _gridUnits_Half, _pointStart.Y + _gridUnits_Half);

            _penWire = new Pen((Brush)RH.Get("Brush.Processing.Wire"),2d);
            _penNode = new Pen((Brush)RH.Get("Brush.Processing.Wire"),1d);
            _brushNode = (Brush)RH.Get("Brush.Processing.Node_Background");
            CursorHelper.SetOnElement(ElsalixCursorType.Drag_Wire, this);

        }
        #endregion CONSTRUCTORS

        #region METHODS OVERRIDDEN
        /// <summary>
        /// called when mouse is released; freezes wire and adorner is destroyed.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            bool endSuccess = true;
            // This holds only for a ghost end node whose group accepts nodes. In every other case
            // endSuccess stays true and the wire ends at the current point.
            if(_processingWorkspaceVM.WiringEndNode != null 
                && _processingWorkspaceVM.WiringEndNode.IsGhost
                && _processingWorkspaceVM.WiringEndNode.NodeGroupVM.CanAddNodes)
            {
                // AddNode takes the end point by ref, so EndWire below receives whatever point it
                // leaves. A false result cancels the wire instead of ending it.
                endSuccess = _processingWorkspaceVM.WiringEndNode.AddNode(ref _pointCurrent);
            }

            if (endSuccess)
            {
                ViewModel.VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.EndWire(_pointCurrent);
                return;
            }
            ViewModel.VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.CancelWire(false);
        
        }

        /// <summary>
        /// called when mouse moves; updates the end point of wire and redraws.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point position = _processingCanvas.GetWiringSnapPosition(e.GetPosition(this), _pointCurrent);

            // The geometry is rebuilt and redrawn only when the snapped position actually changes,
            // not on every raw mouse move.
            if (position.X != _pointCurrent.X || position.Y != _pointCurrent.Y)
            {
                _pointCurrent.X = position.X;
                _pointCurrent.Y = position.Y;
                _pathGeometryWire = GetWireGeometry(_pointCurrent);
                _rectNode=GetNodeGeometry(_pointCurrent);
                InvalidateVisual();
            }
        }

        /// <summary>
        /// called when the drawingcontext is being rendered by WPF, this is the visual entry point.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            // Both shapes are built only in OnMouseMove. Before the first snapped position change,
            // the wire geometry is null and the node rect is the default zero-size rect at the
            // origin.
            base.OnRender(dc);
            dc.DrawGeometry(null, _penWire, _pathGeometryWire);
            dc.DrawRoundedRectangle(_brushNode,_penNode, _rectNode, 2d, 2d);
            // The transparent fill over the full RenderSize makes the whole adorner hit-testable,
            // so mouse move and mouse up reach it anywhere over the canvas and not only on the
            // wire. A null brush would leave the empty area transparent to input.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
        }
        #endregion METHODS OVERRIDDEN

        #region METHODS PRIVATE
        /// <summary>
        /// creates a pathgeometry representing the wire being drawn
        /// </summary>
        /// <param name="position">end position of wire</param>
        /// <returns>wire geometry</returns>
        private PathGeometry GetWireGeometry(Point position)
        {
            PathGeometry pathGeometry = new PathGeometry();
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = _pointStart;

            List<Point> pl = new List<Point>();


            // A single point makes the segment a straight stroked line from _pointStart.
            pl.Add(position);
            pathFigure.Segments.Add(new PolyLineSegment(pl, true));
            pathGeometry.Figures.Add(pathFigure);
            return pathGeometry;
        }

        /// <summary>
        /// creates a rect that represents the node end
        /// </summary>
        private Rect GetNodeGeometry(Point position)
        {
            // This is a 7x7 square centred on position, e.g. (20,20) gives a rect at (16.5,16.5)
            // of size 7x7.
            return new Rect(position.X - 3.5, position.Y - 3.5, 7, 7);
        }
        #endregion METHODS PRIVATE
    }
}
