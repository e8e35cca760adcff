/*
 * Publishes an expander or gate meter as two bindable values: the first data value as
 * GainExpansionValue and the second as SidechainValue. When the meter is reported disabled, they
 * are reset to 0.0 and -500.0 respectively.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Provides meter view support for expanders and gates.
    /// </summary>
    public class ExpanderMeter_VM : MeterBase_VM
    {
        private const double _disabledGainExpansionValue = 0.0;
        private const double _disabledSidechainValue = -500.0;

        public ExpanderMeter_VM(Meter meter) : base(meter, true)
        {
            // Set before the handlers are registered, so the sidechain starts at -500.0 instead of
            // 0.0.
            SidechainValue = _disabledSidechainValue;

            // The chained handlers each copy one meter value into one property, and each property
            // raises notification only when its value actually changes.
            _observer.RegisterHandler(n => n.Meter1DataValue, n =>
            {
                GainExpansionValue = n.Meter1DataValue;
            }).RegisterHandler(n => n.Meter2DataValue, n =>
            {
                SidechainValue = n.Meter2DataValue;
            });

            _onEnabledChanged = new OnEnableChanged(handleEnableChanges);
        }

        private double _gainExpansionValue;
        public double GainExpansionValue
        {
            get { return _gainExpansionValue; }
            set
            {
                if (_gainExpansionValue != value)
                {
                    _gainExpansionValue = value;
                    RaisePropertyChanged("GainExpansionValue");
                }
            }
        }

        private double _sidechainValue;
        public double SidechainValue
        {
            get { return _sidechainValue; }
            set
            {
                if (_sidechainValue != value)
                {
                    _sidechainValue = value;
                    RaisePropertyChanged("SidechainValue");
                }
            }
        }

        private void handleEnableChanges(bool enabled)
        {
            if (!enabled)
            {
                // Both readings return to their disabled values on false; re-enabling leaves them
                // unchanged until the next meter update.
                GainExpansionValue = _disabledGainExpansionValue;
                SidechainValue = _disabledSidechainValue;
            }
        }
    }
}
