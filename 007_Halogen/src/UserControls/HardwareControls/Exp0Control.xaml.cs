/*
 * A port expansion control that draws its panel with brushes chosen by the drag-and-drop highlight
 * state, and switches a status indicator through visual states. The constructor loads four brushes
 * and then applies the current highlight state once. Later changes to UIDnDHighlightState reapply
 * it through setDnDHighlightState, which only changes _borderContent. DeviceStatus hides the
 * indicator for OK or DEFAULT and shows it for other statuses when a device model was detected.
 * Mouse presses select the port and double clicks pick its model through hardware workspace
 * commands, so the DataContext is expected to be a Port_VM.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Globalization;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp0Control : BaseHardwareControl
    {
        /// <summary>
        /// These brushes are loaded once in the constructor. A highlight change then only swaps
        /// brush references on _borderContent.
        /// </summary>
        Brush _brushPanelBorder;
        Brush _brushPanelBorder_Highlight;
        Brush _brushPanelBackground;
        Brush _brushPanelBackground_Hover;
        #region Properties
        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register("UIDnDHighlightState", typeof(UI_DND_HIGHLIGHT_STATE), typeof(Exp0Control),
            new FrameworkPropertyMetadata(UI_DND_HIGHLIGHT_STATE.NORMAL, OnUIDnDHighlightStateChanged));

        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return (UI_DND_HIGHLIGHT_STATE)GetValue(UIDnDHighlightStateProperty); }
            set { SetValue(UIDnDHighlightStateProperty, value); }
        }
        private static void OnUIDnDHighlightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast makes the callback do nothing when the source is not an Exp0Control.
            Exp0Control expControl = source as Exp0Control;
            if (expControl != null)
                expControl.setDnDHighlightState();
        }

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(Enums.DEVICE_STATUS_UI_LEVEL), typeof(Exp0Control),
            new FrameworkPropertyMetadata(Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public Enums.DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (Enums.DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // For example, status OK gives HIDE. A non-OK status with no detected model (DEFAULT)
            // leaves state empty. The DataContext must be a Port_VM with a detected device, or the
            // else branch throws.
            string state = string.Empty;
            if (string.Compare(e.NewValue.ToString(), Enums.DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(e.NewValue.ToString(), Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                state = "HIDE";
            else if (((source as Exp0Control).DataContext as Port_VM).DetectedDeviceVM.DeviceModel != DEVICE_MODEL.DEFAULT)
                state = "SHOW";
            VisualStateManager.GoToState(source as Exp0Control, state, false);
        }

        #endregion

        #region Init

        public Exp0Control()
        {
            InitializeComponent();

            // Each result is cast with as, so a value that is not a Brush leaves the field null,
            // and setDnDHighlightState would then assign null to the border.
            _brushPanelBorder = RH.Get("Brush.HardwareDeviceEmptyStroke.EXP") as Brush;
            _brushPanelBackground = RH.Get("Brush.HardwareDeviceEmpty.EXP") as Brush;
            _brushPanelBorder_Highlight = RH.Get("Brush.HardwareDeviceHighlightStroke") as Brush;
            _brushPanelBackground_Hover = RH.Get("Brush.HardwareDeviceHover") as Brush;

            // The property-changed callback does not fire for the default NORMAL value. Without
            // this call, the border would keep its XAML brushes until the first highlight change.
            setDnDHighlightState();

        }
        #endregion

        #region Event Handlers to move

        private void LayoutRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The direct cast throws for a DataContext that is not a Port_VM. Marking the event
            // handled keeps parent MouseDown handlers from seeing the press.
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((Port_VM)DataContext);
            e.Handled = true;
        }
        #endregion
        #region Events

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Passes null to PickPortModel when the DataContext is not a Port_VM.
            VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute(DataContext as Port_VM);
        }

        #endregion

        #region methods
        /// <summary>
        /// NORMAL and DROP_TARGET_INVALID both use the plain border and background.
        /// DROP_TARGET_VALID changes only the border to the highlight brush. DROP_TARGET_HOVER uses
        /// the highlight border and the hover background. Any other value leaves both brushes as
        /// they are.
        /// </summary>
        private void setDnDHighlightState()
        {
            // Skips the update while _borderContent is not set.
            if (_borderContent != null)
            {

                switch (UIDnDHighlightState)
                {
                    case UI_DND_HIGHLIGHT_STATE.NORMAL:
                    case UI_DND_HIGHLIGHT_STATE.DROP_TARGET_INVALID:

                        _borderContent.BorderBrush = _brushPanelBorder;
                        _borderContent.Background = _brushPanelBackground;
                        break;
                    case UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID:
                        _borderContent.BorderBrush = _brushPanelBorder_Highlight;
                        _borderContent.Background = _brushPanelBackground;
                        break;
                    case UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER:
                        _borderContent.BorderBrush = _brushPanelBorder_Highlight;
                        _borderContent.Background = _brushPanelBackground_Hover;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
