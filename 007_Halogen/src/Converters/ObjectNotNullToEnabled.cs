using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the CurrentMemberList to a Enabled so you can't access a 
   /// preset without selecting a member.
   /// </summary>
   internal class ObjectNotNullToEnabled : ValueConverterBase<ObjectNotNullToEnabled>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         bool enabled = false;
         // When the base class rejects the value, the result is false whatever the value is.
         if (base.IsValueValid)
         {
            enabled = (value != null);
         }
         return enabled;
      }
   }
}
