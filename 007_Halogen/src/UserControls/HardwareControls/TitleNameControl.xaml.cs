/*
 * Drives a status title's look entirely through visual states: each of its three enum dependency
 * properties picks a state named after its value. TitleNameState and UISelectionState switch
 * straight to the matching state with transitions. A DeviceStatus change goes through an
 * intermediate "AnimOut" state when the old status was OK or DEFAULT. In every other case it jumps
 * directly to the new status state via AnimToNewState, which Storyboard_Completed also calls.
 */
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.Enums;
using System.Globalization;
using System.Windows.Media.Animation;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for TitleNameControl.xaml
    /// </summary>
    public partial class TitleNameControl
    {
        /// <summary>
        /// The callback runs only on a real change, so the DEFAULT default value never triggers a
        /// state switch by itself.
        /// </summary>
        public static readonly DependencyProperty TitleNameStateProperty = DependencyProperty.Register("TitleNameState", typeof(TITLE_NAME_STATE), typeof(TitleNameControl), new FrameworkPropertyMetadata(TITLE_NAME_STATE.DEFAULT, OnTitleNameStateChanged));

        public TITLE_NAME_STATE TitleNameState
        {
            get { return (TITLE_NAME_STATE)GetValue(TitleNameStateProperty); }
            set { SetValue(TitleNameStateProperty, value); }
        }

        private static void OnTitleNameStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The enum member name is used as the visual state name, so each value needs a state
            // of the same name in the template; GoToState returns false and changes nothing when
            // none exists.
            VisualStateManager.GoToState(source as TitleNameControl, e.NewValue.ToString(), true);
        }

        public static readonly DependencyProperty UISelectionStateProperty = DependencyProperty.Register("UISelectionState", typeof(UI_SELECTION_STATE), typeof(TitleNameControl), new FrameworkPropertyMetadata(UI_SELECTION_STATE.NORMAL, OnUISelectionStateChanged));

        public UI_SELECTION_STATE UISelectionState
        {
            get { return (UI_SELECTION_STATE)GetValue(UISelectionStateProperty); }
            set { SetValue(UISelectionStateProperty, value); }
        }

        private static void OnUISelectionStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VisualStateManager.GoToState(source as TitleNameControl, e.NewValue.ToString(), true);
        }

        public static readonly DependencyProperty DeviceStatusProperty = DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(TitleNameControl), new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Enum names are compared case-insensitively as strings; for example, a change from OK
            // to any other status takes the AnimOut path, while a change from any other status to
            // OK jumps straight to the "OK" state.
            if (string.Compare(e.OldValue.ToString(), DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, CultureInfo.CurrentCulture) == 0 || // If device status changes "From" OK value, or DEFAULT value, then there's no need to animate the Glow.
                string.Compare(e.OldValue.ToString(), DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, CultureInfo.CurrentCulture) == 0)
            {
                // The new status state is not entered here; in this class it is reached only
                // through AnimToNewState.
                VisualStateManager.GoToState(source as TitleNameControl, "AnimOut", false);
            }
            else   // Otherwise, animate the Glow
            {
                (source as TitleNameControl).AnimToNewState();
            }
        }


        #region Ctor

        public TitleNameControl()
        {
            InitializeComponent();
        }

        #endregion

        private void Storyboard_Completed(object sender, EventArgs e)
        {
            AnimToNewState();
        }

        /// <summary>
        /// Reads DeviceStatus rather than the change arguments; inside the change callback the
        /// property already holds the new value, so both paths land on the same state, with no
        /// transition animation.
        /// </summary>
        private void AnimToNewState()
        {
            VisualStateManager.GoToState(this, DeviceStatus.ToString(), false);
        }
    }
}
