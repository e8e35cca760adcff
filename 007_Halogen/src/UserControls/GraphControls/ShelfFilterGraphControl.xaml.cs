/*
 * Edits a low and a high shelf filter on a Bode plot. Magnitude and phase plot areas share the
 * same x range, scale and size and differ only in their y range. Grid lines, labels, one
 * ShelfBodePlot per shelf, and a composite plot summing both filters are built on these areas.
 * When the DataContext becomes a ShelfProperty_VM, filter 0 goes to the low shelf and filter 1 to
 * the high shelf. Drag handles move corner frequencies, and clicks set SelectedShelfIndex to the
 * same 0 and 1.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for ShelfFilterGraphControl.xaml
    /// </summary>
    public partial class ShelfFilterGraphControl : UserControl, INotifyPropertyChanged
    {
        
        #region PropertyChanged

        /// <summary>
        /// Raised only through OnPropertyChanged, which none of the property setters here call.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private PlotArea magnitudeArea;
        public PlotArea MagnitudeArea
        {
            get { return magnitudeArea; }
            set { magnitudeArea = value; }
        }

        private PlotArea phaseArea;
        public PlotArea PhaseArea
        {
            get { return phaseArea; }
            set { phaseArea = value; }
        }

        private PlotGridLabels xGridLabels;
        public PlotGridLabels XGridLabels
        {
            get { return xGridLabels; }
            set { xGridLabels = value; }
        }

        private PlotGridLabels yMagnitudeLabels;
        public PlotGridLabels YMagnitudeLabels
        {
            get { return yMagnitudeLabels; }
            set { yMagnitudeLabels = value; }
        }

        private PlotGridLabels yPhaseLabels;
        public PlotGridLabels YPhaseLabels
        {
            get { return yPhaseLabels; }
            set { yPhaseLabels = value; }
        }

        private PlotGridLines xGrid;
        public PlotGridLines XGrid
        {
            get { return xGrid; }
            set { xGrid = value; }
        }

        private PlotGridLines yGrid;
        public PlotGridLines YGrid
        {
            get { return yGrid; }
            set { yGrid = value; }
        }

        private ShelfBodePlot highShelfBodePlot;
        public ShelfBodePlot HighShelfBodePlot
        {
            get { return highShelfBodePlot; }
            set { highShelfBodePlot = value; }
        }

        private ShelfBodePlot lowShelfBodePlot;
        public ShelfBodePlot LowShelfBodePlot
        {
            get { return lowShelfBodePlot; }
            set { lowShelfBodePlot = value; }
        }

        private PlotCompositeBode compositeBodePlot;
        public PlotCompositeBode CompositeBodePlot
        {
            get { return compositeBodePlot; }
            set { compositeBodePlot = value; }
        }

        public ShelfFilterGraphControl()
        {
            // Magnitude y runs from 18.0 to -18.0, while the phase area built next runs from 180.0
            // to -180.0. All other arguments are identical, so x positions line up between the two
            // plots.
            magnitudeArea = new PlotArea(20.0, 20000.0, 18.0, -18.0, PlotScales.Octave, PlotScales.Linear, 420.0, 216.0, 420, true);
            phaseArea = new PlotArea(20.0, 20000.0, 180.0, -180.0, PlotScales.Octave, PlotScales.Linear, 420.0, 216.0, 420, true);

            // The grid lines and x labels come from magnitudeArea; only the phase y labels use
            // phaseArea.
            XGrid = new PlotGridLines(magnitudeArea, PlotsAxis.X, 10);
            YGrid = new PlotGridLines(magnitudeArea, PlotsAxis.Y, 3);
            XGridLabels = new PlotGridLabels(magnitudeArea, PlotsAxis.X, 10);
            YMagnitudeLabels = new PlotGridLabels(magnitudeArea, PlotsAxis.Y, 6);
            YPhaseLabels = new PlotGridLabels(phaseArea, PlotsAxis.Y, 60);
            
            // Both shelf plots draw into the same two areas and differ only in the FilterShelf
            // kind.
            HighShelfBodePlot = new ShelfBodePlot(MagnitudeArea, PhaseArea, ShelfFilter.FilterShelf.HighShelf);
            LowShelfBodePlot = new ShelfBodePlot(MagnitudeArea, PhaseArea, ShelfFilter.FilterShelf.LowShelf);
            
            CompositeBodePlot = new PlotCompositeBode(MagnitudeArea, PhaseArea);
            // The composite receives the very Filter objects owned by the shelf plots, so both
            // shelves contribute to the combined curve.
            CompositeBodePlot.AddFilter(HighShelfBodePlot.Filter);
            CompositeBodePlot.AddFilter(LowShelfBodePlot.Filter);

            // The setters raise no change notification. Creating every plot object before
            // InitializeComponent means the XAML sees them already set when it loads.
            this.InitializeComponent();

            this.DataContextChanged += new DependencyPropertyChangedEventHandler(UserControl_DataContextChanged);
        }

        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type is ignored, and the shelf plots keep whatever view models
            // they had before.
            ShelfProperty_VM shelfPropertyVM = this.DataContext as ShelfProperty_VM;
            if (shelfPropertyVM == null) return;

            this.LowShelfBodePlot.ShelfPropertyVM = shelfPropertyVM;
            // ShelfFilters must hold at least two entries. Index 0 is the low shelf and index 1
            // the high shelf, matching the SelectedShelfIndex values set by the click handlers.
            this.LowShelfBodePlot.ShelfFilterPropertyVM = shelfPropertyVM.ShelfFilters[0]; // 0

            this.HighShelfBodePlot.ShelfPropertyVM = shelfPropertyVM;
            this.HighShelfBodePlot.ShelfFilterPropertyVM = shelfPropertyVM.ShelfFilters[1]; // 1
        }

        private void dragHandleLowShelf_HandleMoved(MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            // The position is taken relative to plotRectangle, so the point is in the plot's own
            // coordinates before MoveCornerFreq maps it to a frequency.
            Point relativePoint = mouseEventArgs.GetPosition(this.plotRectangle);

            LowShelfBodePlot.MoveCornerFreq(relativePoint);
        }

        private void dragHandleHighShelf_HandleMoved(MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            Point relativePoint = mouseEventArgs.GetPosition(this.plotRectangle);

            HighShelfBodePlot.MoveCornerFreq(relativePoint);
        }

        /// <summary>
        /// Casts the DataContext directly, so a DataContext that is not a ShelfProperty_VM throws
        /// here instead of being ignored as in the DataContext handler.
        /// </summary>
        private void handle_HighShelfMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((ShelfProperty_VM)this.DataContext).SelectedShelfIndex = 1;
        }

        private void handle_LowShelfMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((ShelfProperty_VM)this.DataContext).SelectedShelfIndex = 0;
        }
    }
}
