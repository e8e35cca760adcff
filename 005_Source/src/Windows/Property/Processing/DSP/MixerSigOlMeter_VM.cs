/*
 * Turns a mixer meter's raw linear reading into a dB peak value and two latched indicators, Signal
 * and Overload. The observer pushes each Meter1DataValue into PeakValue, whose setter converts it
 * to dB and updates both indicators through hold counters, so they do not drop out between
 * readings. Registration follows the enable state. The handler is added at construction only if
 * the meter is already enabled. handleEnableChanges removes it and resets everything to -100 dB on
 * disable, and adds it again on enable.
 */
using System;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class MixerSigOlMeter_VM : MeterBase_VM
    {
        #region Constructors
        public MixerSigOlMeter_VM(Meter meter)
            : base(meter, true)
        {
            _peakValue = _disabledPeakValue;

            if (Enabled)
            {
                _observer.RegisterHandler(n => n.Meter1DataValue, n => PeakValue = n.Meter1DataValue);
            }

            _onEnabledChanged = handleEnableChanges;
        }
        #endregion

        #region Properties
        public double PeakValue
        {
            get
            {
                return this._peakValue;
            }
            // Expects a linear amplitude: 1.0 stores 0 dB and 0.1 stores -20 dB. An input of 0
            // gives negative infinity from Math.Log10, a negative input gives NaN, and the
            // notification fires even when the value is unchanged.
            set
            {
                    //  Apply 20log transform
                this._peakValue = (Math.Log10(value) * 20);
                this.RaisePropertyChanged("PeakValue");

                    //  Set the signal indicator
                if (_peakValue >= _signalThreshold)
                {
                    // A reading at or above -50 dB reloads the hold to 13. Signal then stays on
                    // through 13 further quieter readings and goes off on the 14th.
                    _signalHoldCount = _maxPeakHoldCount;
                    this.Signal = true;
                }
                else
                {
                        //  Hold the signal for the hold count
                    if (_signalHoldCount > 0)
                    {
                        _signalHoldCount--;
                    }
                    else
                    {
                        this.Signal = false;
                    }
                }

                    //  Set the overload indicator
                if (_peakValue >= _overloadThreshold)
                {
                    // Same hold scheme at -0.5 dB. For example, a reading of 0.95 (about -0.45 dB)
                    // sets Overload, while 0.9 (about -0.92 dB) only counts the hold down.
                    _overloadHoldCount = _maxPeakHoldCount;
                    this.Overload = true;
                }
                else
                {
                    //  Hold the overload for the hold count
                    if (_overloadHoldCount > 0)
                    {
                        _overloadHoldCount--;
                    }
                    else
                    {
                        this.Overload = false;
                    }
                }
            }
        }

        public bool Signal
        {
            get
            {
                return _signal;
            }
            private set
            {
                if (_signal != value)
                {
                    _signal = value;
                    RaisePropertyChanged("Signal");
                }
            }
        }

        public bool Overload
        {
            get
            {
                return _overload;
            }
            private set
            {
                if (_overload != value)
                {
                    _overload = value;
                    RaisePropertyChanged("Overload");
                }
            }
        }
        #endregion

        #region Methods

        private void handleEnableChanges(bool enabled)
        {
            if (!enabled)
            {
                // Removing the handler first keeps incoming readings from overwriting the reset
                // values below.
                _observer.UnregisterHandler(n => n.Meter1DataValue);
                _peakValue = _disabledPeakValue;
                _signalHoldCount = 0;
                _overloadHoldCount = 0;

                // Raised directly because going through the PeakValue setter would apply the dB
                // transform to -100.
                RaisePropertyChanged("PeakValue");
                Signal = false;
                Overload = false;
            }
            else
            {
                _observer.RegisterHandler(n => n.Meter1DataValue, n => PeakValue = n.Meter1DataValue);
            }
        }
        #endregion

        #region Member Variables

        private const Double _disabledPeakValue = -100;
        private const Double _signalThreshold = -50;
        private const Double _overloadThreshold = -0.5;
        private const UInt32 _maxPeakHoldCount = 13;

        private Double _peakValue;
        private UInt32 _signalHoldCount;
        private UInt32 _overloadHoldCount;
        private Boolean _signal;
        private Boolean _overload;
        #endregion
    }
}
