/*
 * Picks the size gripper brush from a selection flag.
 */
using System;
using System.Windows;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    public class IsSelectedToSizeGripperBrush : ValueConverterBase<IsSelectedToSizeGripperBrush> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool isSel = (bool)value;
            // The mapping is inverted compared with the other selection converters: an unselected
            // item gets Selection_Primary and a selected one gets Text_Light.
            if (!isSel)
                return (Brush)RH.Get("RFUI.Brush.Selection_Primary");

            return (Brush)RH.Get("RFUI.Brush.Text_Light");
        }
    }
}
