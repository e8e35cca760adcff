/*
 * Colours a host status with one of four port-status brushes. It first reduces the status to a
 * severity through HostStatusUiLevelConverter, so the colour always follows that converter's
 * ERROR, WARNING, UNKNOWN or OK decision.
 */
using System;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using System.Windows.Media;
using System.Windows;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class HostStatusToBrush : ValueConverterBase<HostStatusToBrush>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Brush ret = null;
            
            // A new HostStatusUiLevelConverter is called directly. Its DoConvert reads only the
            // value, so the null target type, parameter and culture are never touched.
            DEVICE_STATUS_UI_LEVEL uiLevel = (DEVICE_STATUS_UI_LEVEL)new HostStatusUiLevelConverter().DoConvert((HOST_STATUS)value, null, null, null);
            if (uiLevel == DEVICE_STATUS_UI_LEVEL.ERROR)
            {
                ret = (Brush)RH.Get("Brush.Hardware.PortStatus_Error");
            }
            else if (uiLevel == DEVICE_STATUS_UI_LEVEL.WARNING)
            {
                ret = (Brush)RH.Get("Brush.Hardware.PortStatus_Warning");
            }
            else if (uiLevel == DEVICE_STATUS_UI_LEVEL.UNKNOWN)
            {
                // UNKNOWN gets its own brush, distinct from the error colour, so a status with no
                // host information is not painted as a failure.
                ret = (Brush)RH.Get("Brush.Hardware.PortStatus_Unknown");
            }
            else
            {
                ret = (Brush)RH.Get("Brush.Hardware.PortStatus_OK");
            }
            return ret;
        }
    }
}
