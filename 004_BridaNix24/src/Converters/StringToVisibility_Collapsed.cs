/*
 * Shows an element when the bound value carries something. Null or an empty string gives
 * Collapsed, and any other string or any non-string object gives Visible. Whitespace counts as
 * content, so " " is Visible.
 */
using System;
using System.Windows;

namespace Elsalix.BridaNix.Converters
{
    public class StringToVisibility_Collapsed : ValueConverterBase<StringToVisibility_Collapsed>
    {
        public StringToVisibility_Collapsed()
        {
            ValidateValues = false;
        }

        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility repValue = Visibility.Collapsed;
            if( null != value )
            {
                // An exact type check, so only a true string goes through the emptiness test;
                // every other non-null type is shown.
                if( value.GetType() == typeof(string) )
                {
                    if (!string.IsNullOrEmpty((string)value))
                    {
                        repValue = Visibility.Visible;
                    }
                }
                else
                {
                    repValue = Visibility.Visible;
                }
            }
            return repValue;
        }
    }
}
