/*
 * Shows an element only while it is enabled and not read-only. value[0] is the enabled flag and
 * value[1] is the read-only flag.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
	class EnabledAndReadOnlyToVisibilityConverter : MultiValueConverterBase<EnabledAndReadOnlyToVisibilityConverter>
	{
		public EnabledAndReadOnlyToVisibilityConverter() : base() { }

		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Collapsed is the fallback, returned whenever AreValuesValid is false.
			Visibility visibility = Visibility.Collapsed;
			if (AreValuesValid)
			{
				bool enabled = (bool)value[0];
				bool read_only = (bool)value[1];
				visibility = (enabled && !read_only) ? Visibility.Visible : Visibility.Collapsed;
			}
			return visibility;
		}
	}
}
