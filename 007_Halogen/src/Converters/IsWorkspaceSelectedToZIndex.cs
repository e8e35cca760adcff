using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
	// Value Converter Classes
	public class IsWorkspaceSelectedToZIndex : ValueConverterBase<IsWorkspaceSelectedToZIndex>
	{
		// What is does:  for selected tab sets Z-Axis to 110
		// Input Type: bool
		// Output Type: int

		public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The selected tab gets 110 and the others 100, so the selected tab draws above its
			// neighbours.
			int result = 100;

			if ((bool)value)
			{
				result = 110;
			}

			return result;
		}
	}
}
