/*
 * Shows an element only when the bound value is non-null and collapses it otherwise. The
 * constructor turns off the base class's ValidateValues setting, and the conversion accepts any
 * object, null included.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class ObjectSetToVisibility_Collapsed : ValueConverterBase<ObjectSetToVisibility_Collapsed>
    {
        public ObjectSetToVisibility_Collapsed()
        {
            ValidateValues = false;
        }

        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Collapsed;
            if (null != value)
            {
                repValue = Visibility.Visible;
            }
            return repValue;
        }
    }
}
