/*
 * Drives the visual state of a display control from two dependency properties. DeviceStatus always
 * switches to the state named after the new status. HardwareModel switches to the state named
 * after the new model only while the Port_VM data context's configured Device_VM still has Model
 * NONE. Both switches jump without transition animations.
 */
using System.Windows.Controls;
using System.Windows;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class RadDisplayControl_BE : UserControl
    {

        public static readonly DependencyProperty HardwareModelProperty = (DependencyProperty)DependencyProperty.Register(
            "HardwareModel",
            typeof(DEVICE_MODEL),
            typeof(RadDisplayControl_BE),
            new FrameworkPropertyMetadata(DEVICE_MODEL.NONE, OnHardwareModelChanged)
        );

        public DEVICE_MODEL HardwareModel
        {
            get { return (DEVICE_MODEL)GetValue(HardwareModelProperty); }
            set { SetValue(HardwareModelProperty, value); }
        }

        static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var value = string.Empty;
            // A boxed enum value is never null, so this check passes on every change. The cast
            // chain then needs the DataContext to be a Port_VM whose ConfiguredDeviceVM is a
            // Device_VM.
            if (e.NewValue != null)
            {
                var device = (((RadDisplayControl_BE)source).DataContext as Port_VM).ConfiguredDeviceVM as Device_VM;
                if (device.Model == DEVICE_MODEL.NONE)
                {

                    VisualStateManager.GoToState((RadDisplayControl_BE)source, e.NewValue.ToString(), false);
                }
            }
        }

        public static readonly DependencyProperty DeviceStatusProperty = (DependencyProperty)DependencyProperty.Register(
            "DeviceStatus",
            typeof(DEVICE_STATUS_UI_LEVEL),
            typeof(RadDisplayControl_BE),
            new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged)
        );

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
          // For example, a new status of DEFAULT asks for a state named DEFAULT; a name with no
          // matching state changes nothing.
          var stateName = e.NewValue.ToString();
          VisualStateManager.GoToState((RadDisplayControl_BE)source, stateName, false);
        }

        public RadDisplayControl_BE()
        {
            InitializeComponent();
        }
    }
}
