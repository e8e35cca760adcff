#region ----- Using Directives -----

using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.BridaNix.Controls;

#endregion

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Logic for MatrixMixerWindow.xaml
    /// </summary>
    public partial class MatrixMixerWindow
    {
        #region Constructor
        
        public MatrixMixerWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();

            // A step of 1.0 on both bars makes each arrow click or track click move by one unit.
            _verticalScrollBar.LargeChange = 1.0;
            _verticalScrollBar.SmallChange = 1.0;
            _horizontalScrollBar.LargeChange = 1.0;
            _horizontalScrollBar.SmallChange = 1.0;
        }
        #endregion
        /// <summary>
        /// Meters run only in OPERATE mode while connected. When disconnected, the call is ignored
        /// and the meters keep their state.
        /// </summary>
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            // Only Enable meters if the host is connected.
            if (VMLocator.MainStatic.IsHostConnected == false) return;
            // Grab the View Model.
            var viewModel = this.DataContext as MixerProperty_VM;
            // Enable or disable based on the window mode.
            if (viewModel != null)
                viewModel.MatrixProxyVM.EnableMeters((windowMode == WINDOW_MODE.OPERATE));

        }
    } // END class
} // END namespace
