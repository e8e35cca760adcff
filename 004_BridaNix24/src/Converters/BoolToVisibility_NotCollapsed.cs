/*
 * Inverted visibility: true collapses the element and false shows it. The reverse conversion
 * returns true only for Collapsed, so Visible and Hidden both map back to false; true round-trips
 * through Collapsed back to true.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class BoolToVisibility_NotCollapsed : ValueConverterBase<BoolToVisibility_NotCollapsed>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Visible;
            if ((bool)value)
            {
                repValue = Visibility.Collapsed;
            }
            return repValue;
        }
        public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool repValue = false;
            Visibility visibility = (Visibility)value;
            if( visibility == Visibility.Collapsed )
            {
                repValue = true;
            }
            return repValue;
        }
    }
}
