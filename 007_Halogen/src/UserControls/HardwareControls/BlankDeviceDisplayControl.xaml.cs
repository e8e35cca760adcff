/*
 * Draws an empty port slot in the hardware workspace. FamilyType chooses the slot's border and
 * background brushes and its prompt text. The drag-and-drop highlight state swaps in highlight or
 * hover brushes. DeviceStatus switches between the HIDE and SHOW visual states. The family brushes
 * are shared fields that setFamilyType fills and setDnDHighlightState reuses, so family must be
 * applied before the highlight state. A mouse down selects the port, and a double click runs the
 * command that picks a model for it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel;


namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for BlankDeviceDisplayControl.xaml
    /// </summary>
    public partial class BlankDeviceDisplayControl : UserControl
    {
        #region Dependency Properties

        /// <summary> Registers a dependency property as backing store for the 'UIDnDHighlightState' property. </summary>
        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register(
                "UIDnDHighlightState", typeof(UI_DND_HIGHLIGHT_STATE), typeof(BlankDeviceDisplayControl),
                new FrameworkPropertyMetadata(UI_DND_HIGHLIGHT_STATE.NORMAL, OnUIDnDHighlightStateChanged));

        /// <summary> Gets or sets the UI hints on the actions allowed if drag-n-drop occurs</summary>
        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return (UI_DND_HIGHLIGHT_STATE)GetValue(UIDnDHighlightStateProperty); }
            set { SetValue(UIDnDHighlightStateProperty, value); }
        }

        /// <summary> Executed whenever the dependency property is modified. </summary>
        private static void OnUIDnDHighlightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it recovers the instance from source before
            // restyling.
            BlankDeviceDisplayControl control = source as BlankDeviceDisplayControl;
            if (control != null)
            {
                control.setDnDHighlightState();
            }
        }


        /// <summary> Registers a dependency property as backing store for the 'FamilyType' property. </summary>
        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register(
                "FamilyType", typeof(FAMILY_TYPE), typeof(BlankDeviceDisplayControl),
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
            BlankDeviceDisplayControl control = source as BlankDeviceDisplayControl;
            if (control != null)
            {
                control.setFamilyType();
            }
        }


        /// <summary> Registers a dependency property as backing store for the 'DeviceStatus' property. </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register(
                "DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(BlankDeviceDisplayControl),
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
            // Status OK or DEFAULT chooses HIDE. Any other status chooses SHOW only if a device
            // has been detected on the port; otherwise stateIntent is left unchanged.
            String stateIntent = String.Empty;
            // Compares enum names as case-insensitive strings. For these two names, that gives the
            // same outcome as comparing the values.
            if ((String.Compare(e.NewValue.ToString(), DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0) ||
                (String.Compare(e.NewValue.ToString(), DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0))
            {
                stateIntent = "HIDE";
            }
            else
            {
                // Requires the DataContext to be a Port_VM with a non-null DetectedDeviceVM;
                // otherwise this line throws.
                Port_VM portVM = (source as BlankDeviceDisplayControl).DataContext as Port_VM;
                if (portVM.DetectedDeviceVM.DeviceModel != DEVICE_MODEL.NONE)
                {
                    stateIntent = "SHOW";
                }
            }
            // With useTransitions false, the control jumps straight to the state without
            // animating.
            VisualStateManager.GoToState(source as BlankDeviceDisplayControl, stateIntent, false);
        }
        #endregion


        /// <summary>
        /// Family brushes, assigned by setFamilyType. They stay null until a DR or RAD family has
        /// been applied.
        /// </summary>
        Brush _brushPanelBorder;
        /// <summary>
        /// Loaded once from resources in the constructor and used for both DROP_TARGET_VALID and
        /// DROP_TARGET_HOVER.
        /// </summary>
        Brush _brushPanelBorder_Highlight;
        Brush _brushPanelBackground;
        Brush _brushPanelBackground_Hover;

        public BlankDeviceDisplayControl()
        {
            // Must run first so that _borderContent and _textblockPrompt exist. Both set methods
            // skip all work while _borderContent is null.
            InitializeComponent();

            _brushPanelBorder_Highlight = RH.Get("Brush.HardwareDeviceHighlightStroke") as Brush;
            _brushPanelBackground_Hover = RH.Get("Brush.HardwareDeviceHover") as Brush;

            // Order matters: NORMAL, DROP_TARGET_VALID and DROP_TARGET_INVALID reuse the family
            // brushes that this call sets.
            setFamilyType();
            setDnDHighlightState();
        }

        #region External events
        

        private void stackPanelRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it from bubbling to ancestors, which could otherwise
            // react to the same click.
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((Port_VM)this.DataContext);
            e.Handled = true;
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var mainVm = VMLocator.MainStatic;
            var confVm = mainVm.ConfigurationVM;
            var workspaceHwVm = confVm.HardwareWorkspaceVM;
            // The `as` cast passes null to the command when the DataContext is not a Port_VM.
            workspaceHwVm.PickPortModel.Execute(this.DataContext as Port_VM);
        }
        #endregion


        private void setFamilyType()
        {
            if (_borderContent != null)
            {
                // Any family other than DR or RAD leaves the brush fields and the prompt as they
                // were, yet still assigns those brushes to the border.
                switch (this.FamilyType)
                {
                    case FAMILY_TYPE.DR:
                        _brushPanelBorder = RH.Get("Brush.HardwareDeviceEmptyStroke.DR") as Brush;
                        _brushPanelBackground = RH.Get("Brush.HardwareDeviceEmpty.DR") as Brush;
                        _textblockPrompt.Text = SH.Get("String.Hardware.AddDRHere");
                        break;

                    case FAMILY_TYPE.RAD:
                        _brushPanelBorder = RH.Get("Brush.HardwareDeviceEmptyStroke.RAD") as Brush;
                        _brushPanelBackground = RH.Get("Brush.HardwareDeviceEmpty.RAD") as Brush;
                        _textblockPrompt.Text = SH.Get("String.Hardware.AddRADHere");

                        break;
                }
                _borderContent.BorderBrush = _brushPanelBorder;
                _borderContent.Background = _brushPanelBackground;
            }
        }

        private void setDnDHighlightState()
        {
            if (_borderContent != null)
            {
                // For example, DROP_TARGET_HOVER gives the highlight border with the hover
                // background, while DROP_TARGET_VALID keeps the family background. INVALID looks
                // exactly like NORMAL.
                switch (this.UIDnDHighlightState)
                {
                    case UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID:
                        _borderContent.BorderBrush = _brushPanelBorder_Highlight;
                        _borderContent.Background = _brushPanelBackground;
                        break;

                    case UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER:
                        _borderContent.BorderBrush = _brushPanelBorder_Highlight;
                        _borderContent.Background = _brushPanelBackground_Hover;
                        break;

                    case UI_DND_HIGHLIGHT_STATE.NORMAL:
                    case UI_DND_HIGHLIGHT_STATE.DROP_TARGET_INVALID:
                        _borderContent.BorderBrush = _brushPanelBorder;
                        _borderContent.Background = _brushPanelBackground;
                        break;
                }
            }
        }
    }
}
