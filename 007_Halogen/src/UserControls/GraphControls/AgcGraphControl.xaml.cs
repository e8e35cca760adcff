using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// The AGC transfer graph with its target and ratio handles (following LimiterGraphControl).
    /// </summary>
    public partial class AgcGraphControl : UserControl
    {
        public AgcGraphControl()
        {
            // Both axes run from -100 to 0, so the unity line is the diagonal of the plot.
            PlotArea = new PlotArea(-100.0, 0.0, -100.0, 0.0, PlotScales.Linear, PlotScales.Linear, 400, 200, 10, true);

            XGrid = new PlotGridLines(PlotArea, PlotsAxis.X, 10.0);
            YGrid = new PlotGridLines(PlotArea, PlotsAxis.Y, 10.0);

            UnityLine = new PlotScatter(PlotArea, new LineScatter(-100, -100, 0, 0));
            Graph = new AgcPlotScatter(PlotArea);

            // The plot objects exist before InitializeComponent because the XAML binds to these
            // properties, which raise no change notification.
            InitializeComponent();

            DataContextChanged += UserControl_DataContextChanged;
        }

        public PlotArea PlotArea { get; private set; }

        public PlotGridLines XGrid { get; private set; }

        public PlotGridLines YGrid { get; private set; }

        public PlotScatter UnityLine { get; private set; }

        public AgcPlotScatter Graph { get; private set; }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext sets null.
            Graph.AgcPropertyVM = DataContext as AgcProperty_VM;
        }

        private void dragHandle_HandleMoved(System.Windows.Input.MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            // Position relative to plotRectangle, the area the plot maps.
            Point mouseLocation = mouseEventArgs.GetPosition(plotRectangle);

            if (handleType == HandleType.TARGET)
                Graph.MoveTarget(mouseLocation);
            else if (handleType == HandleType.RATIO)
                Graph.MoveRatio(mouseLocation);
        }
    }
}
