/*
 * Hides an indicator while the DSP gain is at or below the threshold, and shows it otherwise.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   internal class SideChangeLEThresholdToVisibilityCollapsed : MultiValueConverterBase<SideChangeLEThresholdToVisibilityCollapsed>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // Starts Visible, so values failing AreValuesValid or a false valid flag keep it shown.
         // For example, a gain of −10 against a threshold of −10 collapses, while −9.5 stays
         // visible.
         Visibility indicatorVisibility = Visibility.Visible;
         if (base.AreValuesValid)
         {
            double dspGainDB = (double)value[0];
            float thresholdDB = (float)value[1];
            bool isValid = (bool)value[2];

            // if the value is at or under threshold we collapse this visual state
            if (isValid && dspGainDB <= thresholdDB)
            {
               indicatorVisibility = Visibility.Collapsed;
            }
         }
         return indicatorVisibility;
      }
   }
}
