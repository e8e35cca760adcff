/*
 * Loads the LED settings user control's XAML; DeviceWindow stacks it when the device declares
 * LEDSETTING.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Interaction logic for LEDSettingsControl.xaml
    /// </summary>
    public partial class LEDSettingsControl: UserControl
    {
        public LEDSettingsControl()
        {
            InitializeComponent();
        }
    }
}
