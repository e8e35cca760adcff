/*
 * Shows a room's sizing handle only for a room edge (value[0]) while that room is selected
 * (value[1]).
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class IsRoomEdgeSizeable : MultiValueConverterBase<IsRoomEdgeSizeable> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility vis = Visibility.Collapsed;

            bool isRoomEdge = (bool)value[0];
            bool isRoomSelected = (bool)value[1];

            // The nested ifs act as a logical AND, so every other combination stays Collapsed.
            if(isRoomEdge)
                if (isRoomSelected)
                    vis = Visibility.Visible;

            return vis;
        }
    }
}
