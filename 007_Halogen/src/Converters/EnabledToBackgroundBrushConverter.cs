/*
 * Picks a background brush from an enabled flag. It uses what RH.Get returns for
 * "ControlBackgroundBrush", switching to the "RFUI.Brush.DisabledBackground" entry when the bound
 * value is false.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
	class EnabledToBackgroundBrushConverter : ValueConverterBase<EnabledToBackgroundBrushConverter>
	{
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The default is fetched first, so it is also the result when IsValueValid is false.
			Brush background_brush = (Brush)RH.Get("ControlBackgroundBrush");
			if (IsValueValid)
			{
				bool enabled = (bool)value;
				if (!enabled)
					background_brush = (Brush)RH.Get("RFUI.Brush.DisabledBackground");
			}
			return background_brush;
		}
	}
}
