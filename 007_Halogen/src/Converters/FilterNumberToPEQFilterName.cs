/*
 * Builds a PEQ filter label by passing the filter number to the format text SH.Get returns for the
 * PEQFilterName.Format key.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.BridaNix.Converters;
   using Elsalix.Rooster.ViewModel.Enums;
   using Elsalix.VelveTia.Utilities;

   public class FilterNumberToPEQFilterName : ValueConverterBase<FilterNumberToPEQFilterName>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // When IsValueValid is false the number stays 0 and is still formatted, so a label is
         // always produced rather than an empty string.
         int filterNumber = 0;
         if (base.IsValueValid)
         {
            filterNumber = (int)value;
         }
         string retString = SH.Format(SH.Get("String.ProcPropWin.Filters.PEQFilterName.Format"), filterNumber); 
         return retString;
      }
   }
}
