using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts a boolean to an Enabled 'string' label if value is True.
   /// </summary>
   public class BoolToEnabledTextConverter : ValueConverterBase<BoolToEnabledTextConverter>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string retValue = string.Empty;
         if (base.IsValueValid)
         {
            // Only true yields the Enabled label; false and invalid input both give string.Empty.
            retValue = (bool)value ? SH.Get("String.Presets.Label.Enabled") : string.Empty;
         }
         return retValue;
      }
   }
}
