/*
 * Builds a two-line tooltip from two bound strings, the action at index 0 and the package at index
 * 1, each placed after a fixed label.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;

namespace Elsalix.Rooster.View.Converters
{
    public class FirmwareUpdateStatesToToolTip : MultiValueConverterBase<FirmwareUpdateStatesToToolTip>        
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            string toolTip = string.Empty;
            // A null string passes these casts, and concatenating it below yields just the label,
            // such as "Action: ".
            string actionText = (string)value[0];
            string packageText = (string)value[1];

            toolTip = SH.AppendOnNewLine(toolTip, "Action: " + actionText);
            toolTip = SH.AppendOnNewLine(toolTip, "Package: " + packageText);

            return toolTip;
        }
    }
}
