/*
 * Code-behind for an expansion title bar whose visual state combines a fixed FamilyType of EXP
 * with the DeviceStatus dependency property. Each DeviceStatus change calls updateDisplayState.
 * That method passes family and status to DeviceStatusAndFamilyUiStateConverter and moves, without
 * transitions, to the state named after the resulting DEVICE_FAMILY_STATUS_UI_STATE.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    //COMM-DATA-UC
    /// <summary>
    /// Interaction logic for ExpansionTitleBar_BE.xaml
    /// </summary>
    public partial class ExpansionTitleBar_BE : UserControl
    {
        #region PUBLIC PROPERTIES
        /// <summary>
        /// The initial DEFAULT value does not run the callback, so no state is applied until the
        /// status first changes.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(ExpansionTitleBar_BE),
            (new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, new PropertyChangedCallback(OnDeviceStatusChanged))));
        #endregion

        #region INSTANCE CONSTRUCTORS

        public ExpansionTitleBar_BE()
        {
            InitializeComponent();
            // FamilyType is a plain property, so later assignments do not refresh the display
            // until DeviceStatus changes.
            this.FamilyType = FAMILY_TYPE.EXP;
        }

        #endregion

        #region PUBLIC PROPERTIES

        public FAMILY_TYPE FamilyType
        {
            get;
            set;
        }

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var d = source as ExpansionTitleBar_BE;
            if (d != null)
            {
                d.updateDisplayState();
            }
        }

        private void updateDisplayState()
        {
            DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();
            // The converter takes the family first and the status second. The remaining arguments
            // are passed as null.
            var stateObject = converter.DoConvert(new object[] { this.FamilyType, this.DeviceStatus }, null, null, null);
            // A result that is not a DEVICE_FAMILY_STATUS_UI_STATE makes this cast throw.
            VisualStateManager.GoToState(this, ((DEVICE_FAMILY_STATUS_UI_STATE)stateObject).ToString(), false);
        }

        #endregion
    }
}
