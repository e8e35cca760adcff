/*
 * Formats a serial number for display with the format string stored under the HWPropWin
 * serial-number key, and leaves the output empty when there is no number to show.
 */
using System;
using Elsalix.VelveTia;

using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    public class FormatSerialNumber : ValueConverterBase<FormatSerialNumber>
    {
        public FormatSerialNumber()
        {
            // This converter works with empty values.
            ValidateValues = false;
        }

        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and an empty ToString result both lead to String.Empty, so the format text
            // never appears without a number.
            string Text = value != null ? value.ToString() : String.Empty;

            if (!string.IsNullOrEmpty(Text))
                return SH.Format(SH.Get("String.HWPropWin.SerialNumber.LBL.Format"), Text);

            return String.Empty;
        }
    }
}
