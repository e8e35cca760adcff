/*
 * Builds a device property window by stacking one settings control per feature the device
 * declares. The constructor stores the property view model as DataContext and caches the device
 * family and model, then, once InitializeComponent has created the stack panel, calls
 * addDeviceSettings once. That method tests DEVICE_PROPERTY flags and the host connection state in
 * a fixed order, so controls appear top to bottom as name, locate, status, LED, backlight,
 * channels, family-specific mode, then serial number; addDRSettings picks the DR mode control by
 * model.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.View.UserControls.CommonControls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Interaction logic for DeviceWindow.xaml
    /// </summary>
    public partial class DeviceWindow
    {        
        #region Private Members

        private BaseHardwareProperty_VM _baseHardwarePropertyVM;
        private FAMILY_TYPE _family;
        private DEVICE_MODEL _model;

        #endregion Private Members

        #region Constructors

        public DeviceWindow(BaseHardwareProperty_VM baseHardwarePropertyVM)
        {
            _baseHardwarePropertyVM = baseHardwarePropertyVM;
            DataContext = _baseHardwarePropertyVM;
            _family = _baseHardwarePropertyVM.DeviceVM.Family;
            _model = _baseHardwarePropertyVM.DeviceVM.Model;
            InitializeComponent();
            // addDeviceSettings adds into _stackpanelSettings, which exists only after
            // InitializeComponent has loaded the XAML, so this order is required.
            addDeviceSettings();
        }

        #endregion Constructors

        #region Private Methods

        private void addDeviceSettings()
        {
            // Device name and alias, if defined
            if ((_baseHardwarePropertyVM.DeviceVM.PropertySet & DEVICE_PROPERTY.NAME) == DEVICE_PROPERTY.NAME)
            {
                // Each flag test needs every bit of the flag set in PropertySet; a set NAME flag
                // gets a NameControl bound to DeviceVM rather than to the window's view model.
                addSettingsToDialog(new NameControl { DataContext = _baseHardwarePropertyVM.DeviceVM });
            }
            // Device locate and alias, if connected
            if ((_baseHardwarePropertyVM.DeviceVM.PropertySet & DEVICE_PROPERTY.LOCATE) == DEVICE_PROPERTY.LOCATE)
            {
                // When the host is connected the locate control is shown; otherwise the plain name
                // control takes its place.
                if (VMLocator.MainStatic.IsHostConnected)
                {
                    addSettingsToDialog(new NameLocateControl());
                }
                else
                {
                    addSettingsToDialog(new NameControl { DataContext = _baseHardwarePropertyVM.DeviceVM });
                }
            }
            // Device status and health, if connected
            if (VMLocator.MainStatic.IsHostConnected && ((_baseHardwarePropertyVM.DeviceVM.PropertySet & DEVICE_PROPERTY.STATUS) == DEVICE_PROPERTY.STATUS))
            {
                addSettingsToDialog(new StatusAndHealthControl());
            }
            // Device LED settings, if defined
            if ((_baseHardwarePropertyVM.DeviceVM.PropertySet & DEVICE_PROPERTY.LEDSETTING) == DEVICE_PROPERTY.LEDSETTING)
            {
                // Controls given no DataContext, like this one, inherit the window's DataContext,
                // the property view model, once added to the panel.
                addSettingsToDialog(new LEDSettingsControl());
            }
            // Backlight settings, if defined
            if ((_baseHardwarePropertyVM.DeviceVM.PropertySet & DEVICE_PROPERTY.BACKLIGHT) == DEVICE_PROPERTY.BACKLIGHT)
            {
                addSettingsToDialog(new BacklightSettingsControl());
            }
            // Referencing channels, if defined
            if ((_baseHardwarePropertyVM.DeviceVM.PropertySet & DEVICE_PROPERTY.REFERENCING_CHANNELS) == DEVICE_PROPERTY.REFERENCING_CHANNELS)
            {
                addSettingsToDialog(new AudioChannelsControl());
            }
            // Device Family-specific Hardware
            if (_family == FAMILY_TYPE.DR)
            {
                addDRSettings();
            }
            else if (_family == FAMILY_TYPE.LOGIC)
            {
                addSettingsToDialog(new LogicInModeControl());
            }
            else if (_family == FAMILY_TYPE.RELAY)
            {
                addSettingsToDialog(new RelayOutModeControl());
            }
            // Serial number, if connected
            if (VMLocator.MainStatic.IsHostConnected && _family != FAMILY_TYPE.LOGIC)
            {
                // Shown only while the host is connected, and for every family except LOGIC.
                addSettingsToDialog(new SerialNumberControl());
            }            
        }

        private void addDRSettings()
        {
            // Only models DR1, DR2 and DR3 get a mode control; any other DR model adds nothing.
            switch (_model)
            {
                case DEVICE_MODEL.DR1:
                    addSettingsToDialog(new DR1ModeControl());
                    break;
                case DEVICE_MODEL.DR2:
                    addSettingsToDialog(new DR2ModeControl());
                    break;
                case DEVICE_MODEL.DR3:
                    addSettingsToDialog(new DR3ModeControl());
                    break;
                default:                    
                    break;
            }            
        }

        /// <summary>
        /// Adds the specified device settings control to the window.
        /// </summary>
        /// <param name="element"></param>
        private void addSettingsToDialog(UIElement element)
        {            
            // Appends, so the panel shows controls in the order this method is called.
            _stackpanelSettings.Children.Add(element);            
        }


        #endregion Private Methods        
    }
}
