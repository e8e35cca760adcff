/*
 * Maps the active workspace to a tab index and back for a two-way binding: Hardware is 0,
 * Processing is 1, and anything else falls back to 0 or to Hardware.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
	// Value Converter Classes
	public class ActiveWorkspaceToTabIndex : ValueConverterBase<ActiveWorkspaceToTabIndex>
	{
		// What is does:  converts active workspace to a tab index
		// Input Type: ACTIVE_WORKSPACE
		// Output Type: int

		public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			int result = 0;

			ACTIVE_WORKSPACE workspace = (ACTIVE_WORKSPACE)value;
			switch (workspace)
			{
				case ACTIVE_WORKSPACE.Hardware:
					{
						result = 0;
						break;
					}
				case ACTIVE_WORKSPACE.Processing:
					{
						result = 1;
						break;
					}
				default:
					{
						result = 0;
						break;
					}
			}
			return result;
		}

		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			ACTIVE_WORKSPACE result = ACTIVE_WORKSPACE.Hardware;
			// The unboxing cast needs a boxed int. Processing round-trips as 1 and back to
			// Processing, while any other workspace member becomes 0 and comes back as Hardware.
			int workspace = (int)value;
			switch (workspace)
			{
				case 0:
					{
						result = ACTIVE_WORKSPACE.Hardware;
						break;
					}
				case 1:
					{
						result = ACTIVE_WORKSPACE.Processing;
						break;
					}
				default:
					{
						result = ACTIVE_WORKSPACE.Hardware;
						break;
					}
			}
			return result;
		}
	}
}
