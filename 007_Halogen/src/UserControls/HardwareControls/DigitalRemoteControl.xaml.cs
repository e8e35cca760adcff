/*
 * A WPF control that shows one port's device, with its DataContext expected to be a Port_VM. Three
 * dependency properties set its look: the model name is copied into the title text, the
 * drag-and-drop highlight value is used as a visual state name, and the device status picks
 * between the HIDE and SHOW visual states. Mouse input becomes commands on the hardware workspace
 * view model: a press selects the port, a double click on the title picks a port model, and a
 * double click on the device grid opens the configured device's properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Globalization;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class DigitalRemoteControl : UserControl
    {
        #region Properties

        public static readonly DependencyProperty HardwareModelProperty =
           DependencyProperty.Register("HardwareModel", typeof(DEVICE_MODEL), typeof(DigitalRemoteControl),
                          new FrameworkPropertyMetadata(DEVICE_MODEL.DEFAULT, OnHardwareModelChanged));

        public DEVICE_MODEL HardwareModel
        {
            get { return (DEVICE_MODEL)GetValue(HardwareModelProperty); }
            set { SetValue(HardwareModelProperty, value); }
        }

        /// <summary>
        /// Writes the enum member's name into the title text, so DEFAULT shows as "DEFAULT". The
        /// cast assumes the source is a DigitalRemoteControl.
        /// </summary>
        private static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                (source as DigitalRemoteControl).drTitle.txtControlType.Text = e.NewValue.ToString();
            }
        }

        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register("UIDnDHighlightState", typeof(UI_DND_HIGHLIGHT_STATE), typeof(DigitalRemoteControl),
                          new FrameworkPropertyMetadata(UI_DND_HIGHLIGHT_STATE.NORMAL, OnUIDnDHighlightStateChanged));

        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return (UI_DND_HIGHLIGHT_STATE)GetValue(UIDnDHighlightStateProperty); }
            set { SetValue(UIDnDHighlightStateProperty, value); }
        }
        /// <summary>
        /// The enum member's name is used directly as the visual state name, so each
        /// UI_DND_HIGHLIGHT_STATE member needs a state of the same name in the XAML. The transition
        /// is animated.
        /// </summary>
        private static void OnUIDnDHighlightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VisualStateManager.GoToState(source as DigitalRemoteControl, e.NewValue.ToString(), true);
        }

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(Enums.DEVICE_STATUS_UI_LEVEL), typeof(DigitalRemoteControl),
            new FrameworkPropertyMetadata(Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public Enums.DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (Enums.DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        /// <summary>
        /// OK and DEFAULT, compared by name with case ignored, hide the status indicator. Any other
        /// status shows it only when a device model was detected on the port. For example, an error
        /// status with a detected model of DEFAULT leaves state empty, and that empty name is what
        /// gets passed on. Reading DetectedDeviceVM throws if the DataContext is not a Port_VM or
        /// no detected device is set.
        /// </summary>
        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            string state = string.Empty;
            if (string.Compare(e.NewValue.ToString(), Enums.DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(e.NewValue.ToString(), Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                state = "HIDE";
            else if (((source as DigitalRemoteControl).DataContext as Port_VM).DetectedDeviceVM.DeviceModel != DEVICE_MODEL.DEFAULT)
                state = "SHOW";
            VisualStateManager.GoToState(source as DigitalRemoteControl, state, false);
        }

        #endregion

        #region Init

        public DigitalRemoteControl()
        {
            InitializeComponent();

            // This must run after InitializeComponent, which creates gridDevice.
            CursorHelper.SetOnElement(ElsalixCursorType.Expansions, gridDevice);
            

        }
        #endregion

        #region Event Handlers to move

        /// <summary>
        /// The direct cast throws if DataContext is not a Port_VM. Marking the event handled stops
        /// it bubbling to MouseDown handlers on parent elements.
        /// </summary>
        private void stackPanelRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((Port_VM)DataContext);
            e.Handled = true;
        }

        private void titleNameControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The as-cast passes null to PickPortModel when DataContext is not a Port_VM.
            VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute(DataContext as Port_VM);
        }
        private void gridDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the second click of a double click acts. A triple click (ClickCount 3) does
            // nothing.
            if (e.ClickCount == 2)
            {
                // Assumes the port's configured device is a Device_VM; otherwise reading
                // PropertyVM throws.
                BaseProperty_VM propVM = ((DataContext as Port_VM).ConfiguredDeviceVM as Device_VM).PropertyVM;
                VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(propVM);
            }
        }
        #endregion
    }
}
