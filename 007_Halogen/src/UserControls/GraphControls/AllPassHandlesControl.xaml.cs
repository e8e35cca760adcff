using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// The frequency and bandwidth handles of one all-pass filter, dragged over the plot rectangle.
    /// </summary>
    public partial class AllPassHandlesControl : UserControl
    {
        private readonly BindableRectangle plotRectangle;

        public AllPassHandlesControl(BindableRectangle plotRectangle, AllPassFilterProperty_VM allPassFilterParams,
            AllPassBodePlot allPassBodePlot)
        {
            this.plotRectangle = plotRectangle;
            AllPassFilterPropertyVM = allPassFilterParams;
            AllPassBodePlot = allPassBodePlot;
            DataContext = allPassFilterParams;

            InitializeComponent();
        }

        public AllPassBodePlot AllPassBodePlot { get; private set; }

        public AllPassFilterProperty_VM AllPassFilterPropertyVM { get; private set; }

        private void dragHandle_HandleMoved(MouseEventArgs mouseEventArgs, HandleType handleType)
        {
            Point mouseLocation = mouseEventArgs.GetPosition(plotRectangle);

            if (handleType == HandleType.FREQUENCY)
                AllPassBodePlot.MoveFrequency(mouseLocation);
            else if (handleType == HandleType.BANDWIDTH_LEFT)
                AllPassBodePlot.MoveBandwidth(mouseLocation, AllPassBodePlot.BwHandleSide.Left);
            else if (handleType == HandleType.BANDWIDTH_RIGHT)
                AllPassBodePlot.MoveBandwidth(mouseLocation, AllPassBodePlot.BwHandleSide.Right);
        }

        /// <summary>
        /// make this filter the selected one to edit
        /// </summary>
        private void handle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            AllPassProperty_VM allPassPropertyVM = AllPassFilterPropertyVM.AllPassPropertyVM;
            if (allPassPropertyVM != null)
            {
                allPassPropertyVM.SelectedAllPassIndex = allPassPropertyVM.AllPassFilters.IndexOf(AllPassFilterPropertyVM);
            }
        }
    }
}
