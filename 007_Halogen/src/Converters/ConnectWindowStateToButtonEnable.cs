/*
 * Picks a button's enabled flag from three bound values, using the connect window state at index 0
 * to choose between the booleans at indexes 1 and 2.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;

namespace Elsalix.Rooster.View.Converters
{
    public class ConnectWindowStateToButtonEnable : MultiValueConverterBase<ConnectWindowStateToButtonEnable>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            bool btnIsEnabled = (bool)value[1];

            // Only CHANGE_MODE switches to index 2; every other state keeps the index 1 flag.
            if ((CONNECT_WINDOW_STATE)value[0] == CONNECT_WINDOW_STATE.CHANGE_MODE)
                btnIsEnabled = (bool)value[2];

            return btnIsEnabled;
        }
    }
}
