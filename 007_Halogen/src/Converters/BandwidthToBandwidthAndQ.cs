/*
 * Turns a boxed float bandwidth into one text holding the bandwidth to three decimals and its Q to
 * two, both passed to SH.Format.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.VelveTia.Utilities;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// This converter converts a bandwidth value to bandwidth and q value.
   /// </summary>
   public class BandwidthToBandwidthAndQ : ValueConverterBase<BandwidthToBandwidthAndQ>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         double bandwidth = 0.0;
         double q = 0.0;
         if (base.IsValueValid)
         {
            bandwidth = (float)value;
            // Q = sqrt(2^N) / (2^N − 1). For N = 1 this is 1.414 / 1, so the bandwidth is
            // formatted as 1.000 and the Q as 1.41.
            double qa = Math.Sqrt(Math.Pow(2, bandwidth));
            double qb = Math.Pow(2, bandwidth) - 1;
            q = qa / qb;
         }
         return SH.Format("{0:F3} (Q = {1:F2})", bandwidth, q);
      }
   }
}
