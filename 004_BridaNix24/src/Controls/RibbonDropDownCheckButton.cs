/*
 * A toggle button for a ribbon drop-down that picks its icon from its checked state when loaded.
 * Like RibbonDropDownButton, it closes its host popup on click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    public class RibbonDropDownCheckButton : System.Windows.Controls.Primitives.ToggleButton
    {
        private Popup _popup;

        public RibbonDropDownCheckButton()
            : base()
        {
            Loaded += RibbonDropDownButton_Loaded;
        }

        /// <summary>
        /// Runs on every Loaded with no first-time guard, so the icon and popup are refreshed each
        /// time the button enters a visual tree. A null IsChecked leaves Icon unchanged, and an
        /// RH.Get result that is not an ImageSource becomes null.
        /// </summary>
        void RibbonDropDownButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsChecked == true)
            {
                Icon = RH.Get("Image.DropDown_Checked") as ImageSource;
            }
            else if (IsChecked == false)
            {
                Icon = RH.Get("Image.DropDown_UnChecked") as ImageSource;
            }

            //Locate the enclosing popup and record it so we can close it when we click this button; other wise it will just stay there.
            Visual v = this;
            // f ends as the visual root if that root is a FrameworkElement; only a root whose
            // logical Parent is a Popup is recorded.
            FrameworkElement f = null;
            while (v != null)
            {
                f = v as FrameworkElement;
                v = VisualTreeHelper.GetParent(v) as Visual;
            }
            if (f != null)
            {
                _popup = f.Parent as Popup;
            }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text", typeof(string), typeof(RibbonDropDownCheckButton),
                new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                "Icon", typeof(ImageSource), typeof(RibbonDropDownCheckButton),
                new FrameworkPropertyMetadata(null));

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

        /// <summary>
        /// The popup closes before base.OnClick toggles IsChecked and raises Click. The icon is
        /// chosen only when loaded, so a toggle here does not swap it.
        /// </summary>
        protected override void OnClick()
        {
            if (_popup != null)
            {
                _popup.IsOpen = false;
            }

            base.OnClick();
        }
    }
}
