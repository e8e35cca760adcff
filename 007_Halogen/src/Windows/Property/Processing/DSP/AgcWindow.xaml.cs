/*
 * Property window for an Agc DSP block, built on DSPPropertyWindow with the block's view model
 * handed to the base constructor. On a window mode change while a host is connected, it turns the
 * AgcProperty_VM meters on for Edit mode and off for any other mode.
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
    /// Interaction logic for AgcWindow.xaml
    /// </summary>
    public partial class AgcWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public AgcWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            if (VMLocator.MainStatic.IsHostConnected)
            {
                var agcPropVm = DataContext as AgcProperty_VM;
                if (agcPropVm != null)
                {
                    agcPropVm.EnableMeters(windowMode == WINDOW_MODE.Edit);
                }

            }
        }
    }
}
