/*
 * ImageCheckButton is a ToggleButton carrying image slots for the normal, hot and down looks, plus
 * a ShowHotImage switch, all as dependency properties. The static constructor registers the three
 * image properties without metadata, so they default to null, gives ShowHotImage a default of
 * true, and points the default style key at this type. Nothing in this class reads these values;
 * the checked state and which image shows are left to the ToggleButton base and the style keyed by
 * ImageCheckButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// public class ImageCheckButton : ToggleButton.
    /// </summary>
    public class ImageCheckButton : ToggleButton
    {
        #region Constants

        /// <summary>
        /// keys to define a default style fo image button.
        /// </summary>
        public static readonly DependencyProperty ImageNormalProperty;
        /// <summary>
        /// Registered without metadata, so its default value is null.
        /// </summary>
        public static readonly DependencyProperty ImageHotProperty;
        public static readonly DependencyProperty ImageDownProperty;
        public static readonly DependencyProperty ShowHotImageProperty;
        #endregion

        #region Construcotr

        /// <summary>
        /// Register event.
        /// </summary>
        static ImageCheckButton()
        {
            ImageNormalProperty =
                DependencyProperty.Register("ImageNormal",
                typeof(ImageSource),
                typeof(ImageCheckButton));

            ImageHotProperty =
                DependencyProperty.Register("ImageHot",
                typeof(ImageSource),
                typeof(ImageCheckButton));

            ImageDownProperty =
                DependencyProperty.Register("ImageDown",
                typeof(ImageSource),
                typeof(ImageCheckButton));

            // Defaults to true, so a style reading this property shows the hot image unless a user
            // of the control sets it to false.
            ShowHotImageProperty =
                DependencyProperty.Register("ShowHotImage",
                typeof(bool),
                typeof(ImageCheckButton),
                new FrameworkPropertyMetadata(true));

            // With this override, the default style is looked up under the ImageCheckButton type
            // instead of being inherited from ToggleButton.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageCheckButton),
                new FrameworkPropertyMetadata(typeof(ImageCheckButton)));
        }
        #endregion

        #region	Control Interface.

        /// <summary>
        /// Image.
        /// </summary>
        public ImageSource ImageNormal
        {
            get { return (ImageSource)GetValue(ImageNormalProperty); }
            set { SetValue(ImageNormalProperty, value); }
        }

        /// <summary>
        /// Hot Image.
        /// </summary>
        public ImageSource ImageHot
        {
            get { return (ImageSource)GetValue(ImageHotProperty); }
            set { SetValue(ImageHotProperty, value); }
        }

        /// <summary>
        /// Down Image.
        /// </summary>
        public ImageSource ImageDown
        {
            get { return (ImageSource)GetValue(ImageDownProperty); }
            set { SetValue(ImageDownProperty, value); }
        }

        /// <summary>
        /// Show Hot Image.
        /// </summary>
        public bool ShowHotImage
        {
            get { return (bool)GetValue(ShowHotImageProperty); }
            set { SetValue(ShowHotImageProperty, value); }
        }
        #endregion
    }
}
