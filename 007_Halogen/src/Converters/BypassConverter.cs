/*
 * Turns a bound bool into a background brush. A true value selects a highlight brush through
 * RH.Get, while false or a failed IsValueValid check leaves a transparent brush.
 * BypassToBackground and MagnitudeToBackground follow the same steps and differ only in the key
 * used for the true case.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Converters
{
    public class BypassToBackground : ValueConverterBase<BypassToBackground>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Transparent fallback, kept whenever the check fails or value is false.
            Brush result = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                bool isChecked = (bool)value;

                if (isChecked)
                {
                    result = (Brush)RH.Get("Brush.Processing.Bypass");
                }
            }

            return result;
        }
        #endregion // Methods
    }

    /// <summary>
    /// Same logic as BypassToBackground; only the brush key for true differs.
    /// </summary>
    public class MagnitudeToBackground : ValueConverterBase<MagnitudeToBackground>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                // value must be a boxed bool, and the result depends on it alone.
                bool isChecked = (bool)value;

                if (isChecked)
                {
                    result = (Brush)RH.Get("Brush.Curve.Composite_Magnitude");
                }
            }

            return result;
        }
        #endregion // Methods
    }  
}
