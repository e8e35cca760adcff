using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This is a one-way conversion from the Preset Type to Visibility.  Visible is
   /// returned when the preset type is a Selector.
   /// </summary>
   public class PresetSelectorTypeToVisibility : ValueConverterBase<PresetSelectorTypeToVisibility>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         Visibility visibility = Visibility.Collapsed;
         if (base.IsValueValid)
         {
            // Visible only for PRESET_TYPE.Selector; every other preset type and invalid input
            // give Collapsed, the same pattern as the Command and Toggle converters.
            visibility = (PRESET_TYPE)value == PRESET_TYPE.Selector ? Visibility.Visible : Visibility.Collapsed;
         }
         return visibility;
      }
   }
}
