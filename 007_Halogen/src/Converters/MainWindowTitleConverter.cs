/*
 * Builds the main window title from three bound values (a name, a path and a dirty flag) and
 * always ends it with the product string.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using System.Globalization;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
	// Value Converter Classes
	class MainWindowTitleConverter : MultiValueConverterBase<MainWindowTitleConverter>
	{
		public MainWindowTitleConverter()
			: base()
		{
			// With this flag off, DoConvert screens each value itself: null or
			// DependencyProperty.UnsetValue becomes an empty string, and a third value that is not
			// a bool counts as not dirty.
			this.ValidateValues = false;
		}

		// What is does:  controls the title of the main window
		// Input Type: object[] = product, version, dirty flag
		// Output Type: string

		public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			string result = string.Empty;

			string nameStr = (value[0] != null) && (value[0] != System.Windows.DependencyProperty.UnsetValue) ? value[0].ToString() : string.Empty;
			string pathStr = (value[1] != null) && (value[1] != System.Windows.DependencyProperty.UnsetValue) ? value[1].ToString() : string.Empty;
			bool dirty = (value[2] is bool) && (bool)value[2];

			if (string.IsNullOrEmpty(nameStr) == false)
			{
				result = result.Append(nameStr);
			}

			if (dirty)
			{
				result = result.AppendWithSpace(SH.Get("String.App_WindowTitle_Dirty"));
			}

			if (string.IsNullOrEmpty(pathStr) == false)
			{
				result = result.AppendWithSpace("(" + pathStr + ")");
			}

			// Example: name Rig, dirty true and path C:\a give Rig, then the dirty text, then
			// (C:\a), then the separator and the product. When all three are empty, only the
			// product string is returned.
			if (string.IsNullOrEmpty(result) == false)
			{
				result = result.AppendWithSpace(SH.Get("String.App_WindowTitle_Separator"));
				result = result.AppendWithSpace(SH.Get("String.App_Product"));
			}
			else
			{
				result = SH.Get("String.App_Product");
			}

			return result;
		}

		public override object[] DoConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
