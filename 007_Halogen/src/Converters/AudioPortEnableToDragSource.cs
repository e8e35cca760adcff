/*
 * Combines two bound booleans into whether an audio port can be dragged: value[0] is the enabled
 * flag and value[1] the draggable flag.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class AudioPortEnableToDragSource : MultiValueConverterBase<AudioPortEnableToDragSource> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool dragable = false;

            bool IsEnabled = (bool)value[0];
            bool IsDragable = (bool)value[1];
            // A disabled port is never draggable; e.g. (false, true) gives false and (true, true)
            // gives true.
            if(IsEnabled)
            {
                dragable = IsDragable;
            }

            return dragable;
        }

    }
}
