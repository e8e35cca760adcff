/*
 * Formats the Q derived from a boxed float bandwidth as "Q = " with two decimals. When
 * IsValueValid is false, the Q passed along is 0.0.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.VelveTia.Utilities;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// This converter converts a bandwidth value to a q value.
   /// </summary>
   public class BandwidthToQ : ValueConverterBase<BandwidthToQ>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         double q = 0.0;
         if (base.IsValueValid)
         {
            // The value is unboxed directly as float, so it must arrive as a float. For N = 2,
            // sqrt(4) / (4 − 1) = 0.667, shown as 0.67.
            double bandwidth = (float)value;
            double qa = Math.Sqrt(Math.Pow(2, bandwidth));
            double qb = Math.Pow(2, bandwidth) - 1;
            q = qa / qb;
         }
         return SH.Format("Q = {0:F2}", q);
      }
   }
}
