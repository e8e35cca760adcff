/*
 * Returns a double opacity for a meter: 1 normally, and 0.6 when the meter is enabled but not
 * active.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   internal class EnabledAndInactiveMeterToOpacity : MultiValueConverterBase<EnabledAndInactiveMeterToOpacity>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         double isFaded = 1;
         if (base.AreValuesValid)
         {
            bool isEnabled = (bool)value[0];
            bool isActive = (bool)value[1];

            // A disabled meter stays fully opaque, and invalid values also leave 1. value[0] is
            // the enabled flag and value[1] the active flag.
            if (isEnabled && !isActive)
            {
               isFaded = 0.6;
            }
         }
         return isFaded;
      }
   }
}
