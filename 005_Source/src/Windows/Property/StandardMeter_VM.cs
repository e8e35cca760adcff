/*
 * Turns three raw meter readings into decibel values for display. The base's observer routes
 * readings one, two and three into the RMSValue, PeakValue and PeakDecayValue setters, which
 * convert and publish them. PeakValue adds hold-then-fall behaviour; its hold length comes from
 * the config manager's MeterPeakHold, and a second observer keeps it in sync. When metering is
 * disabled, handleEnableChanges blanks the readings to -100 so the meter restarts empty.
 */
using System;
using System.Linq;

using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class StandardMeter_VM : MeterBase_VM
    {
        #region Constants
        /// <summary>
        /// -100 dB is the blank value, and the peak stops falling once it reaches it.
        /// </summary>
        private const double _disabledRmsValue = -100.0;
        private const double _disabledPeakValue = -100.0;
        private const double _disabledPeakDecayValue = -100.0;
        #endregion

        #region Private Data
        private VelveTia.MVVM.PropertyObserver<ConfigManager> _configManagerObserver;
        private double _rmsValue;
        private double _peakValue;
        /// <summary>
        /// Number of lower readings still to pass before a held peak starts to fall; each new peak
        /// resets it to the maximum.
        /// </summary>
        private uint _holdCount;
        private double _peakDecayValue;
        private uint _maxPeakHoldCount;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the StandardMeter_VM class.
        /// </summary>
        public StandardMeter_VM(Meter meter) : base(meter, true)
        {
            // The meter starts blank and shows nothing until readings arrive.
            _rmsValue = _disabledRmsValue;
            _peakValue = _disabledPeakValue;
            _peakDecayValue = _disabledPeakDecayValue;

            _observer
                .RegisterHandler(n => n.Meter1DataValue, n => { RMSValue = n.Meter1DataValue; })
                .RegisterHandler(n => n.Meter2DataValue, n => { PeakValue = n.Meter2DataValue; })
                .RegisterHandler(n => n.Meter3DataValue, n => { PeakDecayValue = n.Meter3DataValue; })
                ;

            MaxPeakHoldCount = _configManager.MeterPeakHold;
            _configManagerObserver = new PropertyObserver<ConfigManager>(_configManager)
                .RegisterHandler(n => n.MeterPeakHold, n => { MaxPeakHoldCount = n.MeterPeakHold; });

            _onEnabledChanged = handleEnableChanges;
        }
        #endregion // Constructor

        #region Public Members
        /// <summary>
        /// Gets/sets RMS value to VM
        /// </summary>
        public double RMSValue
        {
            get { return _rmsValue; }
            set
            {
                if (Enabled)
                {
                    // RMS readings use the power scale, 10 times log10: a reading of 0.01 gives
                    // -20 dB, and a zero reading gives negative infinity.
                    double newValue = 10.0 * Math.Log(value, 10.0);
                    if (newValue != _rmsValue)
                    {
                        _rmsValue = newValue;
                        RaisePropertyChanged("RMSValue");
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets Peak value to VM
        /// </summary>
        public double PeakValue
        {
            get { return _peakValue; }
            set
            {
                if (Enabled)
                {
                    // Peak readings use the amplitude scale, 20 times log10: a reading of 0.1
                    // gives -20 dB.
                    double newValue = 20.0 * Math.Log(value, 10.0);
                    // A value at or above the shown peak replaces it and restarts the hold. With
                    // hold 3 and a peak of -6 dB, readings at -30 dB keep -6 for three updates,
                    // then show -6.24, then -6.48.
                    if (newValue >= _peakValue)
                    {
                        _peakValue = newValue;
                        _holdCount = _maxPeakHoldCount;
                        RaisePropertyChanged("PeakValue");
                    }
                    else if (_holdCount > 0)
                    {
                        // A hold count above 100 is never counted down, so that peak stays until a
                        // higher value arrives.
                        if (_holdCount <= 100)
                        {
                            _holdCount--;
                        }
                    }
                    else
                    {
                        // The peak stops falling once it is at or below -100, though the last step
                        // can overshoot: -99.9 becomes -100.14.
                        if (_peakValue > _disabledPeakValue)
                        {
                            _peakValue -= 0.24;
                            RaisePropertyChanged("PeakValue");
                        }
                    }
                }
                else
                {
                    // metering isn't enabled, just save off the value so that it'll be ready when metering gets enabled
                    _peakValue = 20.0 * Math.Log(value, 10.0);
                }
            }
        }

        /// <summary>
        /// Gets/sets Peak (decay) value to VM
        /// </summary>
        public double PeakDecayValue
        {
            get { return _peakDecayValue; }
            set
            {
                if (Enabled)
                {
                    // Unlike RMS, decay readings use the 20 times log10 amplitude scale.
                    double newValue = 20.0 * Math.Log(value, 10.0);
                    // Please note that this graph will be updated only when the new value is different from the original;
                    if (newValue != _peakDecayValue)
                    {
                        _peakDecayValue = newValue;
                        RaisePropertyChanged("PeakDecayValue");
                    }
                }
            }
        }
        #endregion

        #region Private Members
        private uint MaxPeakHoldCount
        {
            get { return _maxPeakHoldCount;}
            set
            {
                _maxPeakHoldCount = value;
                // Clamping makes a shorter hold take effect at once: a running hold of 50 with a
                // new maximum of 20 becomes 20.
                if (_holdCount > _maxPeakHoldCount)
                {
                    _holdCount = _maxPeakHoldCount;
                }
            }
        }

        private void handleEnableChanges(bool enabled)
        {
            // Enabling does nothing here; the next readings fill the meter in. Zeroing the hold
            // keeps a restarted peak from inheriting an old hold.
            if (!enabled)
            {
                // reset the meter to 'blank' so that if metering is turned back on, it
                // starts off blank again.
                _rmsValue = _disabledRmsValue;
                _peakValue = _disabledPeakValue;
                _peakDecayValue = _disabledPeakDecayValue;
                _holdCount = 0;

                RaisePropertyChanged("RMSValue");
                RaisePropertyChanged("PeakValue");
                RaisePropertyChanged("PeakDecayValue");
            }
        }
        #endregion // Private Members
    }
}
