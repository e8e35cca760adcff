/*
 * Returns a boxed float opacity: 1.0 for an enabled meter and 0.5 otherwise.
 */
namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// MeterEnabledToOpacity
   /// </summary>
   internal class MeterEnabledToOpacity : ValueConverterBase<MeterEnabledToOpacity>
   {
      public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         float opacity = 0.5f;
         // The && short-circuits before the bool unboxing, so invalid values also get 0.5.
         if (base.IsValueValid && (bool)value)
         {
            opacity = 1.0f;                     //<< Fully Opaque
         }
         return opacity;
      }
   }
}
