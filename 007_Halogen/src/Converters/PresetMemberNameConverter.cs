using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the PresetMember (source/deviceName) and MemberName (ESM_1.DISPLAY) into
   /// [Source] - [DisplayName] for use when displaying preset members.
   /// </summary>
   internal class PresetMemberNameConverter : MultiValueConverterBase<PresetMemberNameConverter>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         string retString = string.Empty;
         if (base.AreValuesValid)
         {
            string presetMemberName = (string)value[0];
            string memberDisplayName = (string)value[1];

            retString = memberDisplayName;
            // Only an exactly empty preset member name drops the prefix; otherwise "Mixer" and
            // "Gain" give "Mixer - Gain". Invalid input returns string.Empty.
            if (presetMemberName != string.Empty)
            {
               retString = presetMemberName + " - " + retString;
            }
         }
         return retString;
      }
   }
}
