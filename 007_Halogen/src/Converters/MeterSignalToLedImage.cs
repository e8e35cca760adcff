/*
 * Chooses a meter's LED image from three bound flags in this order: enabled, clipping and
 * meter-on. Images come from RH.Get.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows.Media;
   using Elsalix.BridaNix.Converters;
   using Elsalix.VelveTia.Utilities;

   /// <summary>
   /// MeterSignalToLedImage
   /// </summary>
   internal class MeterSignalToLedImage : MultiValueConverterBase<MeterSignalToLedImage>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         ImageSource imageSource = (ImageSource)RH.Get("RFUI.Image.LED_Off");
         if (base.AreValuesValid)
         {
            bool isEnabled = (bool)value[0];
            bool isClipping = (bool)value[1];
            bool isMeterOn = (bool)value[2];

            // When the meter is off, the LED stays off. When it is on, clipping gives red even if
            // the meter is disabled; otherwise enabled gives green and disabled stays off. For
            // example, on, not clipping and disabled gives off.
            if (isMeterOn)
            {
               if (isClipping)
               {
                  imageSource = (ImageSource)RH.Get("RFUI.Image.LED_Red");
               }
               else if (isEnabled)
               {
                  imageSource = (ImageSource)RH.Get("RFUI.Image.LED_Green");
               }
            }
         }
         return imageSource;
      }
   }
}
