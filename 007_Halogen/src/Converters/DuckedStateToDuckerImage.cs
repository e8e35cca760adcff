/*
 * Chooses the LED image for a ducker indicator from two bound flags, with both images taken from
 * RH.Get.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows.Media;
   using Elsalix.BridaNix.Converters;
   using Elsalix.VelveTia.Utilities;

   /// <summary>
   /// DuckedStateToDuckerImage
   /// </summary>
   internal class DuckedStateToDuckerImage : MultiValueConverterBase<DuckedStateToDuckerImage>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // The off LED is the default. It is kept when the values fail AreValuesValid or either
         // flag is false.
         ImageSource imageSource = (ImageSource)RH.Get("RFUI.Image.LED_Off");
         if (base.AreValuesValid)
         {
            bool isDucked = (bool)value[0];
            bool isEnabled = (bool)value[1];

            // value[0] is the ducked flag and value[1] the enabled flag. Amber needs both to be
            // true, so their order does not change the result.
            if (isEnabled && isDucked)
            {
               imageSource = (ImageSource)RH.Get("RFUI.Image.LED_Amber");
            }
         }
         return imageSource;
      }
   }
}
