/*
 * Builds the display name for a room combination by passing its list of room IDs to
 * RoomCombineUtil.GetRoomCombinationName.
 */
using System;
using System.Collections.ObjectModel;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Converters
{
    public class RoomCombinationToName : ValueConverterBase<RoomCombinationToName>
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            string name = string.Empty;

            // The as-cast yields null for anything that is not an ObservableCollection<ROOM_ID>,
            // such as a List or an array, and the name then stays empty.
            ObservableCollection<ROOM_ID> roomList = value as ObservableCollection<ROOM_ID>;
            if (roomList != null)
                name = RoomCombineUtil.GetRoomCombinationName(roomList);

            return name;
        }

    }
}
