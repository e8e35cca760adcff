/*
 * Turns the count of static Ethernet entries into whether another entry may be added.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia;

namespace Elsalix.Rooster.View.Converters
{
    public class CanAddMoreStaticIPs : ValueConverterBase<CanAddMoreStaticIPs> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            int StaticEthernetCount = (int)value;

            // The limit is eight: a count of 7 gives true, and 8 or more gives false.
            if (StaticEthernetCount < 8)
                return true;

            return false;
        }

    }
}
