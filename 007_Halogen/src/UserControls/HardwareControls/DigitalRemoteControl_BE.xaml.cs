/*
 * Code-behind for a WPF control whose visual state follows its DeviceStatus dependency property.
 * Each new status value is turned into a state name with ToString and applied through
 * VisualStateManager without transitions. The HardwareModel dependency property has an empty
 * change callback, so setting it only stores the value for bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Enums;


namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    //COMM-DATA-UC
    /// <summary>
    /// Interaction logic for DigitalRemoteControl_BE.xaml
    /// </summary>
    public partial class DigitalRemoteControl_BE : UserControl
    {
        #region DEPENDENCY PROPERTIES

        /// <summary>
        /// Defaults to DEVICE_MODEL.DEFAULT. The registered callback does no work, so a change here
        /// never alters the visual state.
        /// </summary>
        public static readonly DependencyProperty HardwareModelProperty =
            DependencyProperty.Register("HardwareModel", typeof(DEVICE_MODEL), typeof(DigitalRemoteControl_BE),
            (new FrameworkPropertyMetadata(DEVICE_MODEL.DEFAULT, new PropertyChangedCallback(OnHardwareModelChanged))));

        /// <summary>
        /// WPF runs the change callback only when the effective value changes, so a control left at
        /// DEFAULT never has a state applied by this code.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(DigitalRemoteControl_BE),
            (new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, new PropertyChangedCallback(OnDeviceStatusChanged))));


        #endregion

        #region PUBLIC CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the DigitalRemoteControl_BE class.
        /// </summary>
        public DigitalRemoteControl_BE()
        {
            InitializeComponent();
        }

        #endregion

        #region PUBLIC PROPERTIES

        public DEVICE_MODEL HardwareModel
        {
            get { return (DEVICE_MODEL)GetValue(HardwareModelProperty); }
            set { SetValue(HardwareModelProperty, value); }
        }

        private static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }


        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The state name is the enum member's name, so each DEVICE_STATUS_UI_LEVEL member
            // needs a VisualState of the same name in the XAML. For an unknown name GoToState
            // returns false and the display stays as it was.
            string stateName = e.NewValue.ToString();
            VisualStateManager.GoToState(source as FrameworkElement, stateName, false);
        }


        #endregion
    }
}
