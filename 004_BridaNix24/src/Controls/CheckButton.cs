/*
 * CheckButton is a ToggleButton whose named template parts are rearranged in code into a
 * horizontal or vertical layout, with an optional arrow glyph. The constructor hooks Initialized,
 * where IsBorderless decides once whether the borderless style is assigned. OnApplyTemplate then
 * caches four named parts and calls UpdateLayout, which sizes the grid rows and columns, places
 * the image and text, and shows, shapes or hides the arrow. Orientation and ArrowDirection have no
 * change callback, so the layout follows them only when a template is applied or when a caller
 * runs UpdateLayout directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class CheckButton : ToggleButton.
    /// </summary>
    public class CheckButton : ToggleButton
    {
        #region	Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckButton()
        {
            // Initialized is raised after property values from markup are set, so an IsBorderless
            // written in XAML is already in place when the handler reads it.
            this.Initialized += new EventHandler(CheckButton_Initialized);
        }

        #endregion

        #region	Event Handler

        // Initialized.
        private void CheckButton_Initialized(object sender, EventArgs e)
        {
            // The check runs only here, at initialization; setting IsBorderless later changes the
            // property but not the Style, and a true value replaces any Style given in markup with
            // a local one.
            if (this.IsBorderless == true)
            {
                // An explicit cast, so a non-null result that is not a Style throws
                // InvalidCastException at this point.
                this.Style = (Style)RH.Get("RFUI.Style.CheckButtonBorderless");
            }
        }

        #endregion

        #region	Dependency Property

        /// <summary>
        /// Text.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CheckButton), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Icon.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(CheckButton), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// ArrowDirection.
        /// </summary>
        public static readonly DependencyProperty ArrowDirectionProperty =
            DependencyProperty.Register("ArrowDirection", typeof(ARROW_DIRECTION), typeof(CheckButton), new FrameworkPropertyMetadata(ARROW_DIRECTION.None));

        /// <summary>
        /// IsBorderless.
        /// </summary>
        public static readonly DependencyProperty IsBorderlessProperty =
            DependencyProperty.Register("IsBorderless", typeof(bool), typeof(CheckButton), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Orientation.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(System.Windows.Controls.Orientation), typeof(CheckButton), new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Horizontal));

        #endregion

        #region	Dependency Accessor.

        /// <summary>
        /// Text.
        /// </summary>
        public string Text
        {
            // Defaults to an empty string, not null, through the registered metadata.
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Icon.
        /// </summary>
        public ImageSource Icon
        {
            // Defaults to null; UpdateLayout checks the image part's Source, not this property,
            // when choosing between the image and text-only arrangements.
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// ArrowDirection.
        /// </summary>
        public ARROW_DIRECTION ArrowDirection
        {
            // Defaults to None, which collapses the arrow part in UpdateLayout.
            get { return (ARROW_DIRECTION)GetValue(ArrowDirectionProperty); }
            set { SetValue(ArrowDirectionProperty, value); }
        }

        /// <summary>
        /// IsBorderless.
        /// </summary>
        public bool IsBorderless
        {
            // Read only by the Initialized handler, so only its value at that moment matters for
            // the style.
            get { return (bool)GetValue(IsBorderlessProperty); }
            set { SetValue(IsBorderlessProperty, value); }
        }

        /// <summary>
        /// Orientation.
        /// </summary>
        public System.Windows.Controls.Orientation Orientation
        {
            // Defaults to Horizontal; any other value takes the vertical branch of UpdateLayout.
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        #endregion

        #region	UI Component.

        // Key controls.
        // These controls defined in the OnApplyTemplate.
        // Because sometimes these controls getting from OnApplyTemplate might be NULL, Don't use: private Control _control = null;
        private Grid _partGrid = null;
        /// <summary>
        /// These stay null until OnApplyTemplate runs, and also whenever the template lacks a part
        /// with that name and type, so every use in UpdateLayout is guarded by a null check.
        /// </summary>
        private Image _partImage = null;
        private TextBlock _partText = null;
        private Path _partArrow = null;

        // Define template.
        // This method defined in the windows's template, so we can modifiy the layout dynamically.
        //
        // No matter how the template changed, but the UI elements must maintained its name.
        // YES Element:
        // PART_GridContent.
        // PART_Image.
        // PART_Text.
        // PART_Arrow.
        //
        // Otherwise the code in OnApplyTemplate will never find corresponding UI element.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Get parts.
            _partGrid = this.GetTemplateChild("PART_GridContent") as Grid;
            // The as-casts turn a missing part, or one of another type, into null instead of an
            // exception, and UpdateLayout then skips the steps that need that part.
            _partImage = this.GetTemplateChild("PART_Image") as Image;
            _partText = this.GetTemplateChild("PART_Text") as TextBlock;
            _partArrow = this.GetTemplateChild("PART_Arrow") as Path;

            // Layout.
            this.UpdateLayout(this.Orientation, this.ArrowDirection);
        }

        /// <summary>
        /// UpdateLayout.
        /// </summary>
        /// <param name="orientation"></param>
        /// <param name="arrowDirection"></param>
        public void UpdateLayout(System.Windows.Controls.Orientation orientation, ARROW_DIRECTION arrowDirection)
        {
            // Arrow handling depends only on the arrow part, so it still runs when the grid, image
            // or text part is missing.
            if (_partArrow != null)
            {
                // Using simple layout.
                ARROW_DIRECTION arrow = arrowDirection;
                switch (arrow)
                {
                    case ARROW_DIRECTION.None:
                        _partArrow.Visibility = System.Windows.Visibility.Collapsed;
                        break;

                    // Right uses a shape 4 pixels wide and 8 high; Down swaps these to 8 wide and
                    // 4 high.
                    case ARROW_DIRECTION.Right:
                        _partArrow.Visibility = System.Windows.Visibility.Visible;
                        _partArrow.Data = (Geometry)RH.Get("RFUI.Path.RightArrow");
                        _partArrow.Width = 4;
                        _partArrow.Height = 8;
                        break;

                    case ARROW_DIRECTION.Down:
                        _partArrow.Visibility = System.Windows.Visibility.Visible;
                        _partArrow.Data = (Geometry)RH.Get("RFUI.Path.DownArrow");
                        _partArrow.Width = 8;
                        _partArrow.Height = 4;
                        break;

                    // Any ARROW_DIRECTION value other than Right or Down is handled like None and
                    // hides the arrow.
                    default:
                        _partArrow.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                }
            }

            // The horizontal layout needs all three of grid, image and text; if any is missing,
            // nothing in this branch changes.
            if (orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                if (_partGrid != null && _partImage != null && _partText != null)
                {
                    // The choice depends on the image part's Source at the moment of the call, so
                    // a Source that arrives later keeps the layout chosen here until UpdateLayout
                    // runs again.
                    if (_partImage.Source != null)
                    {
                        // The grid becomes one 20-pixel row (row 1 is zero high) and a 20-pixel
                        // image column followed by an Auto text column; the template's grid must
                        // define at least two rows and two columns, or this indexing throws.
                        _partGrid.RowDefinitions[0].Height = new GridLength(20, GridUnitType.Pixel);
                        _partGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                        _partGrid.ColumnDefinitions[0].Width = new GridLength(20, GridUnitType.Pixel);
                        _partGrid.ColumnDefinitions[1].Width = GridLength.Auto;
                        // A 16 by 16 image in the 20 by 20 cell leaves 4 pixels of slack in each
                        // direction.
                        _partImage.Width = 16;
                        _partImage.Height = 16;
                        Grid.SetColumn(_partImage, 0);
                        Grid.SetColumnSpan(_partImage, 1);
                        Grid.SetRow(_partImage, 0);
                        // Spanning both rows includes the zero-height second row, so the image's
                        // cell is the full 20-pixel height.
                        Grid.SetRowSpan(_partImage, 2);
                        _partText.HorizontalAlignment = HorizontalAlignment.Left;
                        Grid.SetColumn(_partText, 1);
                        Grid.SetColumnSpan(_partText, 1);
                        Grid.SetRow(_partText, 0);
                        Grid.SetRowSpan(_partText, 2);
                    }
                    else
                    {
                        // Without an image, the first row and column size to the text and the
                        // second column shrinks to zero, so the text spanning both columns sets
                        // the grid's size alone.
                        _partGrid.RowDefinitions[0].Height = GridLength.Auto;
                        _partGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                        _partGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                        _partGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                        _partImage.Visibility = System.Windows.Visibility.Collapsed;
                        _partText.HorizontalAlignment = HorizontalAlignment.Center;
                        Grid.SetColumn(_partText, 0);
                        Grid.SetColumnSpan(_partText, 2);
                        Grid.SetRow(_partText, 0);
                        Grid.SetRowSpan(_partText, 2);
                    }
                }
            }
            else if (_partGrid != null)
            {
                // Vertical layout gives the image a fixed 40-pixel top row and the text a star row
                // that takes the remaining height; these grid sizes are set even when the image or
                // text part is missing.
                _partGrid.RowDefinitions[0].Height = new GridLength(40, GridUnitType.Pixel);
                _partGrid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                _partGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                _partGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                if (_partImage != null && _partText != null)
                {
                    // A 32 by 32 image in the 40-pixel row leaves 8 pixels of height to spare.
                    _partImage.Width = 32;
                    _partImage.Height = 32;
                    Grid.SetColumn(_partImage, 0);
                    Grid.SetColumnSpan(_partImage, 2);
                    Grid.SetRow(_partImage, 0);
                    Grid.SetRowSpan(_partImage, 1);
                    _partText.HorizontalAlignment = HorizontalAlignment.Center;
                    // Clears whatever margin the template gave the text part, so the centered
                    // caption sits flush under the image.
                    _partText.Margin = new Thickness(0, 0, 0, 0);
                    Grid.SetColumn(_partText, 0);
                    Grid.SetColumnSpan(_partText, 2);
                    Grid.SetRow(_partText, 1);
                    Grid.SetRowSpan(_partText, 1);
                }
            }
        }

        #endregion
    }
}
