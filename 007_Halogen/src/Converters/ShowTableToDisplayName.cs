namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.VelveTia.Utilities;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// This converter converts a bool (isShowQVariables) to a display name.
   /// This is a one-way convert, so it is of no use to us coming into the
   /// converter or coming back from the converter. 
   /// </summary>
   public class ShowTableToDisplayName : ValueConverterBase<ShowTableToDisplayName>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string visText = string.Empty;
         if (base.IsValueValid)
         {
            bool isShow = (bool)value;
            // The text is the inverse of the state: true gives the HideTable string and false
            // gives the ShowTable string. Invalid input returns string.Empty.
            if (isShow)
            {
               visText = SH.Get("String.ProcPropWin.Filters.HideTable");
            }
            else
            {
               visText = SH.Get("String.ProcPropWin.Filters.ShowTable");
            }
         }
         return visText;
      }
   }
}
