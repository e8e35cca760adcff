/*
 * Converts true to Visible and false to Hidden, so a false value hides the element but keeps its
 * layout space. Converting back yields true only for Visible, so Hidden and Collapsed both give
 * false.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class BoolToVisibility_Hidden : ValueConverterBase<BoolToVisibility_Hidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Hidden;
            if ((bool)value)
            {
                repValue = Visibility.Visible;
            }
            return repValue;
        }
        public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool repValue = false;
            Visibility visibility = (Visibility)value;
            if( visibility == Visibility.Visible)
            {
                repValue = true;
            }
            return repValue;
        }
    }
}
