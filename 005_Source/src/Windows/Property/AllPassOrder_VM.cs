using System.Windows;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// Allows for the control of an All Pass Order (filter type).
    /// </summary>
    public class AllPassOrder_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        public delegate void ValueChangedHandler(ALLPASS_ORDER newValue);
        public event ValueChangedHandler OnValueChanged;

        //underlying model parameter
        private Parameter _parameter;

        //changes to underlying model parameter vales should raise the ValueChanged event in the viewmodel
        private PropertyObserver<Parameter> _observer;

        /// <summary>
        /// Create a new allpass VM bound to the given ECM parameter.
        /// </summary>
        /// <param name="parameter">
        /// ECM parameter containing the value to be controlled.
        /// </param>
        public AllPassOrder_VM(Parameter parameter) 
        {
            _parameter = parameter;

            if (null != _parameter)
            {
                // The setter below compares against the model before writing, so this initial sync
                // never writes back. Any value other than the SECOND default raises
                // PropertyChanged here.
                Value = Model_ParamConverters.AllPassOrderEnum_FromECMAllPassOrder((object)_parameter.RealValue);

                // Model changes go through the Value setter, so they also raise OnValueChanged.
                _observer = new PropertyObserver<Parameter>(_parameter).RegisterHandler(n => n.RealValue, n =>
                    {
                        Value = Model_ParamConverters.AllPassOrderEnum_FromECMAllPassOrder(n.RealValue);
                    });
            }
        }

        /// <summary>
        /// This value stays when no parameter is given.
        /// </summary>
        private ALLPASS_ORDER _value = ALLPASS_ORDER.SECOND;
        public ALLPASS_ORDER Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                   _value = value;
                    RaisePropertyChanged("Value");

                    //set underlying model value to the value of the VM
                    if (null != _parameter)
                    {
                        // The write happens only when the model differs. Without this check, the
                        // observer and this setter would keep writing to each other.
                        if (_value != Model_ParamConverters.AllPassOrderEnum_FromECMAllPassOrder(_parameter.RealValue))
                        {
                            _parameter.RealValue = Model_ParamConverters.AllPassOrderEnum_ToECMAllPassOrder(_value);
                        }
                    }

                    // This fires for both user edits and model updates. No handler can be attached
                    // during construction.
                    if (OnValueChanged != null)
                        OnValueChanged(_value);
                    
                }
            }
        }
    }
}
