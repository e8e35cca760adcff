/*
 * Hosts a horn-EQ Bode graph. It builds magnitude and phase plot areas, grid lines and labels, and
 * a HornBodePlot for the XAML to bind to, then forwards view-model changes and handle drags to
 * that plot. The setters raise no change notification, so every plot object is created before
 * InitializeComponent. On a DataContext change, the new value is cast to HornEqProperty_VM (null
 * if it is another type) and handed to the plot, which rebinds its filter. Mouse moves on the drag
 * handle are converted to positions relative to plotRectangle and passed to
 * HornBodePlot.MoveCornerFreq.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for HornFilterGraphControl.xaml
    /// </summary>
    public partial class HornFilterGraphControl : UserControl, INotifyPropertyChanged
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

        private PlotGridLabels yPhaseLabels;
        public PlotGridLabels YPhaseLabels
        {
            get { return yPhaseLabels; }
            set
            {
                yPhaseLabels = value;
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

        private HornBodePlot hornBodePlot;
        public HornBodePlot HornBodePlot
        {
            get
            {
                return hornBodePlot;
            }
            set
            {
                hornBodePlot = value;
            }
        }

        public HornFilterGraphControl()
        {
            // The magnitude range is +18 to -18 over 20 to 20000 on an octave X scale; the
            // trailing arguments are identical to phaseArea's, so both areas share one layout.
            magnitudeArea = new PlotArea(20, 20000, 18, -18, PlotScales.Octave, PlotScales.Linear, 420, 216, 420, true);

            phaseArea = new PlotArea(20, 20000, 180, -180, PlotScales.Octave, PlotScales.Linear, 420, 216, 420, true);

            XGrid = new PlotGridLines(magnitudeArea, PlotsAxis.X, 10);
            YGrid = new PlotGridLines(magnitudeArea, PlotsAxis.Y, 3);

            // The X labels and magnitude labels use magnitudeArea, while YPhaseLabels uses
            // phaseArea, so each Y axis is labelled in its own units.
            XGridLabels = new PlotGridLabels(magnitudeArea, PlotsAxis.X, 10);
            YMagnitudeLabels = new PlotGridLabels(magnitudeArea, PlotsAxis.Y, 6);
            YPhaseLabels = new PlotGridLabels(phaseArea, PlotsAxis.Y, 60);

            // HornBodePlot creates its own HornFilter; this control holds no direct reference to
            // the filter.
            HornBodePlot = new HornBodePlot(MagnitudeArea, PhaseArea);

            InitializeComponent();

            this.DataContextChanged += UserControl_DataContextChanged;
        }

        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A context of any other type becomes null here, and the HornBodePlot setter passes
            // that null on to HornFilter.SetBindings.
            HornBodePlot.HornEqPropertyVM = this.DataContext as HornEqProperty_VM;
        }

        #region drag handle stuff

        /// <summary>
        /// handleType is not checked, so a move of any handle type changes the corner frequency.
        /// </summary>
        private void dragHandleHorn_HandleMoved(System.Windows.Input.MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            // The position is relative to plotRectangle, the same origin that HornBodePlot clamps
            // between 0 and the plot size.
            Point mouseLocation = mouseEventArgs.GetPosition(plotRectangle);

            HornBodePlot.MoveCornerFreq(mouseLocation);
        }
      
        #endregion  drag handle stuff
    }
}
