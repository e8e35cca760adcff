using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using GalaSoft.MvvmLight;

namespace Elsalix.BridaNix.Converters
{
    // The ultimate form of expression of a converter.
    // Uses singleton pattern.
    public abstract class ValueConverterBase<T> : MarkupExtension, IValueConverter where T : class, new()
    {
        #region	Variable

        // Singleton instance.
        private static T _converter = null;

        // Whether validate the input value at the time of execution.
        private bool _validateValues = true;

        /// <summary>
        /// _ignoreInvalidValue.
        /// </summary>
        private bool _ignoreInvalidValue = true;

        /// <summary>
        /// _isValueValid.
        /// </summary>
        private bool _isValueValid = true;

        #endregion

        #region	Constructor

        /// <summary>
        /// Protected, so only subclasses construct it. The new() constraint on T needs each
        /// subclass to keep a public parameterless constructor.
        /// </summary>
        protected ValueConverterBase()
        {
        }

        #endregion

        #region	Properity

        /// <summary>
        /// ValidateValues.
        /// </summary>
        public bool ValidateValues
        {
            get { return _validateValues; }
            set { _validateValues = value; }
        }

        /// <summary>
        /// IgnoreInvalidValue.
        /// </summary>
        public bool IgnoreInvalidValue
        {
            get { return _ignoreInvalidValue; }
            set { _ignoreInvalidValue = value; }
        }

        /// <summary>
        /// IsValueValid
        /// </summary>
        public bool IsValueValid
        {
            get { return _isValueValid; }
            set { _isValueValid = value; }
        }

        #endregion

        #region	Interface

        /**
         * MarkupExtension.
         */

        ///Providing Singleton for XAML
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each closed type T has its own static field, so every XAML use of one converter type
            // gets the same instance, created on first use.
            if (ValueConverterBase<T>._converter == null) { ValueConverterBase<T>._converter = new T(); }
            return ValueConverterBase<T>._converter;
        }

        /**
         * ValueConverterBase.
         */

        /// <summary>
        /// Convert.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Validation only sets IsValueValid. Conversion goes ahead whether or not the value
            // passed.
            ValidateValue(value);
            // In design mode this returns null without calling DoConvert.
            return ViewModelBase.IsInDesignModeStatic ? null : DoConvert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// DoConvert.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public virtual object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A subclass that does not override this throws NotSupportedException when the binding
            // converts.
            throw new NotSupportedException();
        }

        /// <summary>
        /// ConvertBack.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Same rule as Convert: validity is recorded, and then the back-conversion runs or
            // design mode returns null.
            ValidateValue(value);
            return ViewModelBase.IsInDesignModeStatic ? null : DoConvertBack(value, targetType, parameter, culture);
        }

        /// <summary>
        /// DoConvertback.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public virtual object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way converters leave this in place, so a two-way binding through them throws on
            // write-back.
            throw new NotSupportedException();
        }

        #endregion

        #region	Private Method

        private void ValidateValue(object value)
        {
            // Do not use assertion because popups might be constructed in the window state.
            this.IsValueValid = true;

            // In design mode, or with ValidateValues false, IsValueValid stays true.
            if (ViewModelBase.IsInDesignModeStatic == false && _validateValues == true)
            {
                // Bindings pass UnsetValue when the source value cannot be resolved. It counts as
                // invalid the same way null does.
                if (value == null || value == DependencyProperty.UnsetValue)
                {
                    this.IsValueValid = false;
                }
            }
        }

        #endregion
    }
}
