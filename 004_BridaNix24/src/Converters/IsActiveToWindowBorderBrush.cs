using System;
using System.Windows;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// Public Class IsActiveToWindowBorderBrush : Inherited from [ValueConverterBase].
    /// 
    /// Warning! In design mode, the converter will not called and return null. So you saw the white border in blend.
    /// </summary>
    public class IsActiveToWindowBorderBrush : ValueConverterBase<IsActiveToWindowBorderBrush>
    {
        /// <summary>
        /// Not called in design mode, because the base Convert returns null there.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Note:
            // OS version under Aero will not call this function, because the window border is resizable.
            // OS version under Classic will call this function becuase it still draw border manually.

            // Default value for Classic.
            Brush brush = (Brush)RH.Get("RFUI.Brush.WindowBorder_Inactive");

            // The unboxing cast throws if value is null or not a bool. The base Convert only
            // records IsValueValid and still calls this method.
            bool isActive = (bool)value;
            if (isActive == true)
            {
                brush = (Brush)RH.Get("RFUI.Brush.FrameworkBorder_Accent");
            }

            return brush;
        }
    }
}
