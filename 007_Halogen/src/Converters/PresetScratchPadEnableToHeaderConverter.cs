using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts a boolean value to the Header or ScratchPad which is either
   /// Enabled or Disabled
   /// </summary>
   internal class PresetScratchPadEnableToHeaderConverter : ValueConverterBase<PresetScratchPadEnableToHeaderConverter>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string retString = string.Empty;
         if (base.IsValueValid)
         {
            bool enabled = (bool)value;

            // The ScratchPad label, a " - " separator, then Enabled or Disabled. Invalid input
            // returns string.Empty rather than the bare label.
            retString = SH.Get("String.Presets.GroupBox.ScratchPad") + 
               " - " + 
               (enabled ? SH.Get("String.Presets.Label.Enabled") : SH.Get("String.Presets.Label.Disabled"));
         }
         return retString;
      }
   }
}
