/*
 * Turns bound control values into axis label text, chart offsets and visibility. The three GEQ
 * converters map one integer range index (0, 1 or 2) to the top, centre and bottom labels, so
 * together they pick one label set per index. The two length converters negate a length. The two
 * offset multi-converters centre a label on a given top offset. The last two multi-converters
 * combine bound booleans into a Visibility.
 */
namespace Elsalix.Rooster.View.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using Elsalix.BridaNix.Converters;
    using Elsalix.VelveTia.Utilities;

    public class GeqRangeToMaxLabel : ValueConverterBase<GeqRangeToMaxLabel>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes value as int. Indices 0, 1 and 2 give the Plus6, Plus12 and Zero keys, and
            // any other index returns an empty string.
            var geqRange = (int)value;
            var retString = "";

            switch (geqRange)
            {
                case 0:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Plus6");
                    break;
                case 1:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Plus12");
                    break;
                case 2:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Zero");
                    break;
            }

            return retString;
        }

        #endregion
    }

    public class GeqRangeToMinLabel : ValueConverterBase<GeqRangeToMinLabel>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Index 2 gives Minus12 here, as index 1 does. With the other two converters, index 0
            // gives the set Plus6, Zero, Minus6; index 1 gives Plus12, Zero, Minus12; and index 2
            // gives Zero, Minus6, Minus12.
            var geqRange = (int)value;
            var retString = "";

            switch (geqRange)
            {
                case 0:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Minus6");
                    break;
                case 1:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Minus12");
                    break;
                case 2:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Minus12");
                    break;
            }

            return retString;
        }

        #endregion
    }

    public class GeqRangeToCenterLabel : ValueConverterBase<GeqRangeToCenterLabel>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any index other than 0, 1 or 2 returns an empty string, as in the max and min label
            // converters.
            var geqRange = (int)value;
            var retString = "";

            switch (geqRange)
            {
                case 0:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Zero");
                    break;
                case 1:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Zero");
                    break;
                case 2:
                    retString = SH.Get("String.ProcPropWin.Filters.GEQ.Minus6");
                    break;
            }

            return retString;
        }

        #endregion
    }
    #region Line Chart Converters
    public class LengthToNegHalfLength : ValueConverterBase<LengthToNegHalfLength>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Value must be a boxed double, because a boxed int fails the unbox. For 40.0 this
            // returns -20.0.
            return -0.5 * (double)value;
        }

        #endregion
    }

    public class LengthToNegLength : ValueConverterBase<LengthToNegLength>
    {
        #region Implementation

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Follows the same boxed-double rule. For 40.0 this returns -40.0.
            return -1.0 * (double)value;
        }

        #endregion
    }

    class CalcluateLabelOffset : MultiValueConverterBase<CalcluateLabelOffset>
    {
        #region Property
        #endregion

        #region Construction
        public CalcluateLabelOffset()
        {
            // Sets the base class ValidateValues flag to false. DoConvert then replaces null or
            // UnsetValue entries with 0.0 itself.
            ValidateValues = false;
        }
        #endregion

        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            double labelHeight = 0;

            // value[0] is the label height and value[1] is the top offset. Null, or the
            // DependencyProperty.UnsetValue that WPF passes while a binding has no value yet,
            // becomes 0.0 instead of failing the unbox.
            double actHeight = value[0] != null && value[0] != DependencyProperty.UnsetValue ? (double)value[0] : 0.0;
            double topOffset = value[1] != null && value[1] != DependencyProperty.UnsetValue ? (double)value[1] : 0.0; 

            // Moves the label up by half its height so its middle sits on topOffset. A 20.0-high
            // label at 100.0 gives 90.0.
            labelHeight = topOffset + (-0.5 * actHeight);

            return labelHeight;
        }
        #endregion
    }

    class CalcluateBottomLabelOffset : MultiValueConverterBase<CalcluateBottomLabelOffset>
    {
        #region Property
        #endregion

        #region Construction
        public CalcluateBottomLabelOffset()
        {
            ValidateValues = false;
        }
        #endregion

        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            double labelHeight = 0;

            double actHeight = value[0] != null && value[0] != DependencyProperty.UnsetValue ? (double)value[0] : 0.0;
            double topOffset = value[1] != null && value[1] != DependencyProperty.UnsetValue ? (double)value[1] : 0.0;

            // Applies the same centring, then subtracts a further 6.0. A 20.0-high label at 100.0
            // gives 84.0.
            labelHeight = topOffset + (-0.5 * actHeight) - 6.0;

            return labelHeight;
        }
        #endregion
    }
    #endregion

    class MultiBoolAndToVisibilityCollapsed : MultiValueConverterBase<MultiBoolAndToVisibilityCollapsed>
    {
        #region Implementation

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = true;
            Visibility retval = Visibility.Visible;

            // Each entry is cast to bool, so a non-bool entry throws, and once result is false it
            // stays false. An empty array leaves result true and gives Visible, while [true,
            // false, true] gives Collapsed.
            foreach (bool val in value)
            {
                result = (result == false) ? false : val;
            }

            if (result == false)
                retval = Visibility.Collapsed;

            return retval;
        }

        #endregion
    }

    class XOverHighCutHandleVisibility : MultiValueConverterBase<XOverHighCutHandleVisibility>
    {
        #region View Logic

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility ret = Visibility.Collapsed;

            bool isLow = (bool)value[0];
            bool isHighPass = (bool)value[1];

            // Returns Visible only when value[0] is true and value[1] is false. Every other pair
            // of flags gives Collapsed.
            if (isLow == true && isHighPass == false)
            {
                ret = Visibility.Visible;
            }

            return ret;
        }

        #endregion
    }
}
