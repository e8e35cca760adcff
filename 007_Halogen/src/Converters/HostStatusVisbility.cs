using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
  // Value Converter Classes
  public class HostStatusVisbility : MultiValueConverterBase<HostStatusVisbility>
  {
    // What is does:  converts for host status to visbility
    // Input Type: HOST_STATUS
    // Output Type: Visibility

    public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Stays collapsed unless the host is connected and its status is anything other than IDLE.
      Visibility result = Visibility.Collapsed;

			// value[1] is cast only when value[0] is true, so a disconnected host never needs a
			// valid status.
			bool isConnected = (bool)value[0];
			if (isConnected)
			{
				HOST_STATUS statusEnum = (HOST_STATUS)value[1];
				if (statusEnum != HOST_STATUS.IDLE)
				{
					result = Visibility.Visible;
				}
			}
      return result;
    }
  }
}
