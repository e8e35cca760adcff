using System;
using System.Windows;
using System.Globalization;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the selectors-changed and no-selection flags to an Enabled which
   /// allows the user to save the selections.
   /// </summary>
   internal class PresetSelectorToEnabled : MultiValueConverterBase<PresetSelectorToEnabled>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         bool enabled = false;
         if (base.AreValuesValid)
         {
            bool selectorsChanged = (bool)value[0];
            bool noSelections = (bool)value[1];
            // True only when selectors changed and noSelections is false; unchanged selectors keep
            // it false. Invalid input gives false.
            enabled = selectorsChanged && !noSelections;
         }
         return enabled;
      }
   }
}
