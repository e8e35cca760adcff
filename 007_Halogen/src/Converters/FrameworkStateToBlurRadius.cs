/*
 * Maps the framework state to a blur radius: 10 while SS_LOGON_WAITING, and 0 for FFBOOT and every
 * other state.
 */
using System;
using Elsalix.BridaNix.Converters;
using System.Windows;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class FrameworkStateToBlurRadius : ValueConverterBase<FrameworkStateToBlurRadius>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double ret = 0d;
            // The value must be a boxed FRAMEWORK_STATE; there is no fallback for an unset
            // binding.
            switch ((FRAMEWORK_STATE)value)
            {
                case FRAMEWORK_STATE.FFBOOT: ret = 0d; break;
                case FRAMEWORK_STATE.SS_LOGON_WAITING: ret = 10d; break;
                default: ret = 0d; break;
            }
            return ret;
        }
    }
}
