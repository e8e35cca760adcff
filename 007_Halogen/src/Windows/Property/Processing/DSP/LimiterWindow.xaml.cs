/*
 * Property window for a limiter DSP block that passes the block's view model to DSPPropertyWindow.
 * When the window mode changes and a host is connected, the LimiterProperty_VM meters are enabled
 * only in Edit mode and disabled in every other mode.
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
    /// Interaction logic for LimiterWindow.xaml
    /// </summary>
    public partial class LimiterWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public LimiterWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                var limiterVm = DataContext as LimiterProperty_VM;
                if (limiterVm != null)
                {
                    limiterVm.EnableMeters(windowMode == WINDOW_MODE.Edit);
                }

            }
        }
    }
}
