using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the given integer to a string (return "") if given 0 as a value.
   /// </summary>
   public class PresetPriorityToString : ValueConverterBase<PresetPriorityToString>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string texto = string.Empty;

         if (base.IsValueValid)
         {
            // The value must be a boxed uint; a boxed int throws on the unboxing. Zero gives empty
            // text.
            texto = (uint)value > 0 ? value.ToString() : string.Empty;
         }
         return texto;
      }
   }
}
