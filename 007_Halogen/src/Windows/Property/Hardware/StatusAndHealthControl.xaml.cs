/*
 * Drives the control's visual state from the device status. On the first load it reads the device
 * view model from the hardware property view model and applies the current status. It then
 * registers an observer that reapplies the status whenever DeviceStatus changes.
 */
#region Using Directives
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using System.Windows.Markup;
using Elsalix.Rooster.View.Converters;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.View.Enums;

#endregion

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    public partial class StatusAndHealthControl
    {
        #region Data
        private PropertyObserver<Device_VM> _observer;
        #endregion

        #region Constructors

        public StatusAndHealthControl() 
        {
            InitializeComponent();
            Loaded += StatusAndHealthControl_Loaded;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// This flag stops a repeated Loaded event from attaching a second observer.
        /// </summary>
        private bool _loadedEventCalled;
        private void StatusAndHealthControl_Loaded(object sender, RoutedEventArgs e) 
        {
            if (_loadedEventCalled) return;
            _loadedEventCalled = true; 

            var vm = (DataContext as BaseHardwareProperty_VM).DeviceVM;
            // The sender is this control, since it raised Loaded, and the observer's callback
            // captures it as well.
            updateDeviceStatus(sender as StatusAndHealthControl, vm.DeviceStatus);

            _observer = new PropertyObserver<Device_VM>(vm)
                .RegisterHandler(n => n.DeviceStatus, n => updateDeviceStatus(sender as StatusAndHealthControl, n.DeviceStatus));
            
        }
        private void updateDeviceStatus(StatusAndHealthControl control, DEVICE_STATUS deviceStatus) 
        {
            DeviceStatusUiLevelConverter converter = new DeviceStatusUiLevelConverter();
            // The converter maps the status to a DEVICE_STATUS_UI_LEVEL, and the level's enum name
            // becomes the visual state name, so the control's states must be named after those
            // members.
            DEVICE_STATUS_UI_LEVEL deviceStatusLevel = 
                (DEVICE_STATUS_UI_LEVEL)converter.DoConvert(deviceStatus, null, null, null);

            WPFThreadingHelper.InvokeIfRequired(()=>
                {
                    VisualStateManager.GoToState(control, deviceStatusLevel.ToString(), false);
                });
        }

        #endregion
    }

    
}
