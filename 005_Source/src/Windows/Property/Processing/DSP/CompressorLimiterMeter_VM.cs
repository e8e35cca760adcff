/*
 * Publishes a compressor or limiter meter as two bindable values: the first data value as
 * GainReductionValue and the second as SidechainValue. When the meter is reported disabled, they
 * are reset to 0.0 and -500.0 respectively.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Allows for the reading of the gain reduction in compressors and limiters.
    /// </summary>
    public class CompressorLimiterMeter_VM : MeterBase_VM
    {
        private const double _disabledGainReductionValue = 0.0;
        /// <summary>
        /// -500.0 serves both as the starting sidechain reading and as the value shown while the
        /// meter is disabled.
        /// </summary>
        private const double _disabledSidechainValue = -500.0;

        private PropertyObserver<Meter> _blockObserver;

        public CompressorLimiterMeter_VM(Meter meter) : base(meter, true)
        {
            // Assigned before any handler is registered, so the sidechain starts at -500.0 instead
            // of the field default of 0.0.
            SidechainValue = _disabledSidechainValue;

            // RegisterHandler returns the observer, which lets the second handler be chained onto
            // the first. Each handler copies one meter value into one property.
            _observer.RegisterHandler(n => n.Meter1DataValue, n =>
            {
                GainReductionValue = n.Meter1DataValue;
            }).RegisterHandler(n => n.Meter2DataValue, n =>
            {
                SidechainValue = n.Meter2DataValue;
            });

            _onEnabledChanged = new OnEnableChanged(handleEnableChanges);
        }

        private double _gainReductionValue;
        public double GainReductionValue
        {
            get { return _gainReductionValue; }
            set
            {
                if (_gainReductionValue != value)
                {
                    _gainReductionValue = value;
                    RaisePropertyChanged("GainReductionValue");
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
                // Both readings return to their disabled values on false; a true argument changes
                // nothing.
                GainReductionValue = _disabledGainReductionValue;
                SidechainValue = _disabledSidechainValue;
            }
        }
    }
}
