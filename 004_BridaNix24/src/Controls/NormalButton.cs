/*
 * NormalButton is a Button whose named template parts are arranged in code for a horizontal or
 * vertical layout, with a border that is colored for the ERROR status. The constructor hooks
 * Initialized, where IsBorderless decides once whether the borderless style is assigned;
 * OnApplyTemplate caches four named parts and then applies layout and status. Status has a change
 * callback that reaches UpdateStatus, so a status change repaints at once after the template is in
 * place, while a change of Orientation needs an explicit UpdateLayout call. ToolbarButton derives
 * from this class and relies on the Initialized check for its borderless look.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class NormalButton : Button.
    /// </summary>
    public class NormalButton : Button
    {
        #region	Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public NormalButton()
        {
            // Initialized is raised after markup values and derived constructors have run, so the
            // handler sees an IsBorderless set by either, such as the true value ToolbarButton
            // sets.
            this.Initialized += new EventHandler(NormalButton_Initialized);
        }

        #endregion

        #region	Event Handler

        // Initialized.
        private void NormalButton_Initialized(object sender, EventArgs e)
        {
            // Read once; setting IsBorderless afterwards leaves the Style unchanged, and a true
            // value replaces any Style from markup with a local one.
            if (this.IsBorderless == true)
            {
                this.Style = (Style)RH.Get("RFUI.Style.NormalButtonBorderless");
            }
        }

        #endregion

        #region	Dependency Property

        /// <summary>
        /// Text.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(NormalButton), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Icon.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(NormalButton), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// IsBorderless.
        /// </summary>
        public static readonly DependencyProperty IsBorderlessProperty =
            DependencyProperty.Register("IsBorderless", typeof(bool), typeof(NormalButton), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Status.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(BUTTON_STATUS), typeof(NormalButton), new FrameworkPropertyMetadata(BUTTON_STATUS.DEFAULT, new PropertyChangedCallback(OnStatusChanged)));

        /// <summary>
        /// Orientation.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(System.Windows.Controls.Orientation), typeof(NormalButton), new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Horizontal));

        #endregion

        #region	Dependency Interface.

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
            // Defaults to null; UpdateLayout looks at the image part's Source rather than at this
            // property.
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// IsBorderless.
        /// </summary>
        public bool IsBorderless
        {
            get { return (bool)GetValue(IsBorderlessProperty); }
            set { SetValue(IsBorderlessProperty, value); }
        }

        /// <summary>
        /// Status.
        /// </summary>
        public BUTTON_STATUS Status
        {
            // Defaults to DEFAULT; every change of value runs OnStatusChanged.
            get { return (BUTTON_STATUS)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// OnStatusChanged.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private static void OnStatusChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every instance, so it recovers the button from
            // the DependencyObject; reading Status in it already returns the new value.
            NormalButton buttonControl = o as NormalButton;
            if (buttonControl != null)
            {
                // Before the template is applied, _partStatus is null and this call does nothing;
                // OnApplyTemplate calls UpdateStatus again, so a Status set early still shows.
                buttonControl.UpdateStatus(buttonControl.Status);
            }
        }

        /// <summary>
        /// Orientation.
        /// </summary>
        public System.Windows.Controls.Orientation Orientation
        {
            // Defaults to Horizontal and has no change callback, unlike Status.
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        #endregion

        #region	UI Component.

        // Key controls.
        // These controls defined in the OnApplyTemplate.
        // Because sometimes these controls getting from OnApplyTemplate might be NULL, Don't use: private Control _control = null;
        private Border _partStatus = null;
        /// <summary>
        /// These stay null until OnApplyTemplate runs, and also whenever the template lacks a part
        /// with that name and type, so each use is guarded by a null check.
        /// </summary>
        private Grid _partGrid = null;
        private Image _partImage = null;
        private TextBlock _partText = null;

        // Define template.
        // This method defined in the windows's template, so we can modifiy the layout dynamically.
        //
        // No matter how the template changed, but the UI elements must maintained its name.
        // YES Element:
        // PART_BorderStatus
        // PART_GridContent.
        // PART_Image.
        // PART_Text.
        //
        // Otherwise the code in OnApplyTemplate will never find corresponding UI element.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Get parts.
            _partStatus = this.GetTemplateChild("PART_BorderStatus") as Border;
            // The as-casts turn a missing or wrongly typed part into null instead of an exception,
            // and the update methods then skip the steps that need it.
            _partGrid = this.GetTemplateChild("PART_GridContent") as Grid;
            _partImage = this.GetTemplateChild("PART_Image") as Image;
            _partText = this.GetTemplateChild("PART_Text") as TextBlock;

            // Layout.
            UpdateLayout(this.Orientation);

            // Status.
            UpdateStatus(this.Status);
        }

        /// <summary>
        /// UpdateStatus.
        /// </summary>
        /// <param name="buttonStatus"></param>
        public void UpdateStatus(BUTTON_STATUS buttonStatus)
        {
            // Without a PART_BorderStatus border in the template, Status has no visible effect.
            if (_partStatus != null)
            {
                // Only ERROR gets a brush; every other value, DEFAULT included, sets Transparent,
                // so moving away from ERROR clears the color.
                if (buttonStatus == BUTTON_STATUS.ERROR)
                {
                    _partStatus.Background = (Brush)RH.Get("RFUI.Brush.ResourceUsage_Over");
                }
                else
                {
                    _partStatus.Background = Brushes.Transparent;
                }
            }
        }

        /// <summary>
        /// UpdateLayout.
        /// </summary>
        /// <param name="orientation"></param>
        public void UpdateLayout(System.Windows.Controls.Orientation orientation)
        {
            // The horizontal layout needs all three of grid, image and text; if any is missing,
            // nothing in this branch changes.
            if (orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                if (_partGrid != null && _partImage != null && _partText != null)
                {
                    // Decided by the image part's Source at call time, so a Source that arrives
                    // later keeps the layout chosen here until UpdateLayout runs again.
                    if (_partImage.Source != null)
                    {
                        // The grid becomes one 20-pixel row (row 1 is zero high) and a 20-pixel
                        // image column followed by an Auto text column; the template's grid must
                        // define at least two rows and two columns, or this indexing throws.
                        _partGrid.RowDefinitions[0].Height = new GridLength(20, GridUnitType.Pixel);
                        _partGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                        _partGrid.ColumnDefinitions[0].Width = new GridLength(20, GridUnitType.Pixel);
                        _partGrid.ColumnDefinitions[1].Width = GridLength.Auto;
                        // At 20 by 20 the image fills its 20-pixel row and column exactly.
                        _partImage.Width = 20;
                        _partImage.Height = 20;
                        Grid.SetColumn(_partImage, 0);
                        Grid.SetColumnSpan(_partImage, 1);
                        Grid.SetRow(_partImage, 0);
                        Grid.SetRowSpan(_partImage, 2);
                        _partText.HorizontalAlignment = HorizontalAlignment.Left;
                        // Two pixels on the left separate the text from the image, and one at the
                        // bottom lifts it slightly within the row.
                        _partText.Margin = new Thickness(2, 0, 0, 1);
                        Grid.SetColumn(_partText, 1);
                        Grid.SetColumnSpan(_partText, 1);
                        Grid.SetRow(_partText, 0);
                        Grid.SetRowSpan(_partText, 2);
                    }
                    else
                    {
                        // Without an image, the first row and column size to the text and the
                        // second column is zero, so the text spanning both columns sets the grid's
                        // size alone.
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
            else if (orientation == System.Windows.Controls.Orientation.Vertical)
            {
                // The grid rows and columns are set whenever the grid exists, even when the image
                // or text part is missing.
                if (_partGrid != null)
                {
                    _partGrid.RowDefinitions[0].Height = new GridLength(40, GridUnitType.Pixel);
                    _partGrid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                    _partGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    _partGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                    if (_partImage != null && _partText != null)
                    {
                        // A 32 by 32 image in the 40-pixel top row leaves 8 pixels of height to
                        // spare.
                        _partImage.Width = 32;
                        _partImage.Height = 32;
                        Grid.SetColumn(_partImage, 0);
                        Grid.SetColumnSpan(_partImage, 2);
                        Grid.SetRow(_partImage, 0);
                        Grid.SetRowSpan(_partImage, 1);
                        _partText.HorizontalAlignment = HorizontalAlignment.Center;
                        // Clears the 2,0,0,1 margin a horizontal layout with an image leaves
                        // behind, so a switch to vertical does not keep that offset.
                        _partText.Margin = new Thickness(0, 0, 0, 0);
                        Grid.SetColumn(_partText, 0);
                        Grid.SetColumnSpan(_partText, 2);
                        Grid.SetRow(_partText, 1);
                        Grid.SetRowSpan(_partText, 1);
                    }
                }
            }
        }

        #endregion
    }
}
