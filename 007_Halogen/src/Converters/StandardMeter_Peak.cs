namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// This class converts meter information into a Thickness equivalent.  The thickness
   /// indication is in the form of a Margin, so that the width and height of the meter indication
   /// does not affect the Margin calculations.
   /// </summary>
   internal class StandardMeter_Peak : MultiValueConverterBase<StandardMeter_Peak>
   {
      /// <summary>
      /// Vertical meter filled from the bottom: range 200 at -15 dBFS gives 200 * (1 - 0.75) = 50
      /// top margin. Below -60 or invalid input gives the full 200.
      /// </summary>
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         double marginValue = 0;

         if (base.AreValuesValid)
         {
            double meterValue = (double)value[0];
            double meterRange = (double)value[1];
            bool isMeterValid = (bool)value[2];

            double meterIndication = 0;             //<< normalize to (0 MAX) = 0%, (-60) = 100%
            if (isMeterValid && (meterValue >= -60))
            {
               meterIndication = (1 + (meterValue / 60));
               // Clamped so levels above 0 dBFS never produce a negative margin.
               meterIndication = meterIndication > 1 ? 1 : meterIndication;
            }

            // switching to the bottom and collapsing up to fill meter up on silence
            marginValue = meterRange * (1 - meterIndication);
         }

         return new Thickness(0, marginValue, 0, 0);
      }
   }
}
