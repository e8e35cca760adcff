/*
 * A Canvas whose measure pass reports the bounding box of its positioned children instead of no
 * size, so a parent can size it to fit them. Loaded forces one more measure once the canvas is in
 * the tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Inherited <code>Canvas</code> class with re-measuring functionality based on UIElement in its children collection.
    /// </summary>
    public class MiniRoomCombineCanvas : Canvas
    {
        public MiniRoomCombineCanvas()
        {
            this.Loaded += new RoutedEventHandler(MiniRoomCombineCanvas_Loaded);
        }

        void MiniRoomCombineCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Inherited <code>MeasureOverride</code> function with re-measuring functionality based on UIElement in its children collection.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size desiredSize;

            // Each child is measured with the full constraint, and its right and bottom extent is
            // Left or Top plus its desired size. An unset Left or Top counts as 0. Example: a
            // child at Left 10 with no Top and a desired size of 30 x 20 gives 40 x 20. Right and
            // Bottom attached values are not read, and with no children the canvas asks for no
            // space.
            if (this.InternalChildren.Count > 0)
            {
                double minWidth = 0;
                double minHeight = 0;

                foreach (UIElement aChild in this.InternalChildren)
                {
                    double left = GetLeft(aChild);
                    double top = GetTop(aChild);

                    left = double.IsNaN(left) ? 0 : left;
                    top = double.IsNaN(top) ? 0 : top;

                    aChild.Measure(constraint);

                    Size child = aChild.DesiredSize;
                    if (!double.IsNaN(child.Width) && !double.IsNaN(child.Height))
                    {
                        minWidth = Math.Max(minWidth, left + child.Width);
                        minHeight = Math.Max(minHeight, top + child.Height);
                    }
                }

                desiredSize = new Size(minWidth, minHeight);
            }
            else
                desiredSize = new Size(0, 0);

            return desiredSize;
        }
    }
}
