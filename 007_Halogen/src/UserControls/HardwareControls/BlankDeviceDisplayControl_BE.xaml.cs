using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;


namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for BlankDeviceDisplayControl_BE.xaml
    /// </summary>
    public partial class BlankDeviceDisplayControl_BE : UserControl
    {
        #region Dependency Properties

        /// <summary> Registers a dependency property as backing store for the 'DeviceStatus' property. </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register(
                "DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(BlankDeviceDisplayControl_BE),
                new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        /// <summary> Gets or sets the device status of the model configured in this port. </summary>
        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        /// <summary> Executed whenever the dependency property is modified. </summary>
        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {

            BlankDeviceDisplayControl_BE control = source as BlankDeviceDisplayControl_BE;
            if (control != null)
            {
                // The state depends on both properties, so a change to either one recomputes it
                // from the current pair.
                control.updateDisplayState();
            }
        }


        /// <summary> Registers a dependency property as backing store for the 'FamilyType' property. </summary>
        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register(
                "FamilyType", typeof(FAMILY_TYPE), typeof(BlankDeviceDisplayControl_BE),
                new FrameworkPropertyMetadata(default(FAMILY_TYPE), OnFamilyTypeChanged));

        /// <summary> Gets or sets the FamilyType property.  This dependency property indicates the device model to load. </summary>
        [Bindable(true)]
        [Category("Elsalix")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FAMILY_TYPE FamilyType
        {
            get { return (FAMILY_TYPE)GetValue(FamilyTypeProperty); }
            set { SetValue(FamilyTypeProperty, value); }
        }

        /// <summary> Executed whenever the dependency property is modified. </summary>
        private static void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            BlankDeviceDisplayControl_BE control = source as BlankDeviceDisplayControl_BE;
            if (control != null)
            {
                control.updateDisplayState();
            }
        }

        #endregion

        public BlankDeviceDisplayControl_BE()
        {
            // No visual state is set here. WPF does not run change callbacks for default values,
            // so a state is only applied once either property changes.
            InitializeComponent();
        }

        private void updateDisplayState()
        {
            DeviceStatusAndFamilyUiStateConverter conv = new DeviceStatusAndFamilyUiStateConverter();
            // The converter is given the family first and the status second, so keep this order.
            Object[] parms = { FamilyType, DeviceStatus };

            // This cast throws InvalidCastException if DoConvert returns anything other than a
            // DEVICE_FAMILY_STATUS_UI_STATE.
            DEVICE_FAMILY_STATUS_UI_STATE visualState = (DEVICE_FAMILY_STATUS_UI_STATE)conv.DoConvert(parms, null, null, null);
            // The enum member name doubles as the visual state name, so each
            // DEVICE_FAMILY_STATUS_UI_STATE member needs a VisualState of the same name in the
            // XAML. If none matches, GoToState returns false and the look stays as it was. Passing
            // false jumps to the state without running transitions.
            VisualStateManager.GoToState(this, visualState.ToString(), false);
        }
    }
}
