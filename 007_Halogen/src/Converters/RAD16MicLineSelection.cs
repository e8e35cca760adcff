using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
   /// <summary>
   /// This class converts the mic/line selection index to a radio button checked state
   /// and back, using the parameter as the radio button's index.  
   /// </summary>
   public class RAD16MicLineSelection : ValueConverterBase<RAD16MicLineSelection>
   {
      /// <summary>
      /// Used as constants: index 1 is mic and 2 is line.
      /// </summary>
      int micSelection = 1;
      int lineSelection = 2;

      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         bool isValid = false;
         if (base.IsValueValid)
         {
            int radio = (int)value;
            // parameter carries the radio index as text; int.Parse throws FormatException on
            // non-numeric text.
            int programRadio = int.Parse(parameter.ToString());
            isValid = (radio == programRadio);
         }
         return isValid;
      }

      public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // defaults to the mic selection when there is no new value
         int retIndex = micSelection;
         if (base.IsValueValid)
         {
            bool isChecked = (bool)value;
            int radioIndex = int.Parse(parameter.ToString());

            if (isChecked)
            {
               retIndex = radioIndex;
            }
            else
            {
               // Unchecking a radio selects the other one: unchecking mic (1) gives line (2), and
               // unchecking any other index gives mic.
               retIndex = (radioIndex == micSelection) ? lineSelection : micSelection;
            }
         }
         return retIndex;
      }
   }
}
