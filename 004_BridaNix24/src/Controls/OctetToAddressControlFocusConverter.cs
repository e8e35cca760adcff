#region Imported namespaces

using System;

using Elsalix.BridaNix.Converters;
using System.Windows;
using System.Globalization;

#endregion

namespace Elsalix.BridaNix.Controls
{
	/// <summary>
	/// Returns true if any of four bool values is true. It needs at least four entries. A null or
	/// non-bool entry throws, and extra entries are ignored.
	/// </summary>
	class OctetToAddressControlFocusConverter : MultiValueConverterBase<OctetToAddressControlFocusConverter>
	{
		/// <summary>
		/// Determines if ANY of the values is True or not.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			bool result = false;

			bool one = (bool)value[0];
			bool two = (bool)value[1];
			bool three = (bool)value[2];
			bool four = (bool)value[3];

			if (one || two || three || four)
			{
				result = true;
			}

			return result;
		}

		public override object[] DoConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
		{
			// One-way only.
			throw new NotSupportedException();
		}
	}
}
