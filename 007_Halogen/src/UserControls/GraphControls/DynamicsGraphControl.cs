/*
 * Draws a dynamics transfer graph on a Canvas. The constructor builds a plot area, two sets of
 * grid lines, a straight line and the curve. It then adds a path for each, bound by name to the
 * control's own properties, with a border rectangle on top. The curve's parameters come from the
 * DataContext, which is handed to the DynamicsScatter each time it changes. The four subclasses
 * only choose the curve kind.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// A dynamics transfer graph (grid, unity line and the block's curve) following LimiterGraphControl,
    /// drawn for the view model in its DataContext. The compressor, expander, gate and ducker graphs are this
    /// control with their curve kind.
    /// </summary>
    public class DynamicsGraphControl : UserControl
    {
        public DynamicsGraphControl(DynamicsCurveKind kind)
        {
            // The plot objects are created before the paths below because those bindings reach
            // them through plain properties that raise no change notice. Assigning them later
            // would not reach the drawn paths.
            PlotArea = new PlotArea(DynamicsCurve.Floor, 0.0, DynamicsCurve.Floor, 0.0, PlotScales.Linear, PlotScales.Linear, 400, 200, 10, true);
            XGrid = new PlotGridLines(PlotArea, PlotsAxis.X, 10.0);
            YGrid = new PlotGridLines(PlotArea, PlotsAxis.Y, 10.0);
            // Runs from (Floor, Floor) to (0, 0), so output equals input at both ends: the line
            // the curve is read against.
            UnityLine = new PlotScatter(PlotArea, new LineScatter(DynamicsCurve.Floor, DynamicsCurve.Floor, 0, 0));
            Curve = new DynamicsScatter(kind);
            Graph = new PlotScatter(PlotArea, Curve);

            Canvas canvas = new Canvas();
            // Children draw in the order they are added, so the grid lies underneath, then the
            // straight line, then the curve, and the border last.
            canvas.Children.Add(path("XGrid.GridLines", Brushes.LightGray));
            canvas.Children.Add(path("YGrid.GridLines", Brushes.LightGray));
            // The ducker graph gets no straight line.
            if (kind != DynamicsCurveKind.Ducker)
                canvas.Children.Add(path("UnityLine.ScatterFigure", Brushes.Gray));
            canvas.Children.Add(path("Graph.ScatterFigure", Brushes.Black));
            BindableRectangle plotRectangle = new BindableRectangle();
            plotRectangle.SetBinding(BindableRectangle.RectProperty, new Binding("PlotArea.PlotBorderRect") { Source = this });
            canvas.Children.Add(plotRectangle);
            Content = canvas;

            // The curve is not placed in the visual tree here, so the new view model is passed to
            // it directly; null only clears its bindings.
            DataContextChanged += (sender, e) => Curve.SetBindings(e.NewValue);
        }

        public PlotArea PlotArea { get; private set; }

        public PlotGridLines XGrid { get; private set; }

        public PlotGridLines YGrid { get; private set; }

        public PlotScatter UnityLine { get; private set; }

        public DynamicsScatter Curve { get; private set; }

        public PlotScatter Graph { get; private set; }

        /// <summary>
        /// Makes a path whose figures bind to a property path on this control, such as
        /// "Graph.ScatterFigure", stroked with the given brush.
        /// </summary>
        private BindablePath path(string figuresPath, Brush stroke)
        {
            BindablePath bindablePath = new BindablePath();
            bindablePath.Stroke = stroke;
            bindablePath.SetBinding(BindablePath.FiguresProperty, new Binding(figuresPath) { Source = this });
            return bindablePath;
        }
    }

    public class CompressorGraphControl : DynamicsGraphControl
    {
        public CompressorGraphControl() : base(DynamicsCurveKind.Compressor) { }
    }

    public class ExpanderGraphControl : DynamicsGraphControl
    {
        public ExpanderGraphControl() : base(DynamicsCurveKind.Expander) { }
    }

    public class GateGraphControl : DynamicsGraphControl
    {
        public GateGraphControl() : base(DynamicsCurveKind.Gate) { }
    }

    public class DuckerGraphControl : DynamicsGraphControl
    {
        public DuckerGraphControl() : base(DynamicsCurveKind.Ducker) { }
    }
}
