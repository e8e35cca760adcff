namespace Elsalix.Rooster.View.Converters
{
   using System;
   using System.Globalization;
   using System.Windows;
   using Elsalix.BridaNix.Converters;

   /// <summary>
   /// MatrixMeter_RMS - Based off the StandardMeter_RMS.
   /// This class converts meter information into a Thickness equivalent.  The thickness
   /// indication is in the form of a Margin, so that the width and height of the meter indication
   /// does not affect the Margin calculations.
   /// </summary>
   internal class MatrixMeter_RMS : MultiValueConverterBase<MatrixMeter_RMS>
   {
      public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         double marginValue = 0;
         if (base.AreValuesValid)
         {
            double meterValue = (double)value[0];     // in DBFs
            double meterRange = (double)value[1];
            bool isMeterValid = (bool)value[2];       // is this input active?

            double meterIndication = 0;               //<< normalize to (0 MAX) = 100%, (-60) = 0%
            // Below -60 dBFS or with an invalid meter the indication, and so the margin, stays 0.
            if (isMeterValid && (meterValue >= -60))
            {
               meterIndication = (1 + (meterValue / 60));
            }

            // Unlike MatrixMeter_Peak there is no clamp and no -1: range 200 at -15 dBFS gives 150
            // left margin, and values above 0 dBFS exceed the range.
            marginValue = (meterRange * meterIndication);
         }
         return new Thickness(marginValue, 0, 0, 0);
      }
   }
}
