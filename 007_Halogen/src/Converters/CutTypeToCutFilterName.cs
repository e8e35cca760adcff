/*
 * Picks the low-cut filter name for CUT_TYPE.Low and the high-cut name otherwise, both taken from
 * SH.Get keys.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.BridaNix.Converters;
   using Elsalix.Rooster.ViewModel.Enums;

   public class CutTypeToCutFilterName : ValueConverterBase<CutTypeToCutFilterName>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string retString = string.Empty;
         if (base.IsValueValid)
         {
            CUT_TYPE cutType = (CUT_TYPE)value;
            // Only Low is tested, so every other CUT_TYPE value lands on the high-cut name. Input
            // failing IsValueValid returns an empty string.
            if (cutType == CUT_TYPE.Low)
            {
               retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.LowCutFilterName");
            }
            else
            {
               retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.HighCutFilterName");
            }
         }
         return retString;
      }
   }
}
