/*
 * Inverted visibility: true hides the element while keeping its layout space, and false shows it.
 * Converting back returns true only for Hidden, so Visible and Collapsed both give false.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class BoolToVisibility_NotHidden : ValueConverterBase<BoolToVisibility_NotHidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Visible;
            if ((bool)value)
            {
                repValue = Visibility.Hidden;
            }
            return repValue;
        }
        public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool repValue = false;
            Visibility visibility = (Visibility)value;
            if( visibility == Visibility.Hidden )
            {
                repValue = true;
            }
            return repValue;
        }
    }
}
