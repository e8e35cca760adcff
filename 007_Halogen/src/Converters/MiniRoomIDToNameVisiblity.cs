/*
 * Shows a miniature room's name only when the combination in value[1] is contained in the selected
 * room ID in value[0].
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class MiniRoomIDToNameVisiblity : MultiValueConverterBase<MiniRoomIDToNameVisiblity> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visiblity = Visibility.Collapsed;

            ROOM_ID selectedRoom = (ROOM_ID)value[0];
            ROOM_ID combo = (ROOM_ID)value[1];

            // Every bit set in combo must also be set in selectedRoom; any missing bit leaves the
            // name Collapsed.
            if ((combo & selectedRoom) == combo)
            {
                visiblity = Visibility.Visible;
            }

            return visiblity;
        }

    }
}
