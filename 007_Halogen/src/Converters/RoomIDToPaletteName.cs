/*
 * Builds a palette entry's room label by inserting the room processor name for the ID into the
 * format string stored under the PaletteRoomName_Format key. It differs from
 * RoomIDToCombinationName only in that key.
 */
using System;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Converters
{
    public class RoomIDToPaletteName : ValueConverterBase<RoomIDToPaletteName> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            string name = string.Empty;
            ROOM_ID ID = (ROOM_ID)value;

            name = SH.Format(SH.Get("String.RoomCombine.Window.Palette.PaletteRoomName_Format"), RoomCombineUtil.GetRoomProcessorName(ID));

            return name;
        }

    }
}
