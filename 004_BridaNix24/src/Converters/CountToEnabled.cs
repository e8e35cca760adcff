/*
 * Turns an integer count into an enabled flag: any count above zero gives true, and zero or a
 * negative count gives false. The value must be a boxed int.
 */
using System;

namespace Elsalix.BridaNix.Converters
{
    public class CountToEnabled : ValueConverterBase<CountToEnabled>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool repValue = false;
            int count = (int)value;
            if (count > 0)
            {
                repValue = true;
            }
            return repValue;
        }
    }
}
