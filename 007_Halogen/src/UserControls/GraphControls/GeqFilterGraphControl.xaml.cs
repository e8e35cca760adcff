/*
 * Builds the plotting geometry for a graphic-EQ response graph and hands it, together with a
 * GeqFilter, to a Bode plot that the XAML binds to. The constructor creates a magnitude area (+24
 * to -24) and a phase area (+180 to -180), both over 20 to 20000 on an octave X scale, and builds
 * the grid lines and labels on the magnitude area. It then creates the filter and the plot before
 * InitializeComponent. When the DataContext becomes a GeqProperty_VM, each band gets an X position
 * from the magnitude area's divisions, and the view model is passed to the filter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for GeqFilterGraphControl.xaml
    /// </summary>
    public partial class GeqFilterGraphControl : UserControl, INotifyPropertyChanged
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

        private PlotArea magnitudeArea;
        public PlotArea MagnitudeArea 
        {
            get { return magnitudeArea; }
            set
            {               
                magnitudeArea = value; 
            }
        }

        private PlotArea phaseArea;
        public PlotArea PhaseArea
        {
            get { return phaseArea; }
            set
            {
                phaseArea = value;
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

        private PlotGridLabels yMagnitudeLabels;
        public PlotGridLabels YMagnitudeLabels
        {
            get { return yMagnitudeLabels; }
            set
            {
                yMagnitudeLabels = value;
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

        private PlotBode geqBodePlot;
        public PlotBode GeqBodePlot
        {
            get
            {
                return geqBodePlot;
            }
            set
            {
                geqBodePlot = value;
            }
        }

        private GeqFilter geqFilter;

        public GeqFilterGraphControl()
        {
            // The trailing arguments are identical to phaseArea's, so the magnitude and phase
            // areas share one layout and differ only in their Y range.
            magnitudeArea = new PlotArea(20, 20000, 24, -24, PlotScales.Octave, PlotScales.Linear, 600, 192, 600, true);

            phaseArea = new PlotArea(20, 20000, 180, -180, PlotScales.Octave, PlotScales.Linear, 600, 192, 600, true);

            // The grid lines and labels are all built on magnitudeArea, so this control has no
            // phase-axis labels.
            XGrid = new PlotGridLines(magnitudeArea, PlotsAxis.X, 10);
            YGrid = new PlotGridLines(magnitudeArea, PlotsAxis.Y, 3);

            XGridLabels = new PlotGridLabels(magnitudeArea, PlotsAxis.X, 10);
            YMagnitudeLabels = new PlotGridLabels(magnitudeArea, PlotsAxis.Y, 12);

            // geqFilter must exist before PlotBode is constructed, because PlotBode takes it as
            // the filter to draw.
            geqFilter = new GeqFilter();
            GeqBodePlot = new PlotBode(magnitudeArea, phaseArea, geqFilter);
            // The property setters raise no change notification, so plot objects assigned after
            // the XAML binds would not reach it; they are all created before this call.
            InitializeComponent();

            this.DataContextChanged += UserControl_DataContextChanged;
        }

        /// <summary>
        /// Runs on every DataContext change. Any context that is not a GeqProperty_VM, including
        /// null, is ignored, and the filter keeps its previous view model.
        /// </summary>
        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            GeqProperty_VM geqParams = this.DataContext as GeqProperty_VM;
            if (geqParams == null)
            {
                return;
            }
            // Gets one plot division per band, in band order; for example, with 10 bands band i
            // receives freqs[i] for i from 0 to 9. The loop relies on freqs having at least Count
            // entries.
            double[] freqs = magnitudeArea.GetPlotDivisions(geqParams.GeqFilters.Count);

            for (int i = 0; i < geqParams.GeqFilters.Count; i++)
            {
                // Overwrites each band's X, so band positions follow the plot's divisions rather
                // than any value the view model already held.
                geqParams.GeqFilters[i].X = freqs[i];
            }

            ((GeqFilter)GeqBodePlot.Filter).GeqPropertyVM = geqParams;
        }
    }
}
