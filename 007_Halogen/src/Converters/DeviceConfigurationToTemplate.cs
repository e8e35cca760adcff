/*
 * Picks the ControlTemplate for a device view from four bound values: a head-end flag, a
 * bird's-eye flag, the configured family and the host family. The head-end flag decides which
 * family is read and whether the plain or the Blank set of keys is used. The bird's-eye flag then
 * chooses between the BirdsEye and Workspace key within that set. Only DR and RAD produce a
 * template; any other family leaves the result null.
 */
using System;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class DeviceConfigurationToTemplate : MultiValueConverterBase<DeviceConfigurationToTemplate>
    {
        public DeviceConfigurationToTemplate() : base() { ValidateValues = false; }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            ControlTemplate ret = null;
            // With ValidateValues off, an unset binding can arrive as
            // DependencyProperty.UnsetValue. In that case each flag falls back to false and each
            // family to FAMILY_TYPE.DEFAULT instead of failing the cast.
            bool isHeadEnd = (value[0] != DependencyProperty.UnsetValue ? (bool)value[0] : false);
            bool isBirdsEye = (value[1] != DependencyProperty.UnsetValue ? (bool)value[1] : false);
            FAMILY_TYPE configuredFamily = (value[2] != DependencyProperty.UnsetValue ? (FAMILY_TYPE)value[2] : FAMILY_TYPE.DEFAULT);
            FAMILY_TYPE hostFamily = (value[3] != DependencyProperty.UnsetValue ? (FAMILY_TYPE)value[3] : FAMILY_TYPE.DEFAULT);
            
            if (isHeadEnd)
            {
                switch (hostFamily)
                {
                    case FAMILY_TYPE.DR:
                        ret = (isBirdsEye ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.DR") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.DR"));
                        break;

                    case FAMILY_TYPE.RAD:
                        ret = (isBirdsEye ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.RAD") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.RAD"));
                        break;
                }
            }
            else
            { 
                // The configured family is read only on this path, and the host family only on the
                // head-end path. For example, not head end, configured RAD and bird's eye on gives
                // the key ControlTemplate.BirdsEye.RADBlank.
                switch (configuredFamily)
                {
                    case FAMILY_TYPE.DR:
                        ret = (isBirdsEye ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.DRBlank") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.DRBlank"));
                        break;

                    case FAMILY_TYPE.RAD:
                        ret = (isBirdsEye ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.RADBlank") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.RADBlank"));
                        break;
                }
            }

            return ret;
        }
    }
}
