/*
 * Chooses a host status icon in two steps: HostStatusUiLevelConverter first reduces the
 * HOST_STATUS to a DEVICE_STATUS_UI_LEVEL, and that level then selects one of four images.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.View.Enums;


namespace Elsalix.Rooster.View.Converters
{
    public class HostStatusToIcon : ValueConverterBase<HostStatusToIcon>        
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource myIcon = null;

            var converter = new HostStatusUiLevelConverter();
            // The level converter is called directly with null type, parameter and culture; the
            // value is unboxed as the ViewModel.Enums HOST_STATUS first, so a null value throws
            // here.
            var statusLevel = (DEVICE_STATUS_UI_LEVEL)converter.DoConvert((Elsalix.Rooster.ViewModel.Enums.HOST_STATUS)value, null, null, null);

            // ERROR, WARNING and UNKNOWN each get their own image; every other level falls through
            // to the OK icon.
            if (statusLevel == DEVICE_STATUS_UI_LEVEL.ERROR)
                myIcon = (ImageSource)RH.Get("Image.ConnectWindow.HostStatus_Error");
            else if (statusLevel == DEVICE_STATUS_UI_LEVEL.WARNING)
                myIcon = (ImageSource)RH.Get("Image.ConnectWindow.HostStatus_Warning");
            else if (statusLevel == DEVICE_STATUS_UI_LEVEL.UNKNOWN)
                myIcon = (ImageSource)RH.Get("Image.ConnectWindow.HostStatus_Unknown");
            else
                myIcon = (ImageSource)RH.Get("Image.ConnectWindow.HostStatus_Ok");

            return myIcon;
        }
    }
}
