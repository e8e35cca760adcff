using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for CutFilterGraphControl.xaml: draws the low and high cut filters of a CutProperty_VM
    /// through CutFilter/CutBodePlot, as ShelfFilterGraphControl draws its shelves.
    /// </summary>
    public partial class CutFilterGraphControl : UserControl
    {
        #region Properties

        public PlotArea MagnitudeArea { get; private set; }
        public PlotArea PhaseArea { get; private set; }
        public PlotGridLines XGrid { get; private set; }
        public PlotGridLines YGrid { get; private set; }
        public CutBodePlot LowCutBodePlot { get; private set; }
        public CutBodePlot HighCutBodePlot { get; private set; }
        public PlotCompositeBode CompositeBodePlot { get; private set; }

        #endregion

        public CutFilterGraphControl()
        {
            MagnitudeArea = new PlotArea(20.0, 20000.0, 18.0, -18.0, PlotScales.Octave, PlotScales.Linear, 420.0, 216.0, 420, true);
            PhaseArea = new PlotArea(20.0, 20000.0, 180.0, -180.0, PlotScales.Octave, PlotScales.Linear, 420.0, 216.0, 420, true);

            XGrid = new PlotGridLines(MagnitudeArea, PlotsAxis.X, 10);
            YGrid = new PlotGridLines(MagnitudeArea, PlotsAxis.Y, 3);

            LowCutBodePlot = new CutBodePlot(MagnitudeArea, PhaseArea, CutFilter.FilterCut.LowCut);
            HighCutBodePlot = new CutBodePlot(MagnitudeArea, PhaseArea, CutFilter.FilterCut.HighCut);

            CompositeBodePlot = new PlotCompositeBode(MagnitudeArea, PhaseArea);
            CompositeBodePlot.AddFilter(LowCutBodePlot.Filter);
            CompositeBodePlot.AddFilter(HighCutBodePlot.Filter);

            this.InitializeComponent();

            this.DataContextChanged += new DependencyPropertyChangedEventHandler(UserControl_DataContextChanged);
        }

        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CutProperty_VM cutPropertyVM = this.DataContext as CutProperty_VM;
            if (cutPropertyVM != null)
            {
                this.LowCutBodePlot.CutPropertyVM = cutPropertyVM;
                this.LowCutBodePlot.CutFilterPropertyVM = cutPropertyVM.CutFilters[0]; // CUT_TYPE.LOW

                this.HighCutBodePlot.CutPropertyVM = cutPropertyVM;
                this.HighCutBodePlot.CutFilterPropertyVM = cutPropertyVM.CutFilters[1]; // CUT_TYPE.HIGH
            }
        }

        private void dragHandleLowCut_HandleMoved(MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            LowCutBodePlot.MoveCornerFreq(mouseEventArgs.GetPosition(this.plotRectangle));
        }

        private void dragHandleHighCut_HandleMoved(MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            HighCutBodePlot.MoveCornerFreq(mouseEventArgs.GetPosition(this.plotRectangle));
        }

        private void handle_LowCutMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((CutProperty_VM)this.DataContext).SelectedCutIndex = 0;
        }

        private void handle_HighCutMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((CutProperty_VM)this.DataContext).SelectedCutIndex = 1;
        }
    }
}
