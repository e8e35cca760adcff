/*
 * When the window's mode changes and the host is connected, it passes true to the view model's
 * EnableMeters for LIVE mode and false for all other modes.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for RadLineDigitalOutputWindow.xaml
    /// </summary>
    public partial class RadLineDigitalOutputWindow : DSPPropertyWindow
    {
        public RadLineDigitalOutputWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                // If DataContext is not this view model type, the as-cast gives null and nothing
                // is called.
                RadLineDigitalOutputProperty_VM analogOutputVM = DataContext as RadLineDigitalOutputProperty_VM;
                if (analogOutputVM != null)
                    analogOutputVM.EnableMeters(windowMode == WINDOW_MODE.LIVE);
            }
        }
    }
}
