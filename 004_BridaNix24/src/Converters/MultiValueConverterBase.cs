/*
 * Serves as the base for multi-binding converters that are also markup extensions, so XAML can use
 * a derived converter inline. ProvideValue hands out one lazily created instance per derived type
 * T, and every use of that extension shares it. Convert and ConvertBack first run ValidateValue,
 * which sets AreValuesValid from the incoming values. Outside design mode they then delegate to
 * DoConvert or DoConvertBack; inside design mode they return null. Derived classes override the Do
 * methods, and the base versions throw NotSupportedException.
 */
#region Imported namespaces

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using GalaSoft.MvvmLight;

#endregion

namespace Elsalix.BridaNix.Converters
{
	/// <summary>
	/// The new() constraint lets ProvideValue construct T. Derived classes pass themselves as T, as
	/// OctetToAddressControlFocusConverter does.
	/// </summary>
	public abstract class MultiValueConverterBase<T> :
		MarkupExtension, IMultiValueConverter
			where T : class, new()
	{
		private static T _converter = null;

		/// <summary>
		/// A flag indicating if the 'value' should be validated or not.
		/// </summary>
		private bool _validateValues = true;
		public bool ValidateValues
		{
			get { return _validateValues; }
			set { _validateValues = value; }
		}

		private bool _ignoreInvalidValues = true;
		public bool IgnoreInvalidValues
		{
			get { return _ignoreInvalidValues; }
			set { _ignoreInvalidValues = value; }
		}

		private bool _areValuesValid = true;
		public bool AreValuesValid
		{
			get { return _areValuesValid; }
			set { _areValuesValid = value; }
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			if (_converter == null)
			{
				// Static fields exist once per closed generic type, so each derived converter
				// caches its own single instance.
				_converter = new T();
			}

			return _converter;
		}

		public object Convert(object[] value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			ValidateValue(value);
			// Validation only records AreValuesValid; conversion runs either way, and overrides
			// decide what to do with the flag.
			if (!ViewModelBase.IsInDesignModeStatic)
			{
				return this.DoConvert(value, targetType, parameter, culture);
			}

			return null;
		}

		public virtual object DoConvert(object[] value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object[] ConvertBack(object value, Type[] targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			ValidateValue(value);
			if (!ViewModelBase.IsInDesignModeStatic)
			{
				return this.DoConvertBack(value, targetType, parameter, culture);
			}

			return null;
		}

		public virtual object[] DoConvertBack(object value, Type[] targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Helper method to validate the values,
		/// one way or the other.
		/// </summary>
		/// <param name="value"></param>
		private void ValidateValue(object value)
		{
			// The flag is reset on every call, so it reflects only the most recent conversion.
			AreValuesValid = true;
			if (_validateValues)
			{
				if ((value == null) || (value == DependencyProperty.UnsetValue))
				{
					AreValuesValid = false;
				}
			}
		}

		/// <summary>
		/// Helper method to validate the values,
		/// one way or the other.
		/// </summary>
		/// <param name="value"></param>
		private void ValidateValue(object[] value)
		{
			AreValuesValid = true;
			// Unlike the single-value overload, design mode skips the check and leaves
			// AreValuesValid true.
			if (!ViewModelBase.IsInDesignModeStatic)
			{
				if (_validateValues)
				{
					foreach (object o in value)
					{
						if ((o == null) || (o == DependencyProperty.UnsetValue))
						{
							AreValuesValid = false;
							// The loop stops at the first bad item; for {true, UnsetValue, false}
							// it stops at index 1 with the flag false.
							return;
						}
					}
				}
			}
		}
	}
}
