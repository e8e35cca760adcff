/*
 * Shows a sizing line from four booleans in value[0] to value[3]: room edge, room selected, top
 * and left.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class IsSizingLineVisible : MultiValueConverterBase<IsSizingLineVisible> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility vis = Visibility.Collapsed;

            bool isRoomEdge = (bool)value[0];
            bool isRoomSelected = (bool)value[1];
            bool isTop = (bool)value[2];
            bool isLeft = (bool)value[3];

            // The line is Visible only for a non-edge element of a selected room that lies on the
            // top or left side; e.g. (false, true, false, true) shows it, while a true edge flag
            // keeps it Collapsed.
            if(!isRoomEdge)
                if (isRoomSelected)
                    if (isTop || isLeft)
                        vis = Visibility.Visible;

            return vis;
        }

    }
}
