/*
 * Frequency meter view-model that mirrors the model's Meter1DataValue into FrequencyValue and
 * resets that value to zero whenever the base class disables the meter.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Utility;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class FreqMeter_VM : MeterBase_VM
    {
        private const double _disabledFrequencyValue = 0.0;

        ///Constructors
        public FreqMeter_VM(Meter meter) : 
            base(meter)
        {
            // Added to the base observer, so model updates keep arriving while disabled and
            // overwrite the zero on the next change.
            _observer.RegisterHandler(n => n.Meter1DataValue, n => FrequencyValue = n.Meter1DataValue);

            // Attached after the base constructor has run, so the initial Enabled set made there
            // does not call this handler.
            _onEnabledChanged += new OnEnableChanged(handleEnableChanges);
        }

        #region Public Properties

        private double _frequencyValue;
        public double FrequencyValue
        {
            get
            {
                return _frequencyValue;
            }
            set
            {
                _frequencyValue = value;
                RaisePropertyChanged("FrequencyValue");
            }
        }

        #endregion

        #region Private Helpers

        private void handleEnableChanges(bool enabled)
        {
            if (enabled == false)
            {
                _frequencyValue = _disabledFrequencyValue;
                RaisePropertyChanged("FrequencyValue");
            }
        }

        #endregion
    }
}
