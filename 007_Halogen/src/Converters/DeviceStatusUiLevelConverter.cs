/*
 * Reduces a DEVICE_STATUS flag set to one severity by testing flags in a fixed order and keeping
 * the first match. Failure, either lock failure, either low-power flag, a host communication
 * timeout and incompatibility give ERROR. Mismatch and partial give WARNING, and anything else
 * gives OK. Because only the first match counts, a status carrying both MISMATCH and FAILURE
 * reports ERROR.
 */
using System;
using Elsalix.BridaNix.Converters;
using System.Windows;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class DeviceStatusUiLevelConverter : ValueConverterBase<DeviceStatusUiLevelConverter>
    {
        public DeviceStatusUiLevelConverter() : base() { }

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DEVICE_STATUS_UI_LEVEL ret = DEVICE_STATUS_UI_LEVEL.OK;
            // A null value skips every test and returns OK. An unset value is instead treated as
            // DEVICE_STATUS.DEFAULT and still runs through the flag tests.
            if (value != null)
            {
                DEVICE_STATUS status = (value != DependencyProperty.UnsetValue ? (DEVICE_STATUS)value : DEVICE_STATUS.DEFAULT);
                // Each test needs every bit of the named flag to be present in status. A flag made
                // of several bits therefore matches only when all of them are set.
                if ((status & DEVICE_STATUS.FAILURE) == DEVICE_STATUS.FAILURE)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.RAD_TX_LOCK_FAIL) == DEVICE_STATUS.RAD_TX_LOCK_FAIL)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.RAD_RX_LOCK_FAIL) == DEVICE_STATUS.RAD_RX_LOCK_FAIL)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.REMOTE_POWER_LOW) == DEVICE_STATUS.REMOTE_POWER_LOW)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.REMOTE_PORT_POWER_LOW) == DEVICE_STATUS.REMOTE_PORT_POWER_LOW)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.HOST_COM_TIMEOUT) == DEVICE_STATUS.HOST_COM_TIMEOUT)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.INCOMPATIBLE) == DEVICE_STATUS.INCOMPATIBLE)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.ERROR;
                }
                else if ((status & DEVICE_STATUS.MISMATCH) == DEVICE_STATUS.MISMATCH)
                {
                    // The warning flags are tested only after every error flag, so they can never
                    // mask an error on the same status.
                    ret = DEVICE_STATUS_UI_LEVEL.WARNING;
                }
                else if ((status & DEVICE_STATUS.PARTIAL) == DEVICE_STATUS.PARTIAL)
                {
                    ret = DEVICE_STATUS_UI_LEVEL.WARNING;
                }
                else
                {
                    ret = DEVICE_STATUS_UI_LEVEL.OK;
                }
            }
            return ret;
        }
    }
}
