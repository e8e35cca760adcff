/*
 * Combines a device family with a status level into one DEVICE_FAMILY_STATUS_UI_STATE, so a single
 * binding can drive per-family, per-severity visuals. DR, EXP, HAL and RAD each have an error, a
 * warning and an OK state. Analog input, analog output, logic and relay have only an OK state and
 * ignore the level. Any other family, including DEFAULT, leaves the result at DEFAULT.
 */
using System;
using Elsalix.BridaNix.Converters;
using System.Windows;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    internal class DeviceStatusAndFamilyUiStateConverter : MultiValueConverterBase<DeviceStatusAndFamilyUiStateConverter>
    {
        public DeviceStatusAndFamilyUiStateConverter() : base() { ValidateValues = false; }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            DEVICE_FAMILY_STATUS_UI_STATE ret = DEVICE_FAMILY_STATUS_UI_STATE.DEFAULT;
            
            // Unset inputs fall back to FAMILY_TYPE.DEFAULT and DEVICE_STATUS_UI_LEVEL.OK. An
            // unset family therefore always yields the DEFAULT state, whatever the level is.
            FAMILY_TYPE family = (value[0] != DependencyProperty.UnsetValue ? (FAMILY_TYPE)value[0] : FAMILY_TYPE.DEFAULT);
            DEVICE_STATUS_UI_LEVEL uiLevel = (value[1] != DependencyProperty.UnsetValue ? (DEVICE_STATUS_UI_LEVEL)value[1] : DEVICE_STATUS_UI_LEVEL.OK);

            switch(family)
            { 
                // These single-state families ignore uiLevel, so even an ERROR level is shown as
                // ANALOG_INPUT_OK here, and likewise for output, logic and relay.
                case FAMILY_TYPE.ANALOG_INPUT:
                    ret = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_INPUT_OK;
                    break;

                case FAMILY_TYPE.ANALOG_OUTPUT:
                    ret = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_OUTPUT_OK;
                    break;

                case FAMILY_TYPE.DR:
                    // ERROR is checked before WARNING, and any other level, including UNKNOWN,
                    // falls through to DR_OK. The EXP, HAL and RAD cases below follow the same
                    // three-way pattern.
                    if (uiLevel == DEVICE_STATUS_UI_LEVEL.ERROR) ret = DEVICE_FAMILY_STATUS_UI_STATE.DR_ERROR;
                    else if (uiLevel == DEVICE_STATUS_UI_LEVEL.WARNING) ret = DEVICE_FAMILY_STATUS_UI_STATE.DR_WARNING;
                    else ret = DEVICE_FAMILY_STATUS_UI_STATE.DR_OK;
                    break;

                case FAMILY_TYPE.EXP:
                    if (uiLevel == DEVICE_STATUS_UI_LEVEL.ERROR) ret = DEVICE_FAMILY_STATUS_UI_STATE.EXP_ERROR;
                    else if (uiLevel == DEVICE_STATUS_UI_LEVEL.WARNING) ret = DEVICE_FAMILY_STATUS_UI_STATE.EXP_WARNING;
                    else ret = DEVICE_FAMILY_STATUS_UI_STATE.EXP_OK;
                    break;

                case FAMILY_TYPE.HAL:
                    if (uiLevel == DEVICE_STATUS_UI_LEVEL.ERROR) ret = DEVICE_FAMILY_STATUS_UI_STATE.HAL_ERROR;
                    else if (uiLevel == DEVICE_STATUS_UI_LEVEL.WARNING) ret = DEVICE_FAMILY_STATUS_UI_STATE.HAL_WARNING;
                    else ret = DEVICE_FAMILY_STATUS_UI_STATE.HAL_OK;
                    break;

                case FAMILY_TYPE.LOGIC:
                    ret = DEVICE_FAMILY_STATUS_UI_STATE.LOGIC_OK;
                    break;

                case FAMILY_TYPE.RAD:
                    if (uiLevel == DEVICE_STATUS_UI_LEVEL.ERROR) ret = DEVICE_FAMILY_STATUS_UI_STATE.RAD_ERROR;
                    else if (uiLevel == DEVICE_STATUS_UI_LEVEL.WARNING) ret = DEVICE_FAMILY_STATUS_UI_STATE.RAD_WARNING;
                    else ret = DEVICE_FAMILY_STATUS_UI_STATE.RAD_OK;
                    break;

                case FAMILY_TYPE.RELAY:
                    ret = DEVICE_FAMILY_STATUS_UI_STATE.RELAY_OK;
                    break;
            }

            return ret;
        }
    }
}
