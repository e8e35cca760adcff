/*
 * Exposes a Parameter's RealValue as a two-way bindable boolean, choosing the ECM or GUI
 * converters according to the parameter's IsECM flag. The constructor reads the starting value and
 * registers an observer, so later model changes flow into Value. Setting Value writes back to the
 * parameter only when the converted model value differs. This is why a value pushed in by the
 * observer is never written straight back. NotValue is an inverted view of the same state, and
 * OnValueChanged fires after each real change.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Utility;


namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class Bool_VM : Controllable_VM
    {
        private Parameter _parameter;
        /// <summary>
        /// Built in the constructor, and stays null when the parameter is null.
        /// </summary>
        private PropertyObserver<Parameter> _observer;
        public delegate void ValueChangedHandler(bool newValue);
        public event ValueChangedHandler OnValueChanged;

        #region Construction

        public Bool_VM(Parameter parameter)
            : base(parameter)
        {
            _parameter = parameter;

            // With a null parameter, Value starts false, no observer is registered, and the setter
            // skips write-back.
            if(_parameter != null)
            {
                if (_parameter.IsECM)
                {
                    // This runs through the setter, but RealValue already converts to the new
                    // value, so nothing is written back. OnValueChanged has no subscribers yet.
                    this.Value = Model_ParamConverters.Bool_FromECM(_parameter.RealValue);
                    _observer =
                    new PropertyObserver<Parameter>(_parameter)
                    .RegisterHandler
                    (
                        n => n.RealValue,
                        n => this.Value = Model_ParamConverters.Bool_FromECM(n.RealValue)
                    );
                }
                else
                {
                    this.Value = Model_ParamConverters.Bool_FromGUI(_parameter.RealValue);
                    _observer =
                    new PropertyObserver<Parameter>(_parameter)
                    .RegisterHandler
                    (
                        n => n.RealValue,
                        n => this.Value = Model_ParamConverters.Bool_FromGUI(n.RealValue)
                    );
                }
            }
        }

        #endregion //Construction

        #region Properties

        private bool _value;
        public bool Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    RaisePropertyChanged("Value");

                    // NotValue is derived from Value, so bindings to it must be told too.
                    RaisePropertyChanged("NotValue");
                    
                    if (_parameter != null)
                    {
                        if (_parameter.IsECM)
                        {
                            // Example: the observer sets Value from RealValue, so this comparison
                            // is equal and nothing is written. A user toggle differs, so
                            // Bool_ToECM's result is stored.
                            if (_value != Model_ParamConverters.Bool_FromECM(_parameter.RealValue))
                            {
                                _parameter.RealValue = Model_ParamConverters.Bool_ToECM(_value);
                            }
                        }
                        else
                        {
                            if (_value != Model_ParamConverters.Bool_FromGUI(_parameter.RealValue))
                            {
                                _parameter.RealValue = Model_ParamConverters.Bool_ToGUI(_value);
                            }
                        }
                    }

                    // Raised after write-back, and only when Value actually changed.
                    if (OnValueChanged != null) 
                        OnValueChanged(_value);
                }
            }
        }

        public bool NotValue
        {
            get
            {
                return !this.Value;
            }
            set
            {
                // Forwards the inverted value only when it differs. Value's own equality check
                // would also stop a no-op.
                if (value != !Value)
                {
                    this.Value = !value;
                }
            }
        }
        #endregion
    }
}
