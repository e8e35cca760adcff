/*
 * Maps each FILTER_TYPE value to the text SH.Get returns for its key: Off, First, LinkwitzRiley to
 * LR, Butterworth to BW and Bessel to BES. This is a one-way display conversion.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.BridaNix.Converters;
   using Elsalix.Rooster.ViewModel.Enums;
   using Elsalix.VelveTia.Utilities;

   /// <summary>
   /// This converter converts a filter type to a display name.
   /// This is a one-way convert. 
   /// </summary>
   public class FilterTypeToDisplayName : ValueConverterBase<FilterTypeToDisplayName>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Returned empty when IsValueValid is false or the type matches none of the five cases,
         // because the switch has no default branch.
         string displayText = string.Empty;
         if (base.IsValueValid)
         {
            // A FILTER_TYPE value added to the enum needs its own case here. Otherwise it displays
            // as blank text rather than failing.
            FILTER_TYPE filterType = (FILTER_TYPE)value;
            switch (filterType)
            {
               case FILTER_TYPE.Off:
                  displayText = SH.Get("String.ProcPropWin.Filters.FilterType.Off");
                  break;
               case FILTER_TYPE.First:
                  displayText = SH.Get("String.ProcPropWin.Filters.FilterType.First");
                  break;
               case FILTER_TYPE.LinkwitzRiley:
                  displayText = SH.Get("String.ProcPropWin.Filters.FilterType.LR");
                  break;
               case FILTER_TYPE.Butterworth:
                  displayText = SH.Get("String.ProcPropWin.Filters.FilterType.BW");
                  break;
               case FILTER_TYPE.Bessel:
                  displayText = SH.Get("String.ProcPropWin.Filters.FilterType.BES");
                  break;
            }
         }
         return displayText;
      }
   }
}
