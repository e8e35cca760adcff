/*
 * Classifies a host status as ERROR, WARNING, UNKNOWN or OK, grouping flags by severity and
 * testing the groups in that order. HostStatusToBrush relies on this result for its colour. Lock
 * failures, low remote or port power, peripheral or host failure and a config database load
 * failure count as errors. Firmware updates, a config checksum failure, an unsupported device and
 * an incompatible peripheral count only as warnings.
 */
using System;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows;
using System.Windows;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class HostStatusUiLevelConverter : ValueConverterBase<HostStatusUiLevelConverter>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DEVICE_STATUS_UI_LEVEL ret = DEVICE_STATUS_UI_LEVEL.OK;

            HOST_STATUS status = (HOST_STATUS)value;

            // Unknown (-1, every bit set) matches every flag below: a HAL with no host is not a failed one
            if (status == HOST_STATUS.UNKNOWN)
            {
                ret = DEVICE_STATUS_UI_LEVEL.UNKNOWN;
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.READER_RX_LOCK_FAILURE) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.READER_TX_LOCK_FAILURE) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.REMOTE_PORT_POWER_LOW) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.REMOTE_POWER_LOW) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_FAILURE) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.HOST_FAILURE) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.CONFIGDB_LOAD_FAIL))
            {
                // Errors are tested before warnings, so HOST_FAILURE together with HOST_FW_UPDATE
                // is ERROR. Since the title converter orders flags differently,
                // PERIPHERAL_INCOMPATIBLE with REMOTE_POWER_LOW is titled as incompatible while
                // this level reports ERROR.
                ret = DEVICE_STATUS_UI_LEVEL.ERROR;
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.HOST_FW_UPDATE) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_FW_UPDATE) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.CONFIG_SUMCHECK_FAIL) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.DEVICE_NOT_SUPPORTED) ||
                ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.PERIPHERAL_INCOMPATIBLE))
            {
                // A warning is returned only when no error-group flag matched the same status.
                ret = DEVICE_STATUS_UI_LEVEL.WARNING;
            }
            else if (ConnectDevice_VM.IsHostStatusMatch(status, HOST_STATUS.UNKNOWN))
            {
                ret = DEVICE_STATUS_UI_LEVEL.UNKNOWN;
            }
            else
            {
                // OK is the result when no flag in either group matched.
                ret = DEVICE_STATUS_UI_LEVEL.OK;
            }
            
            return ret;
        }
    }
}
