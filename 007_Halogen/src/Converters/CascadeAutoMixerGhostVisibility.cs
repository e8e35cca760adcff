/*
 * Shows the cascade auto-mixer ghost element only when the bound flag is true.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class CascadeAutoMixerGhostVisibility : ValueConverterBase<CascadeAutoMixerGhostVisibility> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The default is Collapsed rather than Hidden, so a non-ghost element gives up its
            // layout space.
            Visibility visible = Visibility.Collapsed;

            bool isGhost = (bool)value;
            if(isGhost)
                visible = Visibility.Visible;

            return visible;
        }
    }
}
