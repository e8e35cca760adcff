using System;
using System.Windows;
using System.Globalization;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the selectors-changed and no-selection flags to an Enabled which
   /// is true when selectors changed and either selection is missing.
   /// </summary>
   internal class PresetSelectorNoSelectionEnabled : MultiValueConverterBase<PresetSelectorNoSelectionEnabled>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         bool enabled = false;
         if (base.AreValuesValid)
         {
            bool selectorsChanged = (bool)value[0];
            bool noSelection1 = (bool)value[1];
            bool noSelection2 = (bool)value[2];

            // True only if selectors changed and at least one of the two selections is missing;
            // changed with both present gives false. Invalid input gives false.
            enabled = selectorsChanged && (noSelection1 || noSelection2);
         }
         return enabled;
      }
   }
}
