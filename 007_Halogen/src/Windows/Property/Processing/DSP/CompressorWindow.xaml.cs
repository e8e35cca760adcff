/*
 * Property window for a compressor DSP block that passes the block's view model to
 * DSPPropertyWindow. When the window mode changes and a host is connected, it enables the
 * CompressorProperty_VM meters only for Edit mode and disables them for every other mode.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.View.UserControls.GraphControls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for CompressorWindow.xaml
    /// </summary>
    public partial class CompressorWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public CompressorWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                var compressorVm = DataContext as CompressorProperty_VM;
                if (compressorVm != null)
                {
                    compressorVm.EnableMeters(windowMode == WINDOW_MODE.Edit);
                }

            }
        }
    }
}
