/*
 * Publishes a ducker meter. The first data value becomes the SidechainValue level, and the second
 * is compared with -0.1 to produce the Ducked flag. Disabling the meter resets the sidechain
 * reading to -500.0.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Provides meter view support for duckers.
    /// </summary>
    public class DuckerMeter_VM : MeterBase_VM
    {
        private const double _disabledSidechainValue = -500.0;
        /// <summary>
        /// Ducked is true only for a reading strictly below this threshold. For example, -3.0 gives
        /// true, while -0.1 or 0.0 gives false.
        /// </summary>
        private const double _duckerThreshold = -0.1;

        public DuckerMeter_VM(Meter meter) : base(meter, true)
        {
            SidechainValue = _disabledSidechainValue;

            _observer.RegisterHandler(n => n.Meter1DataValue, n =>
            {
                SidechainValue = (n.Meter1DataValue);
            }).RegisterHandler(n => n.Meter2DataValue, n =>
            {
                // The raw second meter value is not stored; only the boolean result of the
                // comparison is kept.
                Ducked = n.Meter2DataValue < _duckerThreshold;
            });

            _onEnabledChanged = new OnEnableChanged(handleEnableChanges);
        }

        #region Data Members

        private double _sidechainValue;
        private bool _ducked;

        #endregion

        #region Public Properties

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

        public bool Ducked
        {
            get { return _ducked; }
            set
            {
                if (_ducked != value)
                {
                    _ducked = value;
                    RaisePropertyChanged("Ducked");
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the sidechain level is reset when the meter is disabled. Ducked keeps whatever
        /// value it last had.
        /// </summary>
        private void handleEnableChanges(bool enabled)
        {
            if (!enabled)
            {
                SidechainValue = _disabledSidechainValue;
            }
        }

        #endregion
    }
}
