/*
 * A drop-down control whose template supplies a grid, a popup and a content presenter; the Popup
 * property's value is shown in that presenter. While the popup is open, the grid holds mouse
 * capture over its subtree. The popup closes on a click landing on the grid itself, on Escape or
 * Enter, or when the application is deactivated. The deactivation handler is attached when the
 * popup opens and removed when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Elsalix.BridaNix.Controls
{
    public class RibbonPopupOnlyButtonControl : UserControl
    {
        private Grid _partGrid;
        private Popup _partPopup;
        private ContentPresenter _partContentPresenterDropDown;

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text", typeof(string), typeof(RibbonPopupOnlyButtonControl),
                new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                "Icon", typeof(ImageSource), typeof(RibbonPopupOnlyButtonControl),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty DropDownToolTipProperty =
            DependencyProperty.Register(
                "DropDownToolTip", typeof(string), typeof(RibbonPopupOnlyButtonControl),
                new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Holds any object as the drop-down content, not a Popup control; the value is placed into
        /// PART_ContentPresenterDropDown.
        /// </summary>
        public static readonly DependencyProperty PopupProperty =
            DependencyProperty.Register(
                "Popup", typeof(object), typeof(RibbonPopupOnlyButtonControl),
                new FrameworkPropertyMetadata(null, OnPopupChanged));

        public RibbonPopupOnlyButtonControl()
        {
        }

        /// <summary>
        /// Template parts may be missing. Handlers are wired only when both the grid and the popup
        /// exist, which lets the handlers below use _partPopup without a check.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this._partGrid = this.GetTemplateChild("PART_GridDropDown") as Grid;
            this._partPopup = this.GetTemplateChild("PART_PopupDropDown") as Popup;
            this._partContentPresenterDropDown = this.GetTemplateChild("PART_ContentPresenterDropDown") as ContentPresenter;

            if (this._partGrid != null && this._partPopup != null)
            {
                this._partGrid.PreviewMouseDown += gridDropDown_MouseDown;
                this._partGrid.KeyDown += gridDropDown_KeyDown;

                this._partPopup.Opened += popupDropDown_Opened;
                this._partPopup.Closed += popupDropDown_Closed;
            }

            if (this._partContentPresenterDropDown != null)
            {
                // Content is copied both here and in OnPopupChanged, because the Popup value may
                // be set before or after the template is applied.
                this._partContentPresenterDropDown.Content = Popup;
            }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string DropDownToolTip
        {
            get { return (string)GetValue(DropDownToolTipProperty); }
            set { SetValue(DropDownToolTipProperty, value); }
        }

        public object Popup
        {
            get { return GetValue(PopupProperty); }
            set { SetValue(PopupProperty, value); }
        }

        private static void OnPopupChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RibbonPopupOnlyButtonControl rp = o as RibbonPopupOnlyButtonControl;
            if (rp != null && rp._partContentPresenterDropDown != null)
            {
                rp._partContentPresenterDropDown.Content = rp.Popup;
            }
        }

        #region drop down
        /// <summary>
        /// With SubTree capture, mouse input outside the grid is still routed to it, so a click
        /// outside reaches gridDropDown_MouseDown with the grid as OriginalSource.
        /// </summary>
        private void popupDropDown_Opened(object sender, EventArgs e)
        {
            if (this._partGrid != null)
            {
                Mouse.Capture(this._partGrid, CaptureMode.SubTree);
            }

            // Attached on each opening and detached in popupDropDown_Closed, so the application
            // event holds no reference to this control while the popup is closed.
            Application.Current.Deactivated += Application_Deactivated;
        }

        private void Application_Deactivated(object sender, EventArgs e)
        {
            this._partPopup.IsOpen = false;
        }

        /// <summary>
        /// Capture is released only if the grid still holds it; CaptureMode.None releases it.
        /// </summary>
        private void popupDropDown_Closed(object sender, EventArgs e)
        {
            if (Mouse.Captured == this._partGrid)
            {
                Mouse.Capture(this._partGrid, CaptureMode.None);
            }

            Application.Current.Deactivated -= Application_Deactivated;
        }
        #endregion

        #region generic purpose event handler
        /// <summary>
        /// A click on an element inside the grid has that element as OriginalSource and leaves the
        /// popup open; only input landing on the grid itself closes it.
        /// </summary>
        private void gridDropDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.Captured == this._partGrid && e.OriginalSource == this._partGrid)
            {
                this._partPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Escape and Enter both just close the popup; any other key leaves it open.
        /// </summary>
        private void gridDropDown_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this._partPopup.IsOpen = false;
            }
            else if (e.Key == Key.Enter)
            {
                this._partPopup.IsOpen = false;
            }
        }
        #endregion
    }
}
