/*
 * Inverse null check: a null binding value shows the element, and any non-null value, even an
 * empty string, collapses it. The constructor turns off the base class's ValidateValues setting,
 * since any object type is accepted.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class ObjectSetToVisibility_NotCollapsed : ValueConverterBase<ObjectSetToVisibility_NotCollapsed>
    {
        public ObjectSetToVisibility_NotCollapsed()
        {
            ValidateValues = false;
        }

        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Visible;
            if (null != value)
            {
                repValue = Visibility.Collapsed;
            }
            return repValue;
        }
    }
}
