/*
 * DSP property window that switches the view model's meters on in LIVE mode and off in any other
 * mode, and does so only while the host is connected.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for Rad16InputWindow.xaml
    /// </summary>
    public partial class Rad16InputWindow : DSPPropertyWindow
    {
        public Rad16InputWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                // With a DataContext of some other type, the as-cast yields null and no meter call
                // is made.
                Rad16InputProperty_VM analogOutputVM = DataContext as Rad16InputProperty_VM;
                if (analogOutputVM != null)
                    analogOutputVM.EnableMeters(windowMode == WINDOW_MODE.LIVE);
            }
        }
    }
}
