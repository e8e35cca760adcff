/*
 * Property window for a ducker DSP block, built on DSPPropertyWindow with the block's view model.
 * On a mode change while a host is connected, it switches the DuckerProperty_VM meters on for Edit
 * mode and off for any other mode.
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
    /// Interaction logic for DuckerWindow.xaml
    /// </summary>
    public partial class DuckerWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public DuckerWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                var duckerVm = DataContext as DuckerProperty_VM;
                if (duckerVm != null)
                {
                    duckerVm.EnableMeters(windowMode == WINDOW_MODE.Edit);
                }

            }
        }
    }
}
