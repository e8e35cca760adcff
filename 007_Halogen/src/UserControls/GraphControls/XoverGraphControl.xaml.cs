/*
 * Hosts the crossover-band graph: it builds an XoverBodePlot from the two plot areas and the
 * band's view model, which also becomes the data context.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for XoverGraphControl.xaml
    /// </summary>
    public partial class XoverGraphControl : UserControl
    {
        public XoverBodePlot XoverBodePlot { get; set; }
        private XOverBandProperty_VM _xoverBandPropertyVM;

        #region CONSTRUCTOR

        //-----------------------------------------------------------------
        public XoverGraphControl(PlotArea magnitudeArea, PlotArea phaseArea, 
            XOverBandProperty_VM xoverFilterParams)
        {
            _xoverBandPropertyVM = xoverFilterParams;
            this.DataContext = xoverFilterParams;

            // Built before InitializeComponent so the plot exists while the XAML content is
            // created; the view model is also assigned through its property afterwards.
            XoverBodePlot = new XoverBodePlot(magnitudeArea, phaseArea, xoverFilterParams);

            InitializeComponent();

            XoverBodePlot.XOverBandPropertyVM = xoverFilterParams;
        }

        #endregion

    }

}
