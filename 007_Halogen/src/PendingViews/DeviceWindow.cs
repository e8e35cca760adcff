using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Stands in until the views issue: DeviceWindow.xaml(.cs) needs views not built yet. The device's
    /// property window, bound to its view model, without its settings. Delete this file when the real
    /// window builds.
    /// </summary>
    public class DeviceWindow : PropertyWindow
    {
        #region Construction

        public DeviceWindow(BaseHardwareProperty_VM baseHardwarePropertyVM)
        {
            DataContext = baseHardwarePropertyVM;
        }

        #endregion
    }
}
