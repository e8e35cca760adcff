/*
 * Maps each of the five CROSSOVER_BAND values to the text SH.Get returns for that band's key under
 * String.ProcPropWin.Filters.XOver, as a one-way display conversion.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.BridaNix.Converters;
   using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

   public class CrossoverBandToDisplayName : ValueConverterBase<CrossoverBandToDisplayName>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Stays empty when IsValueValid is false or the band matches none of the cases, because
         // the switch has no default branch.
         string retString = string.Empty;
         if (base.IsValueValid)
         {
            // Each case only picks a different key. A band added to the enum needs a matching case
            // here, or it shows as blank text.
            CROSSOVER_BAND crossoverBand = (CROSSOVER_BAND)value;
            switch (crossoverBand)
            {
               case CROSSOVER_BAND.LowBand:
                  retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.XOver.LowBand");
                  break;
               case CROSSOVER_BAND.LowMidBand:
                  retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.XOver.LowMidBand");
                  break;
               case CROSSOVER_BAND.MidBand:
                  retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.XOver.MidBand");
                  break;
               case CROSSOVER_BAND.HighMidBand:
                  retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.XOver.HighMidBand");
                  break;
               case CROSSOVER_BAND.HighBand:
                  retString = VelveTia.Utilities.SH.Get("String.ProcPropWin.Filters.XOver.HighBand");
                  break;

            }
         }
         return retString;
      }
   }
}
