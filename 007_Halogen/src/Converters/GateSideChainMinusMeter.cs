namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// GateSideChainMinusMeter - This shows the amount that the DSP gain value is less than
   /// the Threshold DB value.  This meter shows deltas below 0 scaled to 16 dB
   /// </summary>
   internal class GateSideChainMinusMeter : MultiValueConverterBase<GateSideChainMinusMeter>
   {
      /// <summary>
      /// Value order is DSP gain (double), threshold (boxed float), gainRange, validity flag. At or
      /// above threshold the margin is 0.
      /// </summary>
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

               if (diffDB < 0)
               {
                  // Dividing by -16 makes the fraction positive: gain -30 and threshold -20 give
                  // -10 / -16 = 0.625, so gainRange 80 yields a 50 top margin.
                  calcIndication = diffDB / -16;
               }
            }

            // take 100% of the db range since we have values -16 to 0
            marginValue = gainRange * calcIndication;
         }
         return new Thickness(0, marginValue, 0, 0);
      }
   }
}
