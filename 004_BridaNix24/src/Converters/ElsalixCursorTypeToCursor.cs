/*
 * Maps an ElsalixCursorType binding value to the cursor returned by CursorHelper.GetCursor; the
 * value must unbox to that enum.
 */
using System;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.Converters
{
    public class ElsalixCursorTypeToCursor : ValueConverterBase<ElsalixCursorTypeToCursor>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return CursorHelper.GetCursor((ElsalixCursorType)value);
        }
    }
}
