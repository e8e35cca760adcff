/*
 * Maps a boolean to scroll bar visibility: true hides the bar, and false leaves it on Auto, so it
 * appears only when content overflows.
 */
using System;
using System.Windows.Controls;

namespace Elsalix.BridaNix.Converters
{
    public class BoolToScrollbarVisibility_AutoHidden : ValueConverterBase<BoolToScrollbarVisibility_AutoHidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ScrollBarVisibility repValue = ScrollBarVisibility.Auto;
            if ((bool)value)
            {
                repValue = ScrollBarVisibility.Hidden;
            }
            return repValue;
        }
    }
}
