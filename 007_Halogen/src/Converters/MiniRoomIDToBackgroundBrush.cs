/*
 * Colours a cell of the miniature room view. When the combination in value[1] lies within the
 * selected room ID in value[0], the cell takes the colour RoomIDToBackgroundBrush gives for the
 * selected ID; otherwise it gets the Room.None brush.
 */
using System;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class MiniRoomIDToBackgroundBrush : MultiValueConverterBase<MiniRoomIDToBackgroundBrush> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = (Brush)RH.Get("Brush.RoomCombine.Room.None");

            ROOM_ID selectedRoom = (ROOM_ID)value[0];
            ROOM_ID combo = (ROOM_ID) value[1];

            // The mask test holds when every bit of combo is also set in selectedRoom; e.g. combo
            // ROOM_A against a selection of ROOM_A|ROOM_B passes, while combo ROOM_A|ROOM_C does
            // not.
            if ((combo & selectedRoom) == combo)
            {
                RoomIDToBackgroundBrush converter = new RoomIDToBackgroundBrush();

                brush = (Brush)converter.Convert(selectedRoom, null, null, null);
            }

            return brush;
        }

    }
}
