/*
 * Builds the tooltip detail text for a host status. Unlike the title converter, it tests every
 * flag independently and appends each match's detail string on its own line through
 * SH.AppendOnNewLine_Dash, so a status with several problems lists all of them. An UNKNOWN status
 * returns only the unknown detail. A status with no matching flag gets the OK detail.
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
    public class HostStatusToolTipConverter : ValueConverterBase<HostStatusToolTipConverter>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String ret = String.Empty;
            HOST_STATUS status = (HOST_STATUS)value;
            // The early return stops an UNKNOWN status from reaching the flag tests below, so its
            // tooltip holds only the unknown detail line.
            if (status == HOST_STATUS.UNKNOWN) return SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_Unknown_Detail"));

            // These are separate ifs, not else-ifs, so matches accumulate in this order. For
            // example, PERIPHERAL_FAILURE together with REMOTE_POWER_LOW yields two lines, the
            // peripheral failure detail first.
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_FAILURE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_PeripheralFailure_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.READER_RX_LOCK_FAILURE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_RADRxLockFailure_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.READER_TX_LOCK_FAILURE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_RADTxLockFailure_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.REMOTE_PORT_POWER_LOW))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_RemotePortPowerLow_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.REMOTE_POWER_LOW))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_RemotePowerLow_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.CONFIGDB_LOAD_FAIL))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_ConfigDBFailedToLoad_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.HOST_FW_UPDATE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_HostFWUpdate_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_FW_UPDATE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_PeripheralFWUpdate_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.DEVICE_NOT_SUPPORTED))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_DeviceNotSupported_Detail"));
            }
            // PERIPHERAL_INCOMPATIBLE comes near the end here, although the title converter tests
            // it second. As a result, the first tooltip line need not match the title.
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_INCOMPATIBLE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_DeviceIncompatible_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.CONFIG_SUMCHECK_FAIL))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_ConfigMismatch_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.HOST_FAILURE))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_HostFailure_Detail"));
            }
            if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.UNKNOWN))
            {
                ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_Unknown_Detail"));
            }
                        
            // ret is still empty only when no test appended anything, and the OK detail is then
            // appended to that empty string. Any matched detail suppresses the OK line.
            if (String.IsNullOrEmpty(ret)) ret = SH.AppendOnNewLine_Dash(ret, SH.Get("String.ConnectWindow.HostStatus_OK_Detail"));   
            return ret;
        }
    }
}
