/*
 * Turns a port's enabled and connected flags, value[0] and value[1], into an opacity.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class AudioPortEnableToOpacity : MultiValueConverterBase<AudioPortEnableToOpacity> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            double opac = 1.0d; // Opaque

            bool IsEnabled = (bool)value[0];
            bool IsConnected = (bool)value[1];
            // Either flag being false dims the port to 0.25; only (true, true) keeps it fully
            // opaque at 1.0.
            if (!IsEnabled || !IsConnected)
            {
                opac = 0.25d;
            }

            return opac;
        }
    }
}
