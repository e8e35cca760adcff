using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// The phase curve of one all-pass filter (AllPassFilterGraphControl adds one per filter).
    /// </summary>
    public partial class AllPassGraphControl : UserControl
    {
        public AllPassGraphControl(PlotArea magnitudeArea, PlotArea phaseArea, AllPassFilterProperty_VM allPassFilterParams)
        {
            AllPassFilterPropertyVM = allPassFilterParams;
            DataContext = allPassFilterParams;
            AllPassBodePlot = new AllPassBodePlot(magnitudeArea, phaseArea, allPassFilterParams);
            AllPassBodePlot.AllPassFilterPropertyVM = allPassFilterParams;

            InitializeComponent();
        }

        public AllPassBodePlot AllPassBodePlot { get; private set; }

        public AllPassFilterProperty_VM AllPassFilterPropertyVM { get; private set; }
    }
}
