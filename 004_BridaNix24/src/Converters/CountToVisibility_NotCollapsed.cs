/*
 * Shows an element only while an integer count is zero or negative and collapses it otherwise. For
 * example, a count of 0 gives Visible and a count of 3 gives Collapsed.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class CountToVisibility_NotCollapsed : ValueConverterBase<CountToVisibility_NotCollapsed>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Visible;
            int count = (int)value;
            if( count > 0 )
            {
                repValue = Visibility.Collapsed;
            }
            return repValue;
        }
    }
}
