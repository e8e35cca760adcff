/*
 * Produces the one-line title for a host status. It walks the status flags in a fixed priority and
 * returns the SH string for the first flag that matches. Every flag test goes through
 * ConnectDevice_VM.IsHostStatusMatch, so the view model and this text share one notion of a match.
 * When no tested flag matches, the OK title is returned. HostStatusToolTipConverter builds the
 * detail text for the same statuses, but it lists every match rather than only the first.
 */
using System;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using System.Windows;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class HostStatusTitleTextConverter : ValueConverterBase<HostStatusTitleTextConverter>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String ret = String.Empty;
            HOST_STATUS status = (HOST_STATUS)value;

            if (status == HOST_STATUS.UNKNOWN)
            {
                // UNKNOWN is compared by equality before any flag test. It therefore always gets
                // the unknown title, whatever flag tests it might otherwise satisfy.
                ret = SH.Get("String.ConnectWindow.HostStatus_Unknown");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_FAILURE))
            {
                // Branch order sets priority. For example, a status with both PERIPHERAL_FAILURE
                // and HOST_FAILURE set shows only the peripheral failure title, because that test
                // comes first and HOST_FAILURE is tested near the end.
                ret = SH.Get("String.ConnectWindow.HostStatus_PeripheralFailure");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_INCOMPATIBLE))
            {
                // PERIPHERAL_INCOMPATIBLE is tested second here, ahead of the lock and power
                // failures. So a status with both it and REMOTE_POWER_LOW is titled as
                // incompatible.
                ret = SH.Get("String.ConnectWindow.HostStatus_DeviceIncompatible");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.READER_RX_LOCK_FAILURE))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_RADRxLockFailure");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.READER_TX_LOCK_FAILURE))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_RADTxLockFailure");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.REMOTE_PORT_POWER_LOW))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_RemotePortPowerLow");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.REMOTE_POWER_LOW))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_RemotePowerLow");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.CONFIGDB_LOAD_FAIL))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_ConfigDBFailedToLoad");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.HOST_FW_UPDATE))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_HostFWUpdate");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_FW_UPDATE))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_PeripheralFWUpdate");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.DEVICE_NOT_SUPPORTED))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_DeviceNotSupported");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.CONFIG_SUMCHECK_FAIL))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_ConfigMismatch");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.HOST_FAILURE))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_HostFailure");
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.UNKNOWN))
            {
                ret = SH.Get("String.ConnectWindow.HostStatus_Unknown");
            }
            else
            {
                // Reached only when none of the flag tests above match.
                ret = SH.Get("String.ConnectWindow.HostStatus_OK");
            }

            return ret;
        }
    }
}
