/*
 * Wraps one model parameter as an integer that a view can bind to, and keeps the two in step in
 * both directions. The constructor reads the parameter's RealValue through the ECM or GUI
 * converter pair, chosen by IsECM. It also registers an observer that pushes later RealValue
 * changes into Value. Setting Value raises PropertyChanged, writes the converted integer back to
 * the parameter only when it differs, and then fires OnValueChanged.
 */
using GalaSoft.MvvmLight;
using Model = Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
public class Int_VM : ViewModelBase
{
    public delegate void ValueChangedHandler(int newValue);
    /// <summary>
    /// Raised with the stored value after PropertyChanged and after any write back to the
    /// parameter; it fires only when the value actually changed.
    /// </summary>
    public event ValueChangedHandler OnValueChanged;

    int _value;
    Model.Parameter _parameter;
    VelveTia.MVVM.PropertyObserver<Model.Parameter> _observer;

    public Int_VM(Model.Parameter parameter)
    {
        _parameter = parameter;

        // With a null parameter, Value stays 0 and no observer is created, so the setter only
        // stores the value and raises events.
        if (_parameter != null)
        {
            if (_parameter.IsECM)
            {
                Value = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_FromECM(_parameter.RealValue);

                _observer = new VelveTia.MVVM.PropertyObserver<Model.Parameter>(_parameter)
                    .RegisterHandler(n => n.RealValue, n => Value = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_FromECM(n.RealValue));
            }
            else
            {
                Value = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_FromGUI(_parameter.RealValue);

                _observer = new VelveTia.MVVM.PropertyObserver<Model.Parameter>(_parameter)
                    .RegisterHandler(n => n.RealValue, n => Value = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_FromGUI(n.RealValue));
            }
        }
    }

    #region Properties

    public int Value
    {
        get { return _value; }
        set
        {
            if (value != _value)
            {
                _value = value;
                RaisePropertyChanged("Value");

                if (_parameter != null)
                {
                    if (_parameter.IsECM)
                    {
                        // Comparing against the converted current RealValue stops an echo: when
                        // the observer sets Value from RealValue, the two match and nothing is
                        // written back.
                        if (_value != Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_FromECM(_parameter.RealValue))
                            _parameter.RealValue = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_ToECM(_value);
                    }
                    else
                    {
                        if (_value != Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_FromGUI(_parameter.RealValue))
                            _parameter.RealValue = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters.Int_ToGUI(_value);
                    }
                }

                if (OnValueChanged != null)
                    OnValueChanged(_value);
            }
        }
    } 

    #endregion
}
}
