/*
 * Makes an element Visible only when its enabled flag in value[0] is true and its renamable flag
 * in value[1] is not false.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
	class EnabledAndRenamableToVisibilityConverter : MultiValueConverterBase<EnabledAndRenamableToVisibilityConverter>
	{
		public EnabledAndRenamableToVisibilityConverter() : base() { }

		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Visibility visibility = Visibility.Collapsed;
			if (AreValuesValid)
			{
				// A null or DependencyProperty.UnsetValue input takes a default instead of being
				// cast. A missing enabled flag counts as false, which hides the element.
				bool enabled = (value[0] != null && value[0] != DependencyProperty.UnsetValue) ? (bool)value[0] : false;
				// A missing renamable flag counts as true, so only an explicit false hides the
				// element.
				bool renamable = (value[1] != null && value[1] != DependencyProperty.UnsetValue) ? (bool)value[1] : true;
				visibility = (enabled && renamable != false) ? Visibility.Visible : Visibility.Collapsed;
			}
			return visibility;
		}
	}
}
