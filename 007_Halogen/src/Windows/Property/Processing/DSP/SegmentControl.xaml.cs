/*
 * A user control for a segment. Its Orientation dependency property lays out the inner
 * _dropPaneControl: a vertical segment turns the pane on its side along the left edge, and a
 * horizontal one keeps it upright along the top.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for SegmentControl.xaml
    /// </summary>
    public partial class SegmentControl : UserControl
    {
        #region Orientation

        /// <summary>
        /// The default is NONE. The callback runs only on an actual change, so the pane keeps its
        /// XAML layout until Orientation becomes VERTICAL or HORIZONTAL, and a later change back to
        /// NONE leaves the last layout in place.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(SEGMENT_ORIENTATION), typeof(SegmentControl),
                new FrameworkPropertyMetadata(SEGMENT_ORIENTATION.NONE, new PropertyChangedCallback(OnOrientationChanged)));

        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Elsalix")]
        public SEGMENT_ORIENTATION Orientation
        {
            get { return (SEGMENT_ORIENTATION)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        private static void OnOrientationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SegmentControl owner = o as SegmentControl;
            if (owner != null)
            {
                // The callback reads owner.Orientation, which already holds the new value. The two
                // margins mirror each other: (-7, 9, 0, 7) for vertical and (9, -7, 7, 0) for
                // horizontal. Either way the pane sits 7 outside the left or top edge and is inset
                // 9 and 7 at the two ends of its length.
                if (owner.Orientation == SEGMENT_ORIENTATION.VERTICAL)
                {
                    owner._dropPaneControl.Margin = new Thickness(-7, 9, 0, 7);
                    owner._dropPaneControl.HorizontalAlignment = HorizontalAlignment.Left;
                    owner._dropPaneControl.VerticalAlignment = VerticalAlignment.Stretch;
                    // LayoutTransform is used rather than RenderTransform, so the rotated size
                    // takes part in layout. The horizontal branch sets a 0 rotation to undo an
                    // earlier vertical one.
                    owner._dropPaneControl.LayoutTransform = new RotateTransform(-90);
                }
                else if (owner.Orientation == SEGMENT_ORIENTATION.HORIZONTAL)
                {
                    owner._dropPaneControl.Margin = new Thickness(9, -7, 7, 0);
                    owner._dropPaneControl.HorizontalAlignment = HorizontalAlignment.Stretch;
                    owner._dropPaneControl.VerticalAlignment = VerticalAlignment.Top;
                    owner._dropPaneControl.LayoutTransform = new RotateTransform(0);
                }
            }
        }

        #endregion

        #region Initialization

        public SegmentControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
