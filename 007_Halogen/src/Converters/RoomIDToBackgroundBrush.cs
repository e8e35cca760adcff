/*
 * Maps a room ID to that room's colour brush by testing rooms A to F in a fixed order and taking
 * the first room whose bits are all set in the ID. IsSelectedToBackgroundBrush_Room and
 * MiniRoomIDToBackgroundBrush each create an instance of this converter to get their room colours.
 */
using System;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class RoomIDToBackgroundBrush: ValueConverterBase<RoomIDToBackgroundBrush> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The brush stays null when the ID contains none of the six rooms, so the target then
            // gets no brush.
            Brush brush = null;

            ROOM_ID ID = (ROOM_ID)value;

            // The order sets the priority for combined IDs: an ID holding ROOM_B and ROOM_D but
            // not ROOM_A gets the B brush.
            if ((ID & ROOM_ID.ROOM_A) == ROOM_ID.ROOM_A)
            {
                brush = (Brush)RH.Get("Brush.RoomCombine.Room.A");
            }
            else if ((ID & ROOM_ID.ROOM_B) == ROOM_ID.ROOM_B)
            {
                brush = (Brush)RH.Get("Brush.RoomCombine.Room.B");
            }
            else if ((ID & ROOM_ID.ROOM_C) == ROOM_ID.ROOM_C)
            {
                brush = (Brush)RH.Get("Brush.RoomCombine.Room.C");
            }
            else if ((ID & ROOM_ID.ROOM_D) == ROOM_ID.ROOM_D)
            {
                brush = (Brush)RH.Get("Brush.RoomCombine.Room.D");
            }
            else if ((ID & ROOM_ID.ROOM_E) == ROOM_ID.ROOM_E)
            {
                brush = (Brush)RH.Get("Brush.RoomCombine.Room.E");
            }
            else if ((ID & ROOM_ID.ROOM_F) == ROOM_ID.ROOM_F)
            {
                brush = (Brush)RH.Get("Brush.RoomCombine.Room.F");
            }

            return brush;
        }

    }
}
