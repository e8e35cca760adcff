/*
 * Turns a device family into the label for its group of ports, fetched from SH under one
 * String.Hardware key per family.
 */
using System;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using System.Windows;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class DeviceFamilyToDisplayString : ValueConverterBase<DeviceFamilyToDisplayString>
    {
        public DeviceFamilyToDisplayString() : base() { }

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Families with no case below, such as HAL or DEFAULT, return this empty string rather
            // than null.
            String ret = String.Empty;
            // The binding must supply a boxed FAMILY_TYPE. Unlike the multi-value converters in
            // this folder, nothing here substitutes a default for DependencyProperty.UnsetValue.
            FAMILY_TYPE family = (FAMILY_TYPE)value;
            switch (family)
            { 
                case FAMILY_TYPE.ANALOG_INPUT:
                    ret = SH.Get("String.Hardware.InputPorts");
                    break;

                case FAMILY_TYPE.ANALOG_OUTPUT:
                    ret = SH.Get("String.Hardware.OutputPorts");
                    break;

                case FAMILY_TYPE.RAD:
                    ret = SH.Get("String.Hardware.RadPorts");
                    break;

                case FAMILY_TYPE.DR:
                        ret = SH.Get("String.Hardware.DigitalRemotePorts");
                        break;

                case FAMILY_TYPE.EXP:
                    ret = SH.Get("String.Hardware.ExpPorts");
                    break;

                case FAMILY_TYPE.LOGIC:
                    ret = SH.Get("String.Hardware.LogicPorts");
                    break;

                case FAMILY_TYPE.RELAY:
                    ret = SH.Get("String.Hardware.RelayPorts");
                    break;
            }

            return ret;
        }
    }
}
