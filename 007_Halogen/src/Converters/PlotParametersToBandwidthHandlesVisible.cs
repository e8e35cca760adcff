/*
 * Shows the plot's bandwidth handles only when table data is valid, bandwidth is selected and the
 * filter frequency lies outside ±2.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// Simple converter to convert constant plot parameters to a Visibility indicator for
   /// the bandwidth handles on plot.
   /// </summary>
   internal class PlotParametersToBandwidthHandlesVisible : MultiValueConverterBase<PlotParametersToBandwidthHandlesVisible>
   {
      public PlotParametersToBandwidthHandlesVisible()
      { ; }

      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // AreValuesValid is not consulted; each slot is type-checked instead. A wrongly typed
         // flag counts as false and a non-float frequency as 0, which keeps the handles collapsed.
         bool bTableDataValid = value[0] is bool && (bool)value[0];
         bool bBandwidthSelected = value[1] is bool && (bool)value[1];
         float filterFrequency = value[2] is float ? (float)value[2] : 0f;
         Visibility visibility = Visibility.Collapsed;

         if (bTableDataValid && bBandwidthSelected)
         {
            // The bounds are strict: 2.0 or −1.5 stays collapsed, while 2.5 or −3 is visible.
            if (filterFrequency > 2f || 
               filterFrequency < -2f)
            {
               visibility = Visibility.Visible;
            }
         }
         return visibility;
      }
   }
}
