/*
 * Shows a small circular handle on a Canvas and reports drags. X and Y are mapped to Canvas.Left
 * and Top by subtracting half the handle's size, so the point sits at the centre, and a change to
 * either re-runs that placement. A left press captures the mouse. Moves while captured with the
 * button down raise HandleMoved, and release ends the capture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// A draggable handle on a graph. X and Y are its centre in plot coordinates (bind them to a GraphHandle);
    /// while it is dragged it raises HandleMoved with the mouse event and its HandleType.
    /// </summary>
    public class GraphHandleControl : ContentControl
    {
        /// <summary>
        /// The raw mouse arguments are passed so a subscriber can take the position relative to its
        /// own element.
        /// </summary>
        public delegate void HandleMovedHandler(MouseEventArgs mouseEventArgs, HandleType handleType);

        public event HandleMovedHandler HandleMoved;

        private const double DefaultSize = 10.0;

        public static readonly DependencyProperty XProperty = DependencyProperty.Register("X", typeof(double),
            typeof(GraphHandleControl), new FrameworkPropertyMetadata(0.0, OnPositionChanged));

        public double X
        {
            get { return (double)GetValue(XProperty); }
            set { SetValue(XProperty, value); }
        }

        public static readonly DependencyProperty YProperty = DependencyProperty.Register("Y", typeof(double),
            typeof(GraphHandleControl), new FrameworkPropertyMetadata(0.0, OnPositionChanged));

        public double Y
        {
            get { return (double)GetValue(YProperty); }
            set { SetValue(YProperty, value); }
        }

        public static readonly DependencyProperty HandleTypeProperty = DependencyProperty.Register("HandleType",
            typeof(HandleType), typeof(GraphHandleControl), new FrameworkPropertyMetadata(HandleType.DEFAULT));

        public HandleType HandleType
        {
            get { return (HandleType)GetValue(HandleTypeProperty); }
            set { SetValue(HandleTypeProperty, value); }
        }

        public GraphHandleControl()
        {
            Width = DefaultSize;
            Height = DefaultSize;
            Cursor = Cursors.Hand;
            Content = new Ellipse { Fill = Brushes.White, Stroke = Brushes.Black, StrokeThickness = 1.0 };
            // Places the handle once for the default (0, 0), since default values fire no change
            // callback; its left and top become -5.
            updatePosition();
        }

        private static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GraphHandleControl)d).updatePosition();
        }

        private void updatePosition()
        {
            // When Width or Height is unset (NaN), the default size is used for the offset. For
            // example, X = 100 with width 10 gives Left 95.
            double width = double.IsNaN(Width) ? DefaultSize : Width;
            double height = double.IsNaN(Height) ? DefaultSize : Height;
            Canvas.SetLeft(this, X - width / 2.0);
            Canvas.SetTop(this, Y - height / 2.0);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Capture keeps move events coming when the cursor slips off the 10-unit handle during
            // a fast drag.
            CaptureMouse();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Released only if this control still holds the capture.
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves without capture or without the left button, such as plain hovering, raise
            // nothing.
            if (IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed && HandleMoved != null)
            {
                HandleMoved(e, HandleType);
            }
        }
    }
}
