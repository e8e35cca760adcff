using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the Watch count to a Visibility enumeration.  If Watches 
   /// are provided, the separator should be Visible.
   /// </summary>
   public class CountToSeparatorVisibility : ValueConverterBase<CountToSeparatorVisibility>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         Visibility visibility = Visibility.Collapsed;
         if (base.IsValueValid)
         {
            // Unboxing needs a boxed int. A count of zero or less collapses the separator, and so
            // does an invalid value.
            visibility = (int)value > 0 ? Visibility.Visible : Visibility.Collapsed;
         }
         return visibility;
      }
   }
}
