/*
 * Gives a room-combine wall its normal Wall.Background brush, or the primary selection brush while
 * the bound flag is true. Each call fetches the default brush first and then replaces it for a
 * selected wall.
 */
using System;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class IsSelectedToBackgroundBrush_Wall : ValueConverterBase<IsSelectedToBackgroundBrush_Wall> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = (Brush)RH.Get("Brush.RoomCombine.Wall.Background");

            bool isSel = (bool) value;
            if(isSel)
                brush = (Brush)RH.Get("RFUI.Brush.Selection_Primary");

            return brush;
        }

    }
}
