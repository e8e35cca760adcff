using System;
using System.Windows;
using System.Globalization;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the PresetType, MemberType and MemberIndex to a Visibility which
   /// is Visible when the preset type is a Selector and the type and index are valid.  
   /// </summary>
   internal class PresetSelectionsToSelectorVisibilityCollapsed : MultiValueConverterBase<PresetSelectionsToSelectorVisibilityCollapsed>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // Starts Visible, so invalid input stays Visible.
         Visibility visibility = Visibility.Visible;
         if (base.AreValuesValid)
         {
            PRESET_TYPE presetType = (PRESET_TYPE)value[0];
            int memberType = (int)value[1];
            int memberIndex = (int)value[2];

            // Visible only for a Selector with memberType and memberIndex both zero or more; any
            // failing check returns Collapsed at once.
            if (presetType != PRESET_TYPE.Selector || memberType < 0 || memberIndex < 0)
            {
               return Visibility.Collapsed;
            }
         }
         return visibility;
      }
   }
}
