/*
 * Turns a connect window state into the connect button's label: the ConnectButton_Apply key's
 * string in CHANGE_MODE, otherwise the ConnectButton_Connect key's string.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;

namespace Elsalix.Rooster.View.Converters
{
    public class ConnectWindowStateToButtonText : ValueConverterBase<ConnectWindowStateToButtonText>
    {
        public override object  DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The Connect label is the default, so every state other than CHANGE_MODE, including
            // unexpected ones, gets it.
            string btnText = SH.Get("String.ConnectWindow.ConnectButton_Connect");

            if ((CONNECT_WINDOW_STATE)value == CONNECT_WINDOW_STATE.CHANGE_MODE)
                btnText = SH.Get("String.ConnectWindow.ConnectButton_Apply");

            return btnText;
        }
    }
}
