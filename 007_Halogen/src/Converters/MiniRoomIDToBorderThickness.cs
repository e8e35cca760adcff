/*
 * Gives a miniature room cell a uniform border: no border when the combination in value[1] lies
 * within the selected room ID in value[0], and 1 on each side otherwise.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class MiniRoomIDToBorderThickness : MultiValueConverterBase<MiniRoomIDToBorderThickness> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            double Thickness = 1d;

            ROOM_ID selectedRoom = (ROOM_ID)value[0];
            ROOM_ID combo = (ROOM_ID)value[1];

            // This uses the same subset test as the other MiniRoomID converters, so the borderless
            // cells are the ones those converters colour and name.
            if ((combo & selectedRoom) == combo)
            {
                Thickness = 0d;
            }

            return new Thickness(Thickness,Thickness,Thickness,Thickness);
        }

    }
}
