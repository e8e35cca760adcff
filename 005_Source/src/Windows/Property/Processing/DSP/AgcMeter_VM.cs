/*
 * Publishes an AGC meter's first data value as the bindable GainValue, and forces it to 0.0
 * whenever the meter is reported disabled.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Allows for the reading of the target gain in an Automatic Gain Control (AGC) block
    /// </summary>
    public class AgcMeter_VM : MeterBase_VM
    {
        private const double _disabledGainValue = 0.0;

        public AgcMeter_VM(Meter meter) : base(meter, true)
        {
            // The handler goes on the observer inherited from MeterBase_VM, so every change to
            // Meter1DataValue is copied into GainValue, which notifies only on an actual change.
            _observer.RegisterHandler(n => n.Meter1DataValue, n =>
            {
                GainValue = n.Meter1DataValue;
            });

            _onEnabledChanged = new OnEnableChanged(handleEnableChanges);
        }

        private double _gainValue;
        public double GainValue
        {
            get { return _gainValue; }
            set
            {
                if (_gainValue != value)
                {
                    _gainValue = value;
                    RaisePropertyChanged("GainValue");
                }
            }
        }

        private void handleEnableChanges(bool enabled)
        {
            if (!enabled)
            {
                // Only a false argument does anything; re-enabling leaves 0.0 in place until the
                // next meter update arrives.
                GainValue = _disabledGainValue;
            }
        }
    }
}
