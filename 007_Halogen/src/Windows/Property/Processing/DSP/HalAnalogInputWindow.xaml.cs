/*
 * Code-behind for a DSP property window that loads its markup and, on mode changes, switches the
 * view model's meters on only while the window is in front mode and a host is connected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class HalAnalogInputWindow : DSPPropertyWindow
    {
        #region Constructor
        public HalAnalogInputWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
			InitializeComponent();
        }
        #endregion //Constructor

        #region PropertyWindow Overrides
        /// <summary>
        /// Called when the window is changing modes
        /// </summary>
        /// <param name="windowMode"></param>
        public override void ModeChanging(Elsalix.BridaNix.Controls.WINDOW_MODE windowMode)
        {
            // With no host connected the call does nothing, so the meters keep whatever state they
            // already had.
            if (VMLocator.MainStatic.IsHostConnected)
            {
                HalAnalogInputProperty_VM halAnalogInputPropertyVM = this.DataContext as HalAnalogInputProperty_VM;

                if (halAnalogInputPropertyVM != null)
                {
                    // Meters run only in FRONT mode; any other mode turns them off.
                    halAnalogInputPropertyVM.EnableMeters(windowMode == WINDOW_MODE.FRONT);
                }
            }
        }
        #endregion //PropertyWindow Overrides

    }
}
