/*
 * Picks the low-shelf filter name for SHELF_TYPE.Low and the high-shelf name for any other shelf
 * type, both from SH.Get keys.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.BridaNix.Converters;
   using Elsalix.Rooster.ViewModel.Enums;

   public class ShelfTypeToShelfFilterName : ValueConverterBase<ShelfTypeToShelfFilterName>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string retString = string.Empty;
         if (base.IsValueValid)
         {
            SHELF_TYPE shelfType = (SHELF_TYPE)value;
            // Only Low is tested, so each other SHELF_TYPE value gets the high-shelf name. Input
            // failing IsValueValid gives an empty string instead.
            if (shelfType == SHELF_TYPE.Low)
            {
               retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.LowShelfFilterName");
            }
            else
            {
               retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.HighShelfFilterName");
            }
         }
         return retString;
      }
   }
}
