/*
 * Keeps a FRAME_RATES value in step with a model Parameter whose RealValue holds the frame rate,
 * converting both ways through Model_ParamConverters. The constructor reads the parameter once,
 * and then an observer pushes later RealValue changes into Value. Setting Value from the UI writes
 * the converted value back to the parameter and raises OnValueChanged. With a null parameter,
 * Value stays at its default and the setter only notifies listeners.
 */
using GalaSoft.MvvmLight;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class FrameRate_VM : ViewModelBase
    {
        #region Member Variables
        private Parameter _parameter;
        private PropertyObserver<Parameter> _observer;
        #endregion
        #region VM Change Notification

        //when-ever the underlying parameter changes in anyway
        public delegate void ValueChangedHandler(FRAME_RATES newValue);
        public event ValueChangedHandler OnValueChanged;

        #endregion

        #region Constructors
        public FrameRate_VM(Parameter parameter)
        {
            this._parameter = parameter;

            if (null != this._parameter)
            {
                // This is set before the observer is registered. The setter finds that the
                // parameter already matches, so nothing is written back, and no OnValueChanged
                // handler can be attached yet.
                this.Value = Model_ParamConverters.FrameRateEnum_FromECMFrameRate(this._parameter.RealValue);

                this._observer = new PropertyObserver<Parameter>(this._parameter)
                    .RegisterHandler(n => n.RealValue, n =>
                    {
                        this.Value = Model_ParamConverters.FrameRateEnum_FromECMFrameRate(n.RealValue);
                    });
            }
        }
        #endregion

        #region Properties
        private FRAME_RATES _value;
        public FRAME_RATES Value
        {
            get { return this._value; }
            set
            {
                if (value != this._value)
                {
                    this._value = value;
                    this.RaisePropertyChanged("Value");

                    //updated the underlying parameter, which is the real owner of the value
                    if(null != this._parameter && this._value != Model_ParamConverters.FrameRateEnum_FromECMFrameRate(this._parameter.RealValue))
                    {
                        // The comparison above keeps a change that came in through the observer
                        // from being written straight back to the parameter.
                        this._parameter.RealValue = Model_ParamConverters.FrameRateEnum_ToECMFrameRate(this._value);
                    }

                    //Notify any change listeners
                    if(null!=this.OnValueChanged)
                    {
                        this.OnValueChanged(this._value);
                    }

                }
            }
        }
        #endregion
    }
}
