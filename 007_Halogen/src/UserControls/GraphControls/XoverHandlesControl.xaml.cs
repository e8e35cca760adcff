using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Elsalix.Rooster;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for XoverHandlesControl.xaml
    /// </summary>
    public partial class XoverHandlesControl : UserControl
    {

        /// <summary>
        /// Shared with the matching XoverGraphControl, so moving a handle changes the plot that
        /// curve draws.
        /// </summary>
        public XoverBodePlot XoverBodePlot { get; set; }
        private BindableRectangle plotRectangle;
        private XOverBandProperty_VM _xoverBandPropertyVM;

        #region CONSTRUCTOR

        //-----------------------------------------------------------------
        public XoverHandlesControl(BindableRectangle plotRectangle, XoverBodePlot xoverBodePlot,
            XOverBandProperty_VM xoverFilterParams)
        {
            XoverBodePlot = xoverBodePlot;
            this.plotRectangle = plotRectangle;
            _xoverBandPropertyVM = xoverFilterParams;
            // Set before InitializeComponent so the handle bindings resolve against the band view
            // model on first load.
            this.DataContext = xoverFilterParams;

            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// handle is being dragged, handle each shape's case
        /// </summary>
        private void dragHandle_HandleMoved(MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            // get the mouse location on the plot control, as a typical pt
            Point mouseLocation = mouseEventArgs.GetPosition(plotRectangle);

            // Mouse capture is held by at most one element, so at most one frequency moves per
            // event. Positions are taken relative to plotRectangle, the same reference the plot
            // areas are sized to. With no handle captured, the event does nothing.
            if (xoverHpFrequencyHandle.IsMouseCaptured)
                XoverBodePlot.MoveHpFrequency(mouseLocation);

            else if (xoverLpFrequencyHandle.IsMouseCaptured)
                XoverBodePlot.MoveLpFrequency(mouseLocation);

        }

        /// <summary>
        /// make this filter the selected one to edit
        /// </summary>
        private void handle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing any handle selects this band, so the band being dragged is also the one
            // being edited.
            _xoverBandPropertyVM.SelectMe();
        }
    }

}
