using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
	// Value Converter Classes
	public class ActiveWorkspaceToCutVisbility : ValueConverterBase<ActiveWorkspaceToCutVisbility>
	{
		// What is does:  sets visiblity for cut behind file list
		// Input Type: ACTIVE_WORKSPACE
		// Output Type: Visiblity

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Shown by default. Only the Hardware workspace collapses it, so Processing and any
			// other value show the cut.
			Visibility result = Visibility.Visible;

			if ((ACTIVE_WORKSPACE)value == ACTIVE_WORKSPACE.Hardware)
			{
				result = Visibility.Collapsed;
			}
			
			return result;
		}
	}
}
