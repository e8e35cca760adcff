/*
 * Edits the configuration manager's meter peak-hold setting, stored as a count of 20 ms steps, and
 * shows it as milliseconds with a slider ratio, spinner commands and text entry. RealValue is the
 * hub: setting it refreshes the scaled display text, writes the step count to the model and
 * updates RatioValue. RatioValue, both commands and UpdateScaledValue all feed back into
 * RealValue, and the equality checks in each setter end these loops. The display text becomes the
 * override string when the override's condition holds. The model value is read once in the
 * constructor and is not observed afterwards.
 */
using System;
using System.Windows;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class MeterPeakHoldLevel_VM : ViewModelBase, IBaseLevel, IBaseSpinner
    {
        #region Private Member Variables
        /// <summary>
        /// Valid step counts run from 1 to 101.
        /// </summary>
        private const uint _minCount = 1;
        private const uint _maxCount = 101;

        private const float _minHoldTime = 20;
        /// <summary>
        /// 20 × 101 = 2020 ms, which is the upper limit used by canIncrement.
        /// </summary>
        private const float _maxHoldTime = _minHoldTime * _maxCount;

        /// <summary>
        /// Maps ratio 0 to count 1 and ratio 1 to count 101.
        /// </summary>
        private const uint _countFullScale = 100;

        private float _scaler = 1.0f;

        /// <summary>
        /// These start far below any valid value, so the first assignment always counts as a change
        /// and runs the setter's logic.
        /// </summary>
        private float _realValue = -100000000;
        private float _scaledValue = -100000000;
        private string _scaledDisplayValue = string.Empty;

        private uint _scaledDisplayPrecision;
        /// <summary>
        /// Starts above the maximum precision, so the constructor's assignment of 0 is seen as a
        /// change.
        /// </summary>
        private uint _displayPrecision = LevelUtil.MaxDisplayPrecision + 1;

        private float _ratioValue;

        private LevelOverride _levelOverride;

        private SYSTEMLEVEL_UNITS _units;
        private SYSTEMLEVEL_UNITS _baseUnits;

        private ConfigManager _configManager;
        private RelayCommand _incrementValue;
        private RelayCommand _decrementValue;

        private bool _isEnabled = true;
        #endregion // Private Memebr Variables

        #region Constructor
        public MeterPeakHoldLevel_VM(ConfigManager configManager, LevelOverride levelOverride = null)
        {
            _configManager = configManager;

            DisplayPrecision = 0;

            if (levelOverride != null)
            {
                _levelOverride = levelOverride;
            }

            // Base units are set first because the Units setter computes the scaler from the base
            // units.
            BaseUnits = SYSTEMLEVEL_UNITS.MSEC;
            Units = SYSTEMLEVEL_UNITS.MSEC;

            bool overridMin = levelOverride == null ? false : levelOverride.Mode == LevelOverrideMode.WHEN_LESS;
            MinValueVM = new LevelMinMax_VM(_minHoldTime, _minHoldTime, _minHoldTime, _baseUnits, DisplayPrecision, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.MSEC, overridMin ? levelOverride : null);

            bool overrideMax = levelOverride == null ? false : levelOverride.Mode == LevelOverrideMode.WHEN_GREATER;
            // The maximum shown is fixed at 2000, while the step range reaches 2020.
            float maxValue = 2000;
            MaxValueVM = new LevelMinMax_VM(maxValue, maxValue, maxValue, _baseUnits, DisplayPrecision, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.MSEC, overrideMax ? levelOverride : null);

            // Converts the stored count to milliseconds: a count of 5 gives 100.
            RealValue = _configManager.MeterPeakHold * _minHoldTime;
        }
        #endregion // Constructor

        #region Specific Interface
        public LevelMinMax_VM MinValueVM { get; private set; }
        public LevelMinMax_VM MaxValueVM { get; private set; }

        public float RealValue
        {
            get { return _realValue; }

            set
            {
                if (value != _realValue)
                {
                    _realValue = value;
                    RaisePropertyChanged("RealValue");

                    ScaledValue = _realValue * _scaler;

                    // Truncates to whole steps, so 110 gives a count of 5.
                    uint count = (uint)(_realValue / _minHoldTime);

                    if (_configManager.MeterPeakHold != count)
                    {
                        _configManager.MeterPeakHold = count;
                    }

                    // Count 1 gives ratio 0 and count 101 gives 1, and RatioValue then finds the
                    // same ratio and stops. A count of 0 gives -0.01, which is clamped to 0; if
                    // that changes the ratio, RealValue is reset to 20.
                    RatioValue = (count - 1.0f) / _countFullScale;
                }
            }
        }

        public float ScaledValue
        {
            get { return _scaledValue; }

            set
            {
                if (value != _scaledValue)
                {
                    // Takes the value back to base units so auto-scaling can choose a unit within
                    // the minimum and maximum units.
                    float testVal = value * ParamUnitsParser.Scaler(_units, _baseUnits);
                    SYSTEMLEVEL_UNITS newUnits = ParamUnitsParser.AutoScaleUnits(testVal, _baseUnits, MinValueVM.Units, MaxValueVM.Units);

                    float newScaler = 1.0f;
                    if (newUnits != _units)
                    {
                        newScaler = ParamUnitsParser.Scaler(_units, newUnits);
                        Units = newUnits;
                    }

                    // When the unit changed, the value is rescaled into the new unit before it is
                    // stored.
                    _scaledValue = value * newScaler;
                    RaisePropertyChanged("ScaledValue");

                    updateScaledDisplayValue();
                }
            }
        }

        public string ScaledDisplayValue
        {
            get { return _scaledDisplayValue; }
        
            set
            {
                if (value != _scaledDisplayValue)
                {
                    _scaledDisplayValue = value;
                    RaisePropertyChanged("ScaledDisplayValue");
                }
            }
        }

        public float RatioValue
        {
            get { return _ratioValue; }

            set
            {
                // Clamps the ratio to the range 0..1.
                value = value > 1 ? 1 : value;
                value = value < 0 ? 0 : value;
                // Snaps to the nearest step. For example, 0.347 gives Round(34.7) = 35, so 36
                // steps, a ratio of 0.35 and a RealValue of 720.
                uint steps = 1 + (uint)Math.Round(value * _countFullScale);

                float newRatio = (steps - 1) / (float)_countFullScale;
                if (newRatio != _ratioValue)
                {
                    _ratioValue = newRatio;
                    RaisePropertyChanged("RatioValue");

                    // This write updates the model. It also recomputes the same ratio in
                    // RealValue, which ends the round trip.
                    RealValue = steps * _minHoldTime;
                }
            }
        }

        public SYSTEMLEVEL_UNITS Units
        {
            get { return _units; }

            set
            {
                if (value != _units)
                {
                    // The scaler converts base-unit values into the new unit and is applied by
                    // RealValue's setter.
                    _scaler = ParamUnitsParser.Scaler(_baseUnits, value);

                    _units = value;
                    RaisePropertyChanged("Units");

                    LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);
                }
            }
        }

        public SYSTEMLEVEL_UNITS BaseUnits
        {
            get { return _baseUnits; }

            set
            {
                if (value != _baseUnits)
                {
                    _baseUnits = value;
                    RaisePropertyChanged("BaseUnits");

                    LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);
                }
            }
        }

        public uint DisplayPrecision
        {
            get { return _displayPrecision; }

            set
            {
                // Values that are unchanged or fall outside LevelUtil's minimum and maximum
                // precision are ignored.
                if (value != _displayPrecision && value <= LevelUtil.MaxDisplayPrecision && value >= LevelUtil.MinDisplayPrecision)
                {
                    _displayPrecision = value;

                    LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);

                    updateScaledDisplayValue();

                    RaisePropertyChanged("DisplayPrecision");
                }
            }
        }

        public float MinValue
        {
            get { return MinValueVM.RealValue; }

            set
            {
                MinValueVM.RealValue = value;
                // Keeps the maximum at least one display step above the minimum. At precision 0
                // that step is 1.
                MaxValueVM.MinValue = value + (float)(1.0f / Math.Pow(10, DisplayPrecision)); ;
            }
        }

        public float ScaledMinValue
        {
            get { return MinValueVM.ScaledValue; }
        }

        public string ScaledMinDisplayValue
        {
            get { return MinValueVM.ScaledDisplayValue; }
        }

        public float MaxValue
        {
            get { return MaxValueVM.RealValue; }

            set
            {
                MaxValueVM.RealValue = value;
                // Keeps the minimum at least one display step below the maximum.
                MinValueVM.MaxValue = value - (float)(1.0f / Math.Pow(10, DisplayPrecision)); ;
            }
        }

        public float ScaledMaxValue
        {
            get { return MaxValueVM.ScaledValue; }
        }

        public string ScaledMaxDisplayValue
        {
            get { return MaxValueVM.ScaledDisplayValue; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }

            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        public ICommand Increment
        {
            get
            {
                return _incrementValue ?? (_incrementValue = new RelayCommand(() =>
                {
                    doIncrement();
                }, () =>
                {
                    return canIncrement();
                }));
            }
        }
        private void doIncrement()
        {
            try
            {
                // Adds one 20 ms step; canIncrement disables the command at 2020.
                RealValue += _minHoldTime;
            }
            catch { /* Should never need to do anything here */ }
        }
        private bool canIncrement()
        {
            return RealValue < _maxHoldTime;
        }
        
        public ICommand Decrement
        {
            get
            {
                return _decrementValue ?? (_decrementValue = new RelayCommand(() =>
                {
                    doDecrement();
                }, () =>
                {
                    return canDecrement();
                }));
            }
        }
        private void doDecrement()
        {
            try
            {
                RealValue -= _minHoldTime;
            }
            catch { /* Should never need to do anything here */ }
        }
        private bool canDecrement()
        {
            // Disables Decrement at 20 ms, which is the one-step minimum.
            return RealValue > _minHoldTime;
        }

        public bool UpdateScaledValue(string newValue)
        {
            bool retVal = false;

            try
            {
                // The text is parsed in whatever unit is currently shown.
                float testNewValue = ParamUnitsParser.Parse(newValue, this._units);

                // Converts to base units and divides with truncation. For example, 450 ms gives
                // count 22, so RealValue becomes 440.
                uint testNewCount = (uint)(testNewValue * ParamUnitsParser.Scaler(Units, BaseUnits)) / (uint)_minHoldTime;
                // A count outside 1..101 leaves the value unchanged, but the method still returns
                // true.
                if (testNewCount >= _minCount && testNewCount <= _maxCount)
                {
                    RealValue = testNewCount * _minHoldTime;
                }

                retVal = true;
            }
            catch { /* does nothing this time */ }

            // Returns false only when parsing or conversion throws.
            return retVal;
        }

        #endregion // Specific Interface
        #region Private Member Functions

        private void updateScaledDisplayValue()
        {
            bool overridden = false;

            // Without an override, the text is always the formatted number.
            if (_levelOverride != null)
            {
                switch (_levelOverride.Mode)
                {
                    case LevelOverrideMode.WHEN_GREATER:
                        overridden = _realValue > _levelOverride.Threshold;
                        break;
                    case LevelOverrideMode.WHEN_LESS:
                        overridden = _realValue < _levelOverride.Threshold;
                        break;
                    default:
                        break;
                }
            }

            // The number is formatted with the entry in LevelUtil's format table selected by
            // _scaledDisplayPrecision.
            ScaledDisplayValue = overridden ? _levelOverride.OverrideValueString : _scaledValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]);
        }
        #endregion
    }
}
