/*
 * Code-behind for an expansion-family control that picks its visual state from two inputs: a fixed
 * FamilyType of EXP and the DeviceStatus dependency property. Each change of DeviceStatus runs
 * updateDisplayState, which passes both values to DeviceStatusAndFamilyUiStateConverter and moves
 * to the VisualState named after the result.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    //COMM-DATA-UC
    /// <summary>
    /// Interaction logic for Exp0Control_BE.xaml
    /// </summary>
    public partial class Exp0Control_BE : BaseHardwareControl
    {
        #region PUBLIC PROPERTIES
        /// <summary>
        /// The state is recomputed only from this property's callback, so the initial DEFAULT value
        /// does not by itself trigger a state change.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(Exp0Control_BE),
            (new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, new PropertyChangedCallback(OnDeviceStatusChanged))));
        #endregion

        #region INSTANCE CONSTRUCTORS

        public Exp0Control_BE()
        {
            InitializeComponent();
            // FamilyType is a plain property, not a dependency property. Changing it later does
            // not refresh the display until DeviceStatus changes again.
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
            var d = source as Exp0Control_BE;
            if (d != null)
            {
                d.updateDisplayState();
            }
        }

        private void updateDisplayState()
        {
            DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();
            // The array order, family first and status second, is the order the converter
            // receives. The remaining arguments are passed as null.
            var stateObject = converter.DoConvert(new object[] { this.FamilyType, this.DeviceStatus }, null, null, null);
            // The converter result is cast directly. A value of any other type throws
            // InvalidCastException.
            VisualStateManager.GoToState(this, ((DEVICE_FAMILY_STATUS_UI_STATE)stateObject).ToString(), false);
        }

        #endregion
    }
}
