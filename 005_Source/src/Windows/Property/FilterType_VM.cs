using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// A ViewModel for Filter Types.  This view model wraps a Parameter ViewModel and links it to bindable properties.
    /// Additionally, events are exposed that respond to user set defined by FILTER_TYPE_ORDER.
    /// </summary>
    public class FilterType_VM : ViewModelBase
    {
        /// <summary>
        /// A delegate to pass value through ValueChangedHandler
        /// </summary>
        public delegate void ValueChangedHandler(FILTER_TYPE_ORDER newValue);

        /// <summary>
        /// Raised when the filter type value changes
        /// </summary>
        public event ValueChangedHandler OnValueChanged;

        /// <summary>
        /// The Parameter
        /// </summary>
        private Parameter _parameter;

        /// <summary>
        /// The filter type
        /// </summary>
        private FILTER_TYPE_ORDER _value;

        /// <summary>
        /// The Value PropertyObserver.
        /// </summary>
        private PropertyObserver<Parameter> _observer;

        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public FilterType_VM(Parameter parameter)
        {
            // A null parameter leaves Value at its default and nothing is ever written back.
            _parameter = parameter;

            if (_parameter != null)
            {
                // Goes through the setter. When the converted value equals the current default, no
                // change is raised.
                Value = Model_ParamConverters.TypeOrderEnum_FromECMTypeOrder(_parameter.RealValue);
                _observer = new PropertyObserver<Parameter>(_parameter)
                    .RegisterHandler(n => n.RealValue, n => { Value = Model_ParamConverters.TypeOrderEnum_FromECMTypeOrder(n.RealValue); });
            }
        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// The filter type
        /// </summary>
        public FILTER_TYPE_ORDER Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    RaisePropertyChanged("Value");

                    // Writes back only when the model's converted value differs. A change that
                    // arrived from the observer therefore does not write the same value into the
                    // parameter again.
                    if (_parameter != null && _value != Model_ParamConverters.TypeOrderEnum_FromECMTypeOrder(_parameter.RealValue))
                    {
                        _parameter.RealValue = Model_ParamConverters.TypeOrderEnum_ToECMTypeOrder(_value);
                    }
                    
                    // Raised for changes from either direction, whether from the model through the
                    // observer or from the UI.
                    if (OnValueChanged != null)
                    {
                        OnValueChanged(_value);
                    }
                }
            }
        }

        #endregion
    }
}
