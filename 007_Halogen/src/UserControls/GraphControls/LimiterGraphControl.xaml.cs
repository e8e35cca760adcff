/*
 * Hosts a limiter transfer graph whose X and Y axes both run from -100 to 0 on linear scales. It
 * draws grids, labels, a unity line and a LimiterPlotScatter, whose curve and threshold handle
 * follow the bound LimiterProperty_VM. All plot objects are created before InitializeComponent
 * because the setters raise no change notification. DataContext changes are forwarded to the
 * scatter. Threshold-handle drags are forwarded as positions relative to plotRectangle.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for LimiterGraphControl.xaml
    /// </summary>
    public partial class LimiterGraphControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Declare a reference to PropertyChanged that cannot be affected by other threads.
            // If another object unsubscribes from the event, this delegate remains unaffected.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private PlotArea plotArea;
        public PlotArea PlotArea 
        {
            get { return plotArea; }
            set
            {               
                plotArea = value; 
            }
        }

        private PlotGridLabels xGridLabels;
        public PlotGridLabels XGridLabels
        {
            get { return xGridLabels; }
            set
            {
                xGridLabels = value;
            }
        }

        private PlotGridLabels yGridLabels;
        public PlotGridLabels YGridLabels
        {
            get { return yGridLabels; }
            set
            {
                yGridLabels = value;
            }
        }

        private PlotGridLines xGrid;
        public PlotGridLines XGrid
        {
            get { return xGrid; }
            set
            {
                xGrid = value;
            }
        }

        private PlotGridLines yGrid;
        public PlotGridLines YGrid
        {
            get { return yGrid; }
            set
            {
                yGrid = value;
            }
        }

        private LimiterPlotScatter graph;
        public LimiterPlotScatter Graph
        {
            get
            {
                return graph;
            }
            set
            {
                graph = value;
            }
        }

        private PlotScatter unityLine;
        public PlotScatter UnityLine
        {
            get
            {
                return unityLine;
            }
            set
            {
                unityLine = value;
            }
        }

        public LimiterGraphControl()
        {
            // Both axes run from -100 to 0 on a linear scale; for example, a value of -20 lies 80
            // percent of the way from -100 to 0, since (-20 - (-100)) / 100 = 0.8.
            PlotArea = new PlotArea(-100.0, 0.0, -100.0, 0.0, PlotScales.Linear, PlotScales.Linear, 400, 200, 10, true);
                        
            XGrid = new PlotGridLines(plotArea, PlotsAxis.X, 10.0);
            YGrid = new PlotGridLines(plotArea, PlotsAxis.Y, 10.0);

            XGridLabels = new PlotGridLabels(plotArea, PlotsAxis.X, 10.0);
            YGridLabels = new PlotGridLabels(plotArea, PlotsAxis.Y, 10.0);

            // A straight line from (-100,-100) to (0,0), where Y equals X; the limiter curve
            // follows it up to the threshold.
            UnityLine = new PlotScatter(plotArea, new LineScatter(-100, -100, 0, 0));
            // Built on the same plotArea as the grid, so the curve, the handle and the grid share
            // one coordinate mapping.
            Graph = new LimiterPlotScatter(this.PlotArea);

            InitializeComponent();

            this.DataContextChanged += UserControl_DataContextChanged;
        }

        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A context that is not a LimiterProperty_VM becomes null, and the setter passes it on
            // to LimiterScatter.SetBindings.
            Graph.LimiterPropertyVM = this.DataContext as LimiterProperty_VM;
        }

        /// <summary>
        /// Only THRESHOLD handle moves are acted on; any other handle type is ignored.
        /// </summary>
        private void dragHandle_HandleMoved(System.Windows.Input.MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            // The position is relative to plotRectangle, which matches the 0 to plot-size range
            // that LimiterPlotScatter clamps to.
            Point mouseLocation = mouseEventArgs.GetPosition(plotRectangle);
         
            if (handleType == HandleType.THRESHOLD)
            {
                Graph.MoveThreshold(mouseLocation);
            }
        }      
    }
}
