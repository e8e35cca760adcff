/*
 * Picks the paging bar background from a boolean: the Bar_Paging_Emerg brush when true and the
 * Bar_Paging brush when false.
 */
using System;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    public class IsEmergencyToFlagBackgroundBrush : ValueConverterBase<IsEmergencyToFlagBackgroundBrush> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool isEmergency = (bool)value;

            // Each call fetches the brush anew through RH.Get; no brush is held in this class.
            if (isEmergency)
                return (Brush)RH.Get("Brush.Processing.Bar_Paging_Emerg");
            else
                return (Brush)RH.Get("Brush.Processing.Bar_Paging");

        }

    }
}
