/*
 * DSP property window that, on each mode change while the host is connected, enables the view
 * model's meters for LIVE mode and disables them otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for RadMicInputWindow.xaml
    /// </summary>
    public partial class RadMicInputWindow : DSPPropertyWindow
    {
        public RadMicInputWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                // An as-cast, so a DataContext of another type yields null and the meter call is
                // skipped.
                RadMicInputProperty_VM analogOutputVM = DataContext as RadMicInputProperty_VM;
                if (analogOutputVM != null)
                    analogOutputVM.EnableMeters(windowMode == WINDOW_MODE.LIVE);
            }
        }
    }
}
