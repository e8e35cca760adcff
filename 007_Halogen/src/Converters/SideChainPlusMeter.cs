/*
 * Sizes the above-zero half of a side chain meter. A gain-minus-threshold difference of 0 dB or
 * more is divided by 16 and scales gainRange into a negative top margin.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// This is a bi-directional meter that shows gain amounts
   /// (DSP_Gain - Threshold) above 0.  
   /// </summary>
   internal class SideChainPlusMeter : MultiValueConverterBase<SideChainPlusMeter>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         double marginValue = 0;
         if (base.AreValuesValid)
         {
            double dspGainDB = (double)value[0];
            float thresholdDB = (float)value[1];
            double gainRange = (double)value[2];   // 16db
            bool isValidInput = (bool)value[3];

            double calcIndication = 0;
            if (isValidInput)
            {
               double diffDB = dspGainDB - thresholdDB;

               // For example, gain −2 and threshold −10 give a diff of 8 and an indication of 0.5.
               // With gainRange 100 the top margin is −50. Negative diffs or invalid input leave
               // it at 0.
               if (diffDB >= 0)
               {
                  calcIndication = diffDB / 16;
               }
            }

            marginValue = gainRange * calcIndication;
         }
         return new Thickness(0, -1 * marginValue, 0, 0);
      }
   }
}
