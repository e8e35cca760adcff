namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// GainReductionMeter : This meter shows gain reduction amounts as amb coming down from 0dB.  It has to take
   /// into account the total reductions (-16db to 0dB), the size of the meter, and the
   /// total meter resolution.
   /// </summary>
   internal class GainReductionMeter : MultiValueConverterBase<GainReductionMeter>
   {
      /// <summary>
      /// Value order is amount, gainRange, validity flag. Only positive amounts count, scaled over
      /// 16: gainRange 80 and input 4 give 80 * 0.25 = 20 top margin.
      /// </summary>
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // this returns a percentage based on the GainReduction value over 16 dB
         double marginValue = 0;
         if (base.AreValuesValid)
         {
            double inputValue = (double)value[0];
            double gainRange = (double)value[1];   // -16db Total
            bool isGoodInput = (bool)value[2];

            double calcIndication = 0;
            if (isGoodInput && inputValue > 0)
            {
               calcIndication = inputValue / 16;
            }

            // don't swap since this is fine 100% for 16db going down from top
            marginValue = gainRange * calcIndication;
         }
         return new Thickness(0, marginValue, 0, 0);
      }
   }
}
