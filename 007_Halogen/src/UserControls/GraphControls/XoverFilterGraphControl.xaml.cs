/*
 * Hosts the crossover graph: one magnitude and one phase plot area, grid lines and labels, and a
 * curve control plus a handles control on graphCanvas for each band in XoverFiltersItemsSource.
 * Assigning a new collection removes every control built for the previous one and builds a fresh
 * pair per band. The band view model is passed to both controls, and the handles get the curve's
 * XoverBodePlot. Handle controls get a higher Z index than the plot border and the curves, so they
 * are drawn on top.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.UserControls.GraphControls;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for XoverFilterGraphControl.xaml
    /// </summary>
    public partial class XoverFilterGraphControl : UserControl, INotifyPropertyChanged
    {
        private const int handlesZIndex = 10;
        private const int plotBorderZIndex = 5;

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so a handler removed between
            // the check and the call cannot turn the call into a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// No change notification is raised. addXoverGraph reads this value for each new band, so
        /// replacing it only affects bands built afterwards.
        /// </summary>
        public PlotArea MagnitudeArea
        {
            get { return this.magnitudeArea; }
            set 
            { 
                this.magnitudeArea = value;
            }
        }

        public PlotArea PhaseArea
        {
            get { return this.phaseArea; }
            set
            { 
                this.phaseArea = value;
            }
        }

        public PlotGridLabels XGridLabels
        {
            get { return this.xGridLabels; }
            set { this.xGridLabels = value; }
        }

        public PlotGridLabels YMagnitudeLabels
        {
            get { return this.yMagnitudeLabels; }
            set { this.yMagnitudeLabels = value; }
        }

        public PlotGridLines XGrid
        {
            get { return this.xGrid; }
            set { this.xGrid = value; }
        }

        public PlotGridLines YGrid
        {
            get { return this.yGrid; }
            set { this.yGrid = value; }
        }

        #endregion Properties

        #region Constructors

        public XoverFilterGraphControl()
        {
            // Both areas share the 20 to 20000 X range on an octave scale and the same size
            // arguments, so magnitude and phase line up horizontally. The magnitude Y range runs
            // from 3 down to -12, and the phase range from 180 down to -180.
            this.magnitudeArea = new PlotArea(20.0, 20000.0, 3.0, -12.0, PlotScales.Octave, PlotScales.Linear, 690, 210, 690, true);
            this.phaseArea = new PlotArea(20.0, 20000.0, 180.0, -180.0, PlotScales.Octave, PlotScales.Linear, 690, 210, 690, true);

            // All grid lines and labels are built on the magnitude area only.
            this.XGrid = new PlotGridLines(this.magnitudeArea, PlotsAxis.X, 10.0);
            this.YGrid = new PlotGridLines(this.magnitudeArea, PlotsAxis.Y, 1.0);

            this.XGridLabels = new PlotGridLabels(this.magnitudeArea, PlotsAxis.X, 10.0);
            this.YMagnitudeLabels = new PlotGridLabels(this.magnitudeArea, PlotsAxis.Y, 3.0);

            InitializeComponent();
            // plotRectangle only exists once InitializeComponent has built the XAML, so its Z
            // index is set afterwards.
            Panel.SetZIndex(plotRectangle, plotBorderZIndex);
        }

        #endregion Constructors

        #region Dependency Properties

        public ObservableCollection<XOverBandProperty_VM> XoverFiltersItemsSource
        {
            get { return (ObservableCollection<XOverBandProperty_VM>)GetValue(XoverFiltersItemsSourceProperty); }
            set { SetValue(XoverFiltersItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty XoverFiltersItemsSourceProperty =
            DependencyProperty.Register("XoverFiltersItemsSource", typeof(ObservableCollection<XOverBandProperty_VM>), typeof(XoverFilterGraphControl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnXoverFiltersItemsSourceChanged)));

        #endregion Dependency Properties

        #region Private Members

        private PlotArea magnitudeArea;
        private PlotArea phaseArea;
        private PlotGridLabels xGridLabels;
        private PlotGridLabels yMagnitudeLabels;
        private PlotGridLines xGrid;
        private PlotGridLines yGrid;

        private Collection<XoverGraphControl> xoverGraphs = new Collection<XoverGraphControl>();

        private Collection<XoverHandlesControl> xoverHandles = new Collection<XoverHandlesControl>();
        #endregion

        #region Private Methods
        /// <summary>
        /// The graphs are rebuilt only when the property itself is assigned. This method does not
        /// subscribe to changes inside the collection, so bands added to or removed from the same
        /// collection later are not reflected.
        /// </summary>
        private static void OnXoverFiltersItemsSourceChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            XoverFilterGraphControl xoverGraphControl = sender as XoverFilterGraphControl;
            ObservableCollection<XOverBandProperty_VM> newXoverFilterParams = e.NewValue as ObservableCollection<XOverBandProperty_VM>;
            
            // Controls are taken off the canvas while the collections still list them; clearing
            // the collections first would leave the old controls drawn with no reference to remove
            // them by.
            foreach (XoverGraphControl oldXoverGraph in xoverGraphControl.xoverGraphs)
            {
                xoverGraphControl.graphCanvas.Children.Remove(oldXoverGraph);
            }
            foreach (XoverHandlesControl oldXoverHandles in xoverGraphControl.xoverHandles)
            {
                xoverGraphControl.graphCanvas.Children.Remove(oldXoverHandles);
            }
            xoverGraphControl.xoverGraphs.Clear();
            xoverGraphControl.xoverHandles.Clear();

            // A null value leaves the graph empty after the old controls are removed.
            if (newXoverFilterParams != null)
            {
				foreach(XOverBandProperty_VM xoverFilterParams in newXoverFilterParams)
				{
                    xoverGraphControl.addXoverGraph(xoverFilterParams,xoverFilterParams.LowCutAvailable,xoverFilterParams.HighCutAvailable);
				}
            }
        }
		
        private void addXoverGraph(XOverBandProperty_VM xoverFilterParams, bool hpVisible, bool lpVisible)
        {
            XoverGraphControl newXoverGraph = new XoverGraphControl(this.MagnitudeArea, this.PhaseArea, xoverFilterParams);

            this.xoverGraphs.Add(newXoverGraph);
            this.graphCanvas.Children.Add(newXoverGraph);

            // The handles get the XoverBodePlot of the curve just created, so dragging them and
            // drawing the curve share one plot object for this band.
            XoverHandlesControl newXoverHandles = new XoverHandlesControl(this.plotRectangle, newXoverGraph.XoverBodePlot, xoverFilterParams);
            this.xoverHandles.Add(newXoverHandles);
            // Index 10 puts the handles above the plot border at 5 and above the curve controls,
            // which keep the default index of 0.
            Panel.SetZIndex(newXoverHandles, handlesZIndex);
            this.graphCanvas.Children.Add(newXoverHandles);
        }

        #endregion Private Methods
    }
}
