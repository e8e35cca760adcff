/*
 * Returns the room processor name for a room ID exactly as RoomCombineUtil.GetRoomProcessorName
 * gives it, with no format string applied, unlike RoomIDToCombinationName and RoomIDToPaletteName.
 */
using System;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Converters
{
    public class RoomIDToName : ValueConverterBase<RoomIDToName> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            ROOM_ID ID = (ROOM_ID)value;

            return RoomCombineUtil.GetRoomProcessorName(ID);
        }

    }
}
