/*
 * Property window for an expander DSP block that passes the block's view model to
 * DSPPropertyWindow. When the window mode changes with a host connected, the ExpanderProperty_VM
 * meters are enabled in Edit mode and disabled in all other modes.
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
    /// Interaction logic for ExpanderWindow.xaml
    /// </summary>
    public partial class ExpanderWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public ExpanderWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                var expanderVm = DataContext as ExpanderProperty_VM;
                if (expanderVm != null)
                {
                    expanderVm.EnableMeters(windowMode == WINDOW_MODE.Edit);
                }

            }
        }
    }
}
