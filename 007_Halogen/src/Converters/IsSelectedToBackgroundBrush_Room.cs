/*
 * Chooses a room's background: the primary selection brush when value[0] is true, and otherwise
 * the room colour for the ID in value[1].
 */
using System;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class IsSelectedToBackgroundBrush_Room : MultiValueConverterBase<IsSelectedToBackgroundBrush_Room> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = (Brush)RH.Get("RFUI.Brush.Selection_Primary");

            bool isSel = (bool)value[0];
            // An unselected room goes through a new RoomIDToBackgroundBrush's Convert with null
            // target type, parameter and culture, so the room-colour rules live in that one
            // converter.
            if (!isSel)
            {
                // bind the actual combination
                RoomIDToBackgroundBrush converter = new RoomIDToBackgroundBrush();
                brush = (Brush)converter.Convert(value[1], null, null, null);
            }

            return brush;
        }

    }
}
