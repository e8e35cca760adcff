/*
 * ImageButton is a Button carrying three image slots as dependency properties, one each for the
 * normal, hot and down looks. The static constructor registers them without metadata, so each
 * defaults to null, and points the default style key at this type. The class holds no logic of its
 * own; which image appears when is decided by the style keyed by ImageButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class ImageButton : Button.
    /// </summary>
    public class ImageButton : Button
    {
        #region	Dependency Property

        public static readonly DependencyProperty ImageNormalProperty;
        public static readonly DependencyProperty ImageHotProperty;
        public static readonly DependencyProperty ImageDownProperty;

        #endregion

        #region		Initialization.

        /// <summary>
        /// A static constructor runs once, before the first instance is made or any static member
        /// is used, so the properties are registered before any XAML can set them.
        /// </summary>
        static ImageButton()
        {
            ImageNormalProperty =
                DependencyProperty.Register("ImageNormal",
                typeof(ImageSource),
                typeof(ImageButton));

            ImageHotProperty =
                DependencyProperty.Register("ImageHot",
                typeof(ImageSource),
                typeof(ImageButton));

            ImageDownProperty =
                DependencyProperty.Register("ImageDown",
                typeof(ImageSource),
                typeof(ImageButton));

            // With this override, the default style is looked up under the ImageButton type
            // instead of being inherited from Button.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton),
                new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        #endregion

        #region	Dependency Interface.

        public ImageSource ImageNormal
        {
            get { return (ImageSource)GetValue(ImageNormalProperty); }
            set { SetValue(ImageNormalProperty, value); }
        }

        public ImageSource ImageHot
        {
            get { return (ImageSource)GetValue(ImageHotProperty); }
            set { SetValue(ImageHotProperty, value); }
        }

        public ImageSource ImageDown
        {
            get { return (ImageSource)GetValue(ImageDownProperty); }
            set { SetValue(ImageDownProperty, value); }
        }

        #endregion
    }
}
