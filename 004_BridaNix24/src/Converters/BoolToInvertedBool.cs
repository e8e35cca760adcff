/*
 * Returns the logical negation of a boolean binding value, unboxed with a direct cast; no reverse
 * conversion is defined here.
 */
using System;

namespace Elsalix.BridaNix.Converters
{
    public class BoolToInvertedBool : ValueConverterBase<BoolToInvertedBool>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
