/*
 * Shows an element only when an integer count is positive; a count of zero or below gives Hidden,
 * so the element still keeps its layout space.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class CountToVisibility_Hidden : ValueConverterBase<CountToVisibility_Hidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Hidden;
            int count = (int)value;
            if( count > 0 )
            {
                repValue = Visibility.Visible;
            }
            return repValue;
        }
    }
}
