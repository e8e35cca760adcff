using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Stands in until the views issue: HardwareControlWindow.xaml(.cs) needs views not built yet. The property window, bound to its view model,
    /// without its controls. Delete this file when the real window builds.
    /// </summary>
    public class HardwareControlWindow : PropertyWindow
    {
        #region Construction

        public HardwareControlWindow(HardwareControlProperty_VM hardwareControlPropertyVM)
        {
            DataContext = hardwareControlPropertyVM;
        }

        #endregion
    }
}
