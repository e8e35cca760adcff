/*
 * Shows a wall's drop target only when hasRoom1 is false and hasRoom2 is true.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class IsWallDropTargetVisible : MultiValueConverterBase<IsWallDropTargetVisible> 
    {

        public IsWallDropTargetVisible()
        {
            // IgnoreInvalidValues is set here, and DoConvert checks AreValuesValid before
            // unboxing, so when that check fails the result stays Collapsed without value[0] or
            // value[1] being read.
            IgnoreInvalidValues = true;
        }

        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility vis = Visibility.Collapsed;

            if (AreValuesValid)
            {
                bool hasRoom1 = (bool)value[0];
                bool hasRoom2 = (bool)value[1];

                if (!hasRoom1)
                    if (hasRoom2)
                        vis = Visibility.Visible;
            }
            return vis;
        }
    }
}
