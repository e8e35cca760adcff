/*
 * Keeps a title bar's visual state in step with a device family type and a device status. Both
 * values are dependency properties, and a change to either one runs updateDisplayState. That
 * method passes both current values to a converter and moves the control, without transitions, to
 * the visual state named by the converter's result. WPF calls the change callbacks only when a
 * stored value really changes, so a control left at both defaults never calls the converter.
 * TitleText has no callback and only carries a string for binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel.Enums;

using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.View.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class TypeTitleBarControl_BE : UserControl
    {
        /// <summary>
        /// Identifies the <see cref="FamilyType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register(
                name:"FamilyType",
                propertyType: typeof(FAMILY_TYPE),
                ownerType: typeof(TypeTitleBarControl_BE),
                typeMetadata: new FrameworkPropertyMetadata(
                    FAMILY_TYPE.ANALOG_INPUT,
                    OnFamilyTypeChanged));

        /// <summary>
        /// Bindings, styles and animations set the value through SetValue directly and skip this
        /// setter, so any reaction belongs in OnFamilyTypeChanged.
        /// </summary>
        public FAMILY_TYPE FamilyType
        {
            get { return (FAMILY_TYPE)GetValue(FamilyTypeProperty); }
            set { SetValue(FamilyTypeProperty, value); }
        }

        /// <summary>
        /// The cast only lets through instances of this control; any other source is ignored.
        /// </summary>
        static private void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e )
        {
            TypeTitleBarControl_BE control = source as TypeTitleBarControl_BE;
            if (control != null)
            {
                control.updateDisplayState();
            }
        }


        /// <summary>
        /// Identifies the <see cref="TitleText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty =
            DependencyProperty.Register(
                name: "TitleText",
                propertyType: typeof(string),
                ownerType: typeof(TypeTitleBarControl_BE)
           );

        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }


        /// <summary>
        /// Identifies the <see cref="DeviceStatus"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register(
                name: "DeviceStatus",
                propertyType: typeof(DEVICE_STATUS_UI_LEVEL),
                ownerType: typeof(TypeTitleBarControl_BE),
                typeMetadata: new FrameworkPropertyMetadata(
                    DEVICE_STATUS_UI_LEVEL.DEFAULT, 
                    OnDeviceStatusChanged)
           );

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        static private void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            TypeTitleBarControl_BE control = source as TypeTitleBarControl_BE;
            if (control != null)
            {
                control.updateDisplayState();
            }
        }

        /// <summary>
        /// The converter receives the values in the order family type, then status. The name of the
        /// resulting enum member must match a visual state in the XAML, because GoToState looks the
        /// state up by that string and changes nothing if no state has that name.
        /// </summary>
        void updateDisplayState()
        {
            Elsalix.Rooster.View.Converters.DeviceStatusAndFamilyUiStateConverter converter = new Elsalix.Rooster.View.Converters.DeviceStatusAndFamilyUiStateConverter();

            object[] values = new object[2] { FamilyType, DeviceStatus };

            DEVICE_FAMILY_STATUS_UI_STATE state = (DEVICE_FAMILY_STATUS_UI_STATE)converter.DoConvert(values, null, null, null);

            // Without transitions, the control jumps straight to the new state.
            VisualStateManager.GoToState(this, state.ToString(), false);
        }


        public TypeTitleBarControl_BE()
        {
            // InitializeComponent loads the XAML, including the visual state groups that
            // updateDisplayState switches between.
            InitializeComponent();
        }
    }
}
