/*
 * Exposes a boolean control parameter as a two-way bindable Value. The constructor reads the
 * model's current value, a property observer pushes later model changes into Value, and setting
 * Value writes back to the model only when the two differ, so a change that arrives from the model
 * does not bounce back to it.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class ControlItemEnable_VM : Controllable_VM
    {
        private ControlParameter _controlParameter;
        private PropertyObserver<ControlParameter> _observer;
        private bool _value;

        /// <summary>
        /// The parameter also goes to the base class as its controllable, which drives the link and
        /// edit state; when it is null, no initial read happens and no observer is created.
        /// </summary>
        public ControlItemEnable_VM(ControlParameter controlParameter) : base(controlParameter)
        {
            _controlParameter = controlParameter;
            
            if(_controlParameter != null)
            {
                // The model's Value is cast straight to bool, so for this view model it must hold
                // a boolean.
                Value = (bool)_controlParameter.Value;

                _observer = new PropertyObserver<ControlParameter>(_controlParameter)
                    .RegisterHandler(n =>
                                n.Value,
                                n =>
                                {
                                    {
                                        Value = (bool)n.Value;
                                    }
                                }
                );
            }
        }

        public bool Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    RaisePropertyChanged("Value");

                    //This is some defensive coding.
                    //If value and models value do not match, update.
                    if (_value != (bool)_controlParameter.Value)
                    {
                        _controlParameter.Value = _value;
                    }
                }
            }
        }
    }
}
