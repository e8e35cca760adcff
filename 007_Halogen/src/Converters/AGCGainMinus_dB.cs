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
   internal class AGCGainMinus_dB : MultiValueConverterBase<AGCGainMinus_dB>
   {
      /// <summary>
      /// Value order is input, gainRange, validity flag. Zero, positive or invalid input leaves the
      /// top margin at exactly half of gainRange.
      /// </summary>
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // this returns a percentage based on the AGCGain value [0,36]
         double marginValue = 0;
         if (base.AreValuesValid)
         {
            double inputValue = (double)value[0];
            double gainRange = (double)value[1];
            bool isGoodInput = (bool)value[2];

            double calcIndication = 0;
            if (isGoodInput && inputValue < 0)
            {
               calcIndication = inputValue / 36;
            }

            // swap it and take 50% of range since we are dealing with DB. Negative DB below X
            marginValue = (gainRange / 2) * (1 - calcIndication);
         }
         return new Thickness(0, marginValue, 0, 0);
      }
   }
}
