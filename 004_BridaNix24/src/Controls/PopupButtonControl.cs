/*
 * A templated content control whose template supplies a button and a popup: pressing the button
 * raises the bubbling PopupOpening routed event and then opens the popup. Handlers can therefore
 * prepare or change the content before it shows. Both template parts are looked up each time the
 * template is applied. Without a popup part, a click does nothing and no event is raised.
 * ClosePopup lets code close the popup again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class PopupButtonControl : ContentControl.
    /// A button that opens its content in a popup; raises PopupOpening first.
    /// </summary>
    public class PopupButtonControl : ContentControl
    {
        #region	Routed Event

        public static readonly RoutedEvent PopupOpeningEvent = EventManager.RegisterRoutedEvent(
            "PopupOpening", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PopupButtonControl));

        public event RoutedEventHandler PopupOpening
        {
            add { AddHandler(PopupOpeningEvent, value); }
            remove { RemoveHandler(PopupOpeningEvent, value); }
        }

        #endregion

        #region	Constructor

        static PopupButtonControl()
        {
            // Points the default style key at this type, so the theme supplies the template that
            // holds PART_Button and PART_Popup.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupButtonControl),
                new FrameworkPropertyMetadata(typeof(PopupButtonControl)));
        }

        #endregion

        #region	UI Component.

        // Template parts: PART_Button opens PART_Popup, which shows the content.
        private ButtonBase _partButton = null;
        private Popup _partPopup = null;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one of another type, leaves the field null, which the null checks
            // below turn into no-ops.
            _partButton = this.GetTemplateChild("PART_Button") as ButtonBase;
            _partPopup = this.GetTemplateChild("PART_Popup") as Popup;

            if (_partButton != null)
            {
                _partButton.Click += new RoutedEventHandler(partButton_Click);
            }
        }

        public void ClosePopup()
        {
            if (_partPopup != null)
            {
                _partPopup.IsOpen = false;
            }
        }

        private void partButton_Click(object sender, RoutedEventArgs e)
        {
            if (_partPopup != null)
            {
                // Raised while the popup is still closed, so handlers run before it opens.
                RaiseEvent(new RoutedEventArgs(PopupOpeningEvent, this));
                _partPopup.IsOpen = true;
            }
        }

        #endregion
    }
}
