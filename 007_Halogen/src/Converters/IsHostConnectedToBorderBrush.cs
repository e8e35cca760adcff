using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elsalix.BridaNix.Converters;
using System.Globalization;

using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
	// Value Converter Classes
	public class IsHostConnectedToBorderBrush : ValueConverterBase<IsHostConnectedToBorderBrush>
	{
		// What is does:  converts for host connection state to border brush
		// Input Type: bool
		// Output Type: Brush

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The medium frame border is the default; a non-bool input throws on the cast rather
			// than falling back to it.
			Brush result = (Brush)RH.Get("RFUI.Brush.FrameworkBorder_Medium");

			bool status = (bool)value;
			if (status) 
			{
				result = (Brush)RH.Get("RFUI.Brush.Connected");
			}

			return result;
		}
	}
}
