/*
 * Turns mouse input on a bird's-eye map into navigation requests to the NavigationManager_VM found
 * in DataContext. Dragging the resize thumb sends its delta to ResizeVR, dragging the pan thumb
 * sends its delta to PanVR, and releasing the left button sends the click position to
 * CenterOnBEPosition. Each handler does nothing when DataContext is not that view model.
 */
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Managers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls
{
    public partial class BirdsEyeNavControl
    {
        private bool _initialized;

        public BirdsEyeNavControl()
        {
            InitializeComponent();
        }

        #region SIZING THE VR

        /// <summary>
        /// Handles a drag on the resize thumb. The view model gets the raw delta, and the thumb
        /// itself is moved by the same amount on its Canvas.
        /// </summary>
        private void VR_ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var nav = DataContext as NavigationManager_VM;
            if (nav != null)
            {
                var change = new Point(e.HorizontalChange, e.VerticalChange);
                nav.ResizeVR(change);

                var resizeThumb = e.OriginalSource as Thumb;

                //Set the left of the thumb to the new left value
                Canvas.SetLeft(resizeThumb, Canvas.GetLeft(resizeThumb) + e.HorizontalChange);
                // Applies the vertical part of the delta to the thumb's Canvas position. For
                // example, a delta of (5, -3) moves the thumb 5 right and 3 up.
                Canvas.SetTop(resizeThumb, Canvas.GetTop(resizeThumb) + e.VerticalChange);
            }
        }

        #endregion


        #region PANNING WITH THE VR

        /// <summary>
        /// Unlike the resize handler, this one does not move the thumb. Only the delta is passed to
        /// PanVR.
        /// </summary>
        private void VR_PanThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var nav = DataContext as NavigationManager_VM;
            if (nav != null)
            {
                var change = new Point(e.HorizontalChange, e.VerticalChange);
                nav.PanVR(change);
            }
        }

        #endregion

        private void BE_Container_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var element = e.Source as FrameworkElement;
            var nav = DataContext as NavigationManager_VM;
            if (nav != null)
            {
                // The position is measured relative to the element that raised the event, not to
                // this control, so the view model receives coordinates in that element's space.
                var position = e.GetPosition(element);
                nav.CenterOnBEPosition(position);
            }
        }

        /// <summary>
        /// Finds the pan thumb by name in the visual tree and gives it the alternate cursor.
        /// _initialized becomes true only when that thumb is found.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var thumb = this.FindChild<Thumb>("VR_PanThumb");
            if (thumb != null)
            {
                CursorHelper.SetOnElement(ElsalixCursorType.Alternate, thumb);
                _initialized = true;
            }
        }
    }
}
