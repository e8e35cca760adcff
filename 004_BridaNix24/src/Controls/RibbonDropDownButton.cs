/*
 * A button for a ribbon drop-down that carries Text, Icon, IconAreaWidth and IsChecked for its
 * template. It finds the Popup hosting it when first loaded and closes that popup before raising
 * its click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    public class RibbonDropDownButton : Button
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text", typeof(string), typeof(RibbonDropDownButton),
                new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                "Icon", typeof(ImageSource), typeof(RibbonDropDownButton),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IconAreaWidthProperty =
            DependencyProperty.Register(
                "IconAreaWidth", typeof(GridLength), typeof(RibbonDropDownButton),
                new FrameworkPropertyMetadata(new GridLength(29)));

        /// <summary>
        /// Nullable with a default of null. Button itself has no check behaviour, so this holds
        /// only what callers and the template set.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(
                "IsChecked", typeof(bool?), typeof(RibbonDropDownButton),
                new FrameworkPropertyMetadata(null));

        private Popup _popup;
        /// <summary>
        /// Loaded can fire again when the button is re-added to a visual tree; this flag limits the
        /// popup lookup to the first time.
        /// </summary>
        private bool _loadedEventCalled;

        public RibbonDropDownButton()
            : base()
        {
            Loaded += RibbonDropDownButton_Loaded;
        }

        void RibbonDropDownButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
            {
                return;
            }
            _loadedEventCalled = true;

            // Walks up to the root of the visual tree. f ends as that root if it is a
            // FrameworkElement, or null otherwise. If the root's logical Parent is a Popup, that
            // popup is recorded as the host.
            Visual v = this;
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

        public GridLength IconAreaWidth
        {
            get { return (GridLength)GetValue(IconAreaWidthProperty); }
            set { SetValue(IconAreaWidthProperty, value); }
        }

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Closes the host popup first, then lets Button raise Click and run its command.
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
