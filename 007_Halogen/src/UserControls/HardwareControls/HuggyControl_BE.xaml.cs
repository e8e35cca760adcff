/*
 * Code-behind for a control whose visual state depends on two dependency properties, DeviceStatus
 * and FamilyType, so either one can be bound. A change to either runs updateDisplayState. That
 * method passes the current family and status to DeviceStatusAndFamilyUiStateConverter and moves,
 * without transitions, to the VisualState named after the result. Because both inputs are read
 * fresh each time, the order in which the two bindings arrive does not change the final state.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for HuggyControl_BE.xaml
    /// </summary>
    public partial class HuggyControl_BE : UserControl
    {
        #region PUBLIC PROPERTIES
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(HuggyControl_BE),
            (new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, new PropertyChangedCallback(OnDeviceStatusChanged))));

        /// <summary>
        /// Defaults to FAMILY_TYPE.DEFAULT. Unlike the expansion controls, the family comes from
        /// outside through binding or XAML rather than being fixed in the constructor.
        /// </summary>
        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register("FamilyType", typeof(FAMILY_TYPE), typeof(HuggyControl_BE),
            (new FrameworkPropertyMetadata(FAMILY_TYPE.DEFAULT, new PropertyChangedCallback(OnFamilyTypeChanged))));
        #endregion

        #region INSTANCE CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the HuggyControl_BE class.
        /// </summary>
        public HuggyControl_BE()
        {
            InitializeComponent();
        }

        #endregion

        #region PUBLIC PROPERTIES

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var d = source as HuggyControl_BE;
            if (d != null)
            {
                d.updateDisplayState();
            }
        }

        /// <summary>
        /// Category groups the property under "Elsalix" in a designer's property grid, Hidden keeps
        /// designer serialization from writing it, and Bindable(true) marks it as a binding target.
        /// </summary>
        [
        Category("Elsalix"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public FAMILY_TYPE FamilyType
        {
            get { return (FAMILY_TYPE)GetValue(FamilyTypeProperty); }
            set { SetValue(FamilyTypeProperty, value); }
        }

        /// <summary>
        /// Recomputing on a family change is what lets a later family assignment correct a state
        /// first chosen from the DEFAULT family.
        /// </summary>
        private static void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var d = source as HuggyControl_BE;
            if (d != null)
            {
                d.updateDisplayState();
            }
        }

        private void updateDisplayState()
        {
            DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();
            // Family goes first and status second in the converter's input array. The remaining
            // arguments are passed as null.
            var stateObject = converter.DoConvert(new object[] { this.FamilyType, this.DeviceStatus }, null, null, null);
            // If the converter returns anything other than a DEVICE_FAMILY_STATUS_UI_STATE, this
            // cast throws. A name with no matching VisualState leaves the display unchanged.
            VisualStateManager.GoToState(this, ((DEVICE_FAMILY_STATUS_UI_STATE)stateObject).ToString(), false);
        }

        #endregion
    }
}
