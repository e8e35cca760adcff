/*
 * Sets how many grid rows the cascade auto-mixer spans: two when the bound flag is true, and one
 * otherwise.
 */
using System;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class RoomCombineCascadeAutoMixerRowSpan : ValueConverterBase<RoomCombineCascadeAutoMixerRowSpan> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            int span = 1;

            bool IsExtended = (bool)value;
            if (IsExtended)
                span = 2;

            return span;
        }
    }
}
