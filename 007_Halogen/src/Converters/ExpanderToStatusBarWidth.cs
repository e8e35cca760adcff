/*
 * Derives a status bar width from an expander's width by subtracting 35.
 */
using System;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class ExpanderToStatusBarWidth : ValueConverterBase<ExpanderToStatusBarWidth>
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            double width = (double)value;
            double final = width - 35;

            // A result below zero falls back to 250; e.g. 300 gives 265, while 20 gives -15 and
            // therefore 250.
            if (final>=0.0d)
                return final;

            return 250;
        }

    }
}
