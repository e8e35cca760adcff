/*
 * Shows an element only when both bound flags are true, meaning the host is connected and the
 * control is enabled; otherwise the element is collapsed.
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
    internal class HostConnectedAndControlEnabledToVisibilityConverter : MultiValueConverterBase<HostConnectedAndControlEnabledToVisibilityConverter>
    {
        public HostConnectedAndControlEnabledToVisibilityConverter() : base() { ValidateValues = false; }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // An unset input counts as false, so the element stays collapsed until both bindings
            // carry real values. Collapsed, rather than Hidden, also gives up the element's layout
            // space.
            bool isHostConnected = (value[0] != DependencyProperty.UnsetValue ? (bool)value[0] : false);
            bool isControlEnabled = (value[1] != DependencyProperty.UnsetValue ? (bool)value[1] : false);
            Visibility vis = (isHostConnected && isControlEnabled ? Visibility.Visible : Visibility.Collapsed);
            return vis;
        }
    }
}
