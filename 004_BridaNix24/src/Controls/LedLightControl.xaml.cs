/*
 * Draws a clickable LED whose look comes from named visual states. LedType picks a color family
 * (green, yellow, red or blue), and SetLedState moves the control to the lit or unlit state of
 * that family. LightState is the bindable on/off input, and every change to it goes through
 * SetLightOnState. That method only reacts for the Locate type, where it either toggles a solid
 * light or starts and stops the "BlinkAnim" storyboard. The LayoutRoot_MouseLeftButtonUp handler
 * flips LightState from the private IsOn or IsBlinking flags, so clicks and bindings share one
 * path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.Controls
{
    public partial class LedLightControl : UserControl
    {
        /// <summary>
        /// Records whether a solid Locate light is lit; the click handler reads it to compute the
        /// toggled LightState.
        /// </summary>
        private bool IsOn { get; set; }
        /// <summary>
        /// Records whether the blink storyboard is running, so a repeated turn-on does not restart
        /// it and a click knows to turn it off.
        /// </summary>
        private bool IsBlinking { get; set; }

        public LED_TYPE LedType
        {
            get { return (LED_TYPE)GetValue(LedTypeProperty); }
            set { SetValue(LedTypeProperty, value); }
        }

        // Using a DependencyProperty as the backing store for LedType.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LedTypeProperty =
            DependencyProperty.Register("LedType", typeof(LED_TYPE), typeof(LedLightControl), new FrameworkPropertyMetadata(LED_TYPE.Green, OnLedTypeChanged));

        /// <summary>
        /// Any LedType change redraws the LED unlit in the new color family, whatever LightState
        /// holds; IsOn and IsBlinking are left as they were.
        /// </summary>
        private static void OnLedTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LedLightControl light = source as LedLightControl;
            light.SetLedState(false);
        }

        public LED_BEHAVIOR LedBehavior
        {
            get { return (LED_BEHAVIOR)GetValue(LedBehaviorProperty); }
            set { SetValue(LedBehaviorProperty, value); }
        }

        // Using a DependencyProperty as the backing store for LedBehavior.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LedBehaviorProperty =
            DependencyProperty.Register("LedBehavior", typeof(LED_BEHAVIOR), typeof(LedLightControl), new FrameworkPropertyMetadata(LED_BEHAVIOR.Solid, OnLedBehaviorChanged));

        private static void OnLedBehaviorChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }

        public bool LightState
        {
            get { return (bool)GetValue(LightStateProperty); }
            set { SetValue(LightStateProperty, value); }
        }

        // Using a DependencyProperty as the backing store for LightState.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LightStateProperty =
            DependencyProperty.Register("LightState", typeof(bool), typeof(LedLightControl), new FrameworkPropertyMetadata(false, OnLightStateChanged));

        /// <summary>
        /// Bindings and clicks both end up here, and the new value is handed on unchanged.
        /// </summary>
        private static void OnLightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SetLightOnState(source as LedLightControl, (bool)e.NewValue);
        }

        public LedLightControl()
        {
            this.InitializeComponent();
            IsOn = false;
            // Called explicitly because the LedType default never raises OnLedTypeChanged, so
            // without it no visual state would be applied at start.
            SetLedState(false);

            Elsalix.BridaNix.Utilities.CursorHelper.SetOnElement(ElsalixCursorType.OVER_LOCATE, this);
        }

        /// <summary>
        /// Maps LedType plus the lit flag to a state name. For example, Warning gives "YellowOn"
        /// when lit and "Yellow" when not, Locate uses the green pair, and Default or any unlisted
        /// value falls to blue. Because every case assigns StateType, the "Off" start value is
        /// never used.
        /// </summary>
        public void SetLedState(bool lit)
        {
            string StateType = "Off";
            switch (LedType)
            {
                case LED_TYPE.Locate:
                    StateType = lit ? "GreenOn" : "Green";
                    break;

                case LED_TYPE.OK:
                case LED_TYPE.Signal:
                case LED_TYPE.AES3Lock:
                case LED_TYPE.Link:
                case LED_TYPE.RADStatus_Green:
                    StateType = lit ? "GreenOn" : "Green";
                    break;

                case LED_TYPE.Warning:
                case LED_TYPE.Conductor:
                    StateType = lit ? "YellowOn" : "Yellow";
                    break;

                case LED_TYPE.Error:
                case LED_TYPE.Overload:
                case LED_TYPE.RADStatus_Red:
                    StateType = lit ? "RedOn" : "Red";
                    break;

                case LED_TYPE.Default:
                default:
                    StateType = lit ? "BlueOn" : "Blue";
                    break;
            }

            // The name must match a visual state in the control's XAML; GoToState returns false
            // and changes nothing when no such state exists.
            VisualStateManager.GoToState(this, StateType, true);
        }

        /// <summary>
        /// Works only when enabled. It toggles from the internal flag rather than from LightState:
        /// with a blink running, IsBlinking is true, so LightState becomes false and the blink
        /// stops. Marking the event handled keeps the release from bubbling to parent elements.
        /// </summary>
        private void LayoutRoot_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if( this.IsEnabled )
            {
                if (LedBehavior == LED_BEHAVIOR.Blinking)
                {
                    LightState = !IsBlinking;
                }
                else
                {
                    LightState = !IsOn;
                }
                e.Handled = true;
            }
        }

        private void BlinkMe()
        {
            // Begun as controllable (second argument true), which the later Stop(light) call needs
            // in order to affect this storyboard.
            Storyboard sb = (Storyboard)FindResource("BlinkAnim");
            sb.Begin(this, true);
        }

        /// <summary>
        /// Only Locate lights respond; other types ignore LightState. In blinking mode, turning on
        /// starts the storyboard only if it is not already running, and turning off stops it. In
        /// solid mode, the flag is stored and shown.
        /// </summary>
        private static void SetLightOnState(LedLightControl light, bool turnOn)
        {
            if (light.LedType == LED_TYPE.Locate)
            {
                if (light.LedBehavior == LED_BEHAVIOR.Blinking)
                {
                    if (turnOn)
                    {
                        if (!light.IsBlinking)
                        {
                            light.BlinkMe();
                        }
                        light.IsBlinking = true;
                    }
                    else
                    {
                        light.IsBlinking = false;
                        Storyboard sb = (Storyboard)light.FindResource("BlinkAnim");
                        sb.Stop(light);
                        // Applied after stopping so the LED settles in the unlit green state
                        // rather than on whatever frame the animation was showing.
                        light.SetLedState(false);
                    }
                }
                else
                {
                    light.IsOn = turnOn;
                    light.SetLedState(light.IsOn);
                }
            }
        }
    }
}
