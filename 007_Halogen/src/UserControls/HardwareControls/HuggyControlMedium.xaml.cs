using System;
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class HuggyControlMedium : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Each value's name is used as a visual state name, so enum members and the XAML state
        /// names must match.
        /// </summary>
        public static readonly DependencyProperty UISelectionStateProperty =
            DependencyProperty.Register("UISelectionState", typeof(UI_SELECTION_STATE), typeof(HuggyControlMedium),
                new FrameworkPropertyMetadata(UI_SELECTION_STATE.NORMAL, OnUISelectionStateChanged));

        public UI_SELECTION_STATE UISelectionState
        {
            get { return (UI_SELECTION_STATE)GetValue(UISelectionStateProperty); }
            set { SetValue(UISelectionStateProperty, value); }
        }

        private static void OnUISelectionStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Passes true for useTransitions, so state changes can animate.
            VisualStateManager.GoToState(source as HuggyControlMedium, e.NewValue.ToString(), true);
        }

        /// <summary>
        /// Status names are also used as visual state names by AnimToNewState.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
           DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(HuggyControlMedium),
                                       new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        /// <summary>
        /// If we came from an OK state, going to a non-OK state requires an Error/warning feedback/animation
        /// If we're not already in an OK state-- the current animation trigger overrides while in progress.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Out animation can only be triggered out from either the OK or the DEFAULT state.
            if (string.Compare(e.OldValue.ToString(), DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(e.OldValue.ToString(), DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                // Leaving OK or DEFAULT plays AnimOut without switching to the new status state;
                // the return leaves that switch to AnimToNewState, run from Storyboard_Completed.
                VisualStateManager.GoToState(source as HuggyControlMedium, "AnimOut", false);
                return;
            }

            (source as HuggyControlMedium).AnimToNewState();
        }

        #endregion // Dependency Properties

        public HuggyControlMedium()
        {
            InitializeComponent();
        }

        #region Event Handling

        /// <summary>
        /// The End State regardless always goes to the current DeviceStatus
        /// If the current DeviceStatus is the default state or OK,  AnimOut works
        /// some other state though and the new state animation overrides a presently 
        /// running Out animation in progress...
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            // Reads DeviceStatus when the storyboard ends, so if the status changed during the
            // animation the latest value is shown.
            AnimToNewState();
        }

        #endregion // Event Handling

        private void AnimToNewState()
        {
            // Passes false for useTransitions, so the control jumps straight to the status state.
            VisualStateManager.GoToState(this, DeviceStatus.ToString(), false);
        }
    }
}
