/*
 * Subtracts an amount from a numeric binding value by parsing both as text. The value is formatted
 * and parsed in the current culture, while the parameter is parsed invariantly, so "7.00" always
 * means seven; with a value of 20 it returns 13.
 */
using System;

namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// Usage: <Binding.Converter><converters:DoubleDecrement /></Binding.Converter>
    ///        ConverterParameter="7.00" sets the decrement (default 1.0)
    /// </summary>
    public class DoubleDecrement : ValueConverterBase<DoubleDecrement>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Double calcvalue = Double.Parse(value.ToString());
            Double increment = (parameter != null) ? Double.Parse(parameter.ToString(), System.Globalization.CultureInfo.InvariantCulture) : 1.0d;
            calcvalue -= increment;
            return calcvalue;
        }
    }
}
