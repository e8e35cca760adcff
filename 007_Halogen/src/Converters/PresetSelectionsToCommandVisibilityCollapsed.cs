using System;
using System.Windows;
using System.Globalization;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the PresetType and MemberType to a Visibility which
   /// is Visible when the preset type is a Command and the member type is valid.  
   /// </summary>
   internal class PresetSelectionsToCommandVisibilityCollapsed : MultiValueConverterBase<PresetSelectionsToCommandVisibilityCollapsed>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // Starts Visible, so invalid input stays Visible, unlike the single-value preset
         // converters that default to Collapsed.
         Visibility visibility = Visibility.Visible;
         if (base.AreValuesValid)
         {
            PRESET_TYPE presetType = (PRESET_TYPE)value[0];
            int memberType = (int)value[1];

            // Collapses unless the preset is a Command and memberType is zero or more.
            if (presetType != PRESET_TYPE.Command || memberType < 0)
            {
               visibility = Visibility.Collapsed;
            }
         }
         return visibility;
      }
   }
}
