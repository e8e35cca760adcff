/*
 * Shows an element only while a meter is enabled but inactive, the same condition
 * EnabledAndInactiveMeterToOpacity uses to fade to 0.6.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   internal class EnabledAndInactiveMeterToVisibility : MultiValueConverterBase<EnabledAndInactiveMeterToVisibility>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // Collapsed is kept for invalid values, disabled meters and active meters. value[0] is
         // the enabled flag and value[1] the active flag.
         Visibility isVisible = Visibility.Collapsed;
         if (base.AreValuesValid)
         {
            bool isEnabled = (bool)value[0];
            bool isActive = (bool)value[1];

            if (isEnabled && !isActive)
            {
               isVisible = Visibility.Visible;
            }
         }
         return isVisible;
      }
   }
}
