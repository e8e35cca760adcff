/*
 * Turns a drag-and-drop operation value into an image, a caption and a visibility, and turns a
 * dragged element into a VisualBrush with a width and height. The three element converters each
 * look up a Grid named gridDevice on their own. The brush and its size therefore describe the same
 * grid only when all three bind to the same source element. Every class here is a
 * ValueConverterBase subclass with no fields, and it overrides DoConvert.
 */
namespace Elsalix.Rooster.View.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using Elsalix.BridaNix.Converters;
    using Elsalix.BridaNix.DnD;
    using Elsalix.BridaNix.Utilities;
    using Elsalix.VelveTia.Utilities;
    using System.Windows.Controls;
    public class DragDropOpToImage : ValueConverterBase<DragDropOpToImage>
    {
        #region Implementation

        /// <summary>
        /// Unboxes value as a DragDropOp, so a null value fails the cast. None, and any value
        /// outside the listed cases, gives a null ImageSource. Each other case returns the RH.Get
        /// result for its key, cast to ImageSource.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource retval = null;
            switch ((DragDropOp)value)
            {
                case DragDropOp.None:
                    retval = null;
                    break ;
                case DragDropOp.Add:
                    retval = (ImageSource)RH.Get("RFUI.Image.DnD_Add");
                    break;
                case DragDropOp.Move:
                    retval = (ImageSource)RH.Get("RFUI.Image.DnD_Move");
                    break;
                case DragDropOp.Swap:
                    retval = (ImageSource)RH.Get("RFUI.Image.DnD_Swap");
                    break;
                case DragDropOp.Link:
                    retval = (ImageSource)RH.Get("RFUI.Image.DnD_Link");
                    break;
                // Replicate uses the same key as Add, so both operations return the same image.
                case DragDropOp.Replicate:
                    retval = (ImageSource)RH.Get("RFUI.Image.DnD_Add");
                    break;
                case DragDropOp.AddPreset:
                    retval = (ImageSource)RH.Get("RFUI.Image.DnD_Preset");
                    break;
            }

            return retval;
        }

        #endregion
    }
    public class DragDropOpToText : ValueConverterBase<DragDropOpToText>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts as null, so a DragDropOp value with no case here returns null, while None
            // returns an empty string.
            string retval = null;
            switch ((DragDropOp)value)
            {
                case DragDropOp.None:
                    retval = "";
                    break;
                case DragDropOp.Add:
                    retval = SH.Get("String.Hardware.DnD.Add");
                    break;
                case DragDropOp.Move:
                    retval = SH.Get("String.Hardware.DnD.Move");
                    break;
                case DragDropOp.Swap:
                    retval = SH.Get("String.Hardware.DnD.Swap");
                    break;
                // Link and Replicate read keys under String.Linking, and AddPreset reads one under
                // String.Presets, unlike the String.Hardware keys of the first three cases.
                case DragDropOp.Link:
                    retval = SH.Get("String.Linking.DnD.Link");
                    break;
                case DragDropOp.Replicate:
                    retval = SH.Get("String.Linking.DnD.Add");
                    break;
                case DragDropOp.AddPreset:
                    retval = SH.Get("String.Presets.DnD.Add");
                    break;
            }
           

            return retval;
        }

        #endregion
    }
    public class DragDropOpToVisibility : ValueConverterBase<DragDropOpToVisibility>
    {
        #region Implementation

        /// <summary>
        /// Only None collapses. Every other value stays Visible, including one that has no image or
        /// text case above.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility retval = Visibility.Visible;
            if ((DragDropOp)value == DragDropOp.None)
            {
                retval = Visibility.Collapsed;
            }

            return retval;
        }

        #endregion
    }
    public class DragUIElementToVisualBrush : ValueConverterBase<DragUIElementToVisualBrush>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Works on the Grid that ControlHelper.FindChild returns for the name gridDevice under
            // value, not on value itself. When no grid comes back, the result is null.
            Grid dragGrid = ControlHelper.FindChild<Grid>((System.Windows.DependencyObject)value, "gridDevice");

            // A WPF VisualBrush paints its visual live, so the brush follows later changes in the
            // grid rather than holding a snapshot.
            VisualBrush brush = dragGrid != null ? new VisualBrush(dragGrid) : null;
            return brush;
        }

        #endregion
    }
    public class DragUIElementToVisualWidth : ValueConverterBase<DragUIElementToVisualWidth>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            Grid dragGrid = ControlHelper.FindChild<Grid>((System.Windows.DependencyObject)value, "gridDevice");


            // ActualWidth is 0 until the grid has been laid out, so an unmeasured grid and a
            // missing grid both give 0.0.
            double width = dragGrid != null ? dragGrid.ActualWidth : 0.0;
            return width;
        }

        #endregion
    }
    public class DragUIElementToVisualHeight : ValueConverterBase<DragUIElementToVisualHeight>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Grid dragGrid = ControlHelper.FindChild<Grid>((System.Windows.DependencyObject)value, "gridDevice");


            // Uses the same lookup as the width converter, and a missing grid gives 0.0 here too.
            double height = dragGrid != null ? dragGrid.ActualHeight : 0.0;
            return height;
        }

        #endregion
    }
}
