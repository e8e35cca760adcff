/*
 * Presents one model Parameter's level to the UI and keeps the two in step. The real value sits in
 * base units and matches the parameter's level after a fixed offset is added, chosen by the offset
 * mode. A scaled value and its display text are derived from it in the current display unit.
 * Parameter changes arrive through a PropertyObserver and go through setRealValueFromModel, which
 * never writes back. UI edits go through RealValue or UpdateScaledValue, which remove the offset
 * and write the parameter. Two LevelMinMax_VM children hold the lower and upper bounds, and a
 * change to either one's RealValue rebuilds the display text.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using System;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /*
     -Real: 
         Realvalue is binded to Scaledvalue with a specified scaler.
         Realvalue is clipped. (output in dB)
         Realvalue is the level referenced from the source; provides value to the DSP framework. 
      
     -Scaled:
         Scaledvalue is scaled based on a current Unit.
         Scaled value is not clipped. (output in Volt or mV etc...)
     */
    public class SystemLevel_VM : Controllable_VM, IBaseLevel, IBaseSpinner
    {
        /// <summary>
        /// Offsets that modelLevelToVmLevel adds to model levels, and vmLevelToModelLevel
        /// subtracts, in the RAD_MIC_INPUT, HAL_MIC_INPUT and HAL_LINE_INPUT modes.
        /// </summary>
        private const float _radMicLevelOffset = 26.0f;
        private const float _halMicLevelOffset = 9.0f;
        private const float _halLineLevelOffset = 9.0f;
        /// <summary>
        /// Stays null only when the constructor got null and returned early, before the units,
        /// bounds and observers were set up.
        /// </summary>
        private Parameter _parameter;
        PropertyObserver<Parameter> _observer;

        PropertyObserver<LevelMinMax_VM> _observerMinValue;
        PropertyObserver<LevelMinMax_VM> _observerMaxValue;

        /// <summary>
        /// Set once in the constructor; every conversion between model and VM levels, including the
        /// delegate given to the bound view models, uses it.
        /// </summary>
        SystemLevelOffsetMode _offsetMode;

        /// <summary>
        /// Index into LevelUtil.NumberDisplayFormatString, recomputed whenever base units, units or
        /// display precision change.
        /// </summary>
        uint _scaledDisplayPrecision;

        /// <summary>
        /// Factor from base units to the current units, so ScaledValue = RealValue * _scaler; it
        /// stays 1 until Units differs from the base.
        /// </summary>
        float _scaler;

        /// <summary>
        /// Optional override whose text replaces the number in updateScaledDisplayValue once the
        /// real value passes its threshold.
        /// </summary>
        LevelOverride _systemLevelOverride;

        string _offAtMinValueString;
        #region Constructor
        public SystemLevel_VM(Parameter parameter,
            SYSTEMLEVEL_UNITS baseUnits,
            uint displayPrecision = 0,
            SYSTEMLEVEL_UNITS smallestUnits = SYSTEMLEVEL_UNITS.DEFAULT,
            SYSTEMLEVEL_UNITS largestUnits = SYSTEMLEVEL_UNITS.DEFAULT,
            SystemLevelOffsetMode offsetMode = SystemLevelOffsetMode.NORMAL,
            LevelOverride levelOverride = null)
            : base(parameter)
        {
            _scaler = 1;
            _offAtMinValueString = string.Empty;
            // Sentinel starting values, so the first real value from the model differs and goes
            // through the change path.
            _realValue = -1e+08f;
            _scaledValue = -1e+08f;
            _scaledDisplayValue = string.Empty;
            // One above the allowed maximum, so the DisplayPrecision setter's inequality check
            // passes for any in-range value, including 0, which the field's default would
            // otherwise swallow.
            _displayPrecision = LevelUtil.MaxDisplayPrecision + 1;
            _isEnabled = true;

            _parameter = parameter;
            if (parameter == null)
            {
                GH.Oops("ViewModel", "SystemLevel_VM", "SystemLevel_VM", "parameter == null", null, OOPS.Threw);
                return;
            }

            _offsetMode = offsetMode;

            // Runs before MinValueVM exists; its display refresh does not touch the min bound only
            // because _offAtMinValue is still false at this point. An out-of-range
            // displayPrecision is ignored by the setter.
            DisplayPrecision = displayPrecision;

            if (levelOverride != null)
            {
                _systemLevelOverride = levelOverride;
            }

            _offAtMinValueString = SH.Get("String.ProcPropWin.Misc.OffValue");

            // BaseUnits must be set before Units, because the Units setter computes _scaler and
            // the precision index from _baseUnits. DEFAULT for the smallest or largest unit means
            // the base unit.
            BaseUnits = baseUnits;
            Units = baseUnits;
            _smallestUnits = (smallestUnits == SYSTEMLEVEL_UNITS.DEFAULT) ? baseUnits : smallestUnits;
            _largestUnits = (largestUnits == SYSTEMLEVEL_UNITS.DEFAULT) ? baseUnits : largestUnits;

            #region Min/Max VM creation
            // The override goes only to the bound it concerns: WHEN_LESS to the min view model,
            // WHEN_GREATER to the max view model.
            bool minWhenLess = (levelOverride != null && levelOverride.Mode == LevelOverrideMode.WHEN_LESS);
            bool maxWhenGreater = (levelOverride != null && levelOverride.Mode == LevelOverrideMode.WHEN_GREATER);


            // Bounds get the same model-to-VM offset as the value, so comparisons in canIncrement,
            // canDecrement and updateScaledDisplayValue use one scale.
            float parameterMin = modelLevelToVmLevel(parameter.Min.Float_FromECM(), _offsetMode);
            float parameterMax = modelLevelToVmLevel(parameter.Max.Float_FromECM(), _offsetMode);
            float parameterAbsMin = modelLevelToVmLevel(parameter.AbsoluteMin.Float_FromECM(), _offsetMode);
            float parameterAbsMax = modelLevelToVmLevel(parameter.AbsoluteMax.Float_FromECM(), _offsetMode);

            // The min and max bounds are kept one display step apart. With DisplayPrecision 1 the
            // step is 0.1, so for a parameter max of 10 the min bound stops at 9.9. For a min of
            // -20, the max bound starts at -19.9.
            MinValueVM = new LevelMinMax_VM(parameterMin, parameterAbsMin, parameterMax - (float)(1.0 / Math.Pow(10, DisplayPrecision)), _baseUnits, displayPrecision, _parameter, true, modelToVmValueDelegate, _smallestUnits, _largestUnits, (minWhenLess) ? levelOverride : null);
            MaxValueVM = new LevelMinMax_VM(parameterMax, parameterMin + (float)(1.0 / Math.Pow(10, DisplayPrecision)), parameterAbsMax, _baseUnits, displayPrecision, _parameter, false, modelToVmValueDelegate, _smallestUnits, _largestUnits, (maxWhenGreater) ? levelOverride : null);
            #endregion

            // Initial values come in through the from-model path, so nothing is written back to
            // the parameter here.
            setRealValueFromModel(modelLevelToVmLevel(parameter.RealValue.Float_FromECM(), _offsetMode));
            setRatioValueFromModel(parameter.RatioValue);
            // Matches the model, so the setter writes nothing back, but it does refresh the
            // display now that MinValueVM exists.
            OffAtMinValue = _parameter.OffAtMin;

            // Model-originated real values bypass the RealValue setter, so they are neither
            // rejected by IsRealValueValid nor written back to the parameter.
            _observer = new PropertyObserver<Parameter>(_parameter)
                .RegisterHandler(n => n.RealValue, n => { setRealValueFromModel(modelLevelToVmLevel(n.RealValue.Float_FromECM(), _offsetMode)); })
                .RegisterHandler(n => n.RatioValue, n => { setRatioValueFromModel(n.RatioValue); })
                .RegisterHandler(n => n.OffAtMin, n => { OffAtMinValue = n.OffAtMin; });
            // The Off check compares against the min bound, so a bound change can change the
            // display text without the value changing.
            _observerMinValue = new PropertyObserver<LevelMinMax_VM>(MinValueVM)
                .RegisterHandler(n => n.RealValue,
                    n => { updateScaledDisplayValue(); });
            _observerMaxValue = new PropertyObserver<LevelMinMax_VM>(MaxValueVM)
                .RegisterHandler(n => n.RealValue,
                     n => { updateScaledDisplayValue(); });
        }
        #endregion Constructor

        #region VM properties

        public LevelMinMax_VM MinValueVM { get; private set; }
        public LevelMinMax_VM MaxValueVM { get; private set; }

        #region RealValue
        private float _realValue;
        /// <summary>
        /// A UI write is dropped silently if IsRealValueValid rejects it. Otherwise the scaled
        /// value is derived and the offset is removed for the model. For example, in RAD_MIC_INPUT
        /// mode a value of 30 is stored in the parameter as 4.
        /// </summary>
        public float RealValue
        {
            get { return _realValue; }
            set
            {
                if ((value != _realValue) && IsRealValueValid(value, _offsetMode))
                {
                    _realValue = value;
                    RaisePropertyChanged("RealValue");

                    // now set the matching ScaledValue
                    ScaledValue = _realValue * _scaler;

                    // set the model dB end of it
                    float coercedValue = vmLevelToModelLevel(value, _offsetMode);
                    _parameter.RealValue = coercedValue.Float_ToECM();
                }
            }
        }
        #endregion RealValue

        #region ScaledValue
        private float _scaledValue;
        // this property will be seen by external entities, like UI, or
        // ViewModel objects that need to create a realvalue dependent on scaledvalue from UI.
        public float ScaledValue
        {
            get { return _scaledValue; }
            set
            {
                if (value != _scaledValue)
                {
                    // first, see if either unit, or scaledvalue needs to change if value goes over or under a range.
                    float autoScaleValue = value * ParamUnitsParser.Scaler(_units, _baseUnits);

                    SYSTEMLEVEL_UNITS autoScaleUnits = ParamUnitsParser.AutoScaleUnits(autoScaleValue, _baseUnits, _smallestUnits, _largestUnits);

                    float autoScaleScaler = 1.0f;
                    if (autoScaleUnits != _units)
                    {
                        autoScaleScaler = ParamUnitsParser.Scaler(_units, autoScaleUnits);
                        Units = autoScaleUnits;
                    }

                    _scaledValue = value * autoScaleScaler;

                    RaisePropertyChanged("ScaledValue");

                    updateScaledDisplayValue();
                }
            }
        }
        #endregion ScaledValue

        #region scaled display value
        string _scaledDisplayValue;

        /// <summary>
        /// Written by updateScaledDisplayValue on each value, unit, precision or bound change, so
        /// an outside assignment lasts only until the next refresh.
        /// </summary>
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
        #endregion

        #region RatioValue
        private float _ratioValue;
        /// <summary>
        /// Unlike RealValue, the ratio goes to the parameter unchanged, with no offset or
        /// validation.
        /// </summary>
        public float RatioValue
        {
            get { return _ratioValue; }
            set
            {
                if (value != _ratioValue)
                {
                    _ratioValue = value;
                    RaisePropertyChanged("RatioValue");
                    _parameter.RatioValue = _ratioValue;
                }
            }
        }
        #endregion RatioValue

        #region Level Units
        private SYSTEMLEVEL_UNITS _units; // This is the current unit to display in UI
        private SYSTEMLEVEL_UNITS _baseUnits; // unit not to change (for min/max values)

        /// <summary>
        /// Private; a change recomputes _scaler and the precision index, then re-derives
        /// ScaledValue from the unchanged real value.
        /// </summary>
        public SYSTEMLEVEL_UNITS Units
        {
            get { return _units; }
            private set
            {
                if (value != _units)
                {
                    _scaler = ParamUnitsParser.Scaler(_baseUnits, value);
                    _units = value;
                    RaisePropertyChanged("Units");

                    _scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);

                    // even though units only changed, we want to push off the event that
                    // RealValue was changed, which it is (relative to the scaledvalue).
                    ScaledValue = _realValue * _scaler;
                }
            }
        }

        private SYSTEMLEVEL_UNITS _smallestUnits;
        private SYSTEMLEVEL_UNITS _largestUnits;

        /// <summary>
        /// Does not update _scaler or the scaled value; ChangeUnits does that after setting both
        /// unit properties.
        /// </summary>
        public SYSTEMLEVEL_UNITS BaseUnits
        {
            get { return _baseUnits; }
            private set
            {
                if (value != _baseUnits)
                {
                    _baseUnits = value;
                    RaisePropertyChanged("BaseUnits");
                    _scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);
                }
            }
        }
        #endregion Level Units

        #region display precision
        uint _displayPrecision;
        /// <summary>
        /// Values outside LevelUtil's min and max precision are ignored. A change refreshes this
        /// display only; the bound view models keep the precision they were built with.
        /// </summary>
        public uint DisplayPrecision
        {
            get { return _displayPrecision; }
            set
            {
                if ((value != _displayPrecision) && ((value <= LevelUtil.MaxDisplayPrecision) && (value >= LevelUtil.MinDisplayPrecision)))
                {
                    _displayPrecision = value;
                    _scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);

                    updateScaledDisplayValue();

                    RaisePropertyChanged("DisplayPrecision");
                }
            }
        }
        #endregion display precision

        #region real min/max limits
        /// <summary>
        /// Read-only in effect: the setter discards its input, and the bound lives in MinValueVM.
        /// </summary>
        public float MinValue
        {
            get { return MinValueVM.RealValue; }
            set { /* value cannot be changed */ }
        }
        public float ScaledMinValue { get { return MinValueVM.ScaledValue; } }
        public string ScaledMinDisplayValue { get { return MinValueVM.ScaledDisplayValue; } }

        public float MaxValue
        {
            get { return MaxValueVM.RealValue; }
            set { /* value cannot be changed */ }
        }
        public float ScaledMaxValue { get { return MaxValueVM.ScaledValue; } }
        public string ScaledMaxDisplayValue { get { return MaxValueVM.ScaledDisplayValue; } }
        #endregion

        #region IsEnabled
        bool _isEnabled;
        /// <summary>
        /// View state only; it is not passed to the parameter or the commands.
        /// </summary>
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
        #endregion

        #region OffAtMinValue

        bool _offAtMinValue;

        /// <summary>
        /// The parameter is written only when it differs, so a change that came from the model
        /// through the observer is not echoed back.
        /// </summary>
        public bool OffAtMinValue
        {
            get { return _offAtMinValue; }
            set
            {
                if (value != _offAtMinValue)
                {
                    _offAtMinValue = value;
                    RaisePropertyChanged("OffAtMinValue");

                    if (_offAtMinValue != _parameter.OffAtMin)
                    {
                        _parameter.OffAtMin = _offAtMinValue;
                    }
                    updateScaledDisplayValue();
                }
            }
        }

        #endregion OffAtMinValue

        #endregion VM properties

        #region commands
        private RelayCommand _incrementValue;
        /// <summary>
        /// Created on first use. CanExecute compares the VM real value with the max bound, both on
        /// the offset scale.
        /// </summary>
        public ICommand Increment
        {
            get
            {
                if (_incrementValue == null)
                {
                    _incrementValue = new RelayCommand(doIncrement, canIncrement);
                }
                return _incrementValue;
            }
        }
        private void doIncrement()
        {
            try
            {
                // Steps the model; the new level comes back through the RealValue observer.
                // Exceptions are reported through GH.Oops rather than thrown to the command
                // caller.
                _parameter.Increment(1);
            }
            catch (Exception except) { GH.Oops("Model", "Parameter", "Increment", "", except, OOPS.Threw); }
        }
        private bool canIncrement() { return (RealValue < MaxValueVM.RealValue); }

        private RelayCommand _decrementValue;
        public ICommand Decrement
        {
            get
            {
                if (_decrementValue == null)
                {
                    _decrementValue = new RelayCommand(doDecrement, canDecrement);
                }
                return _decrementValue;
            }
        }
        private void doDecrement()
        {
            try
            {
                _parameter.Decrement(1);
            }
            catch (Exception except) { GH.Oops("Model", "Parameter", "Decrement", "", except, OOPS.Threw); }
        }
        private bool canDecrement() { return (RealValue > MinValueVM.RealValue); }
        #endregion commands

        #region Non-VM properties methods
        /// <summary>
        /// Parses text in the current units, converts it to base units and assigns RealValue. It
        /// returns false only when parsing or the assignment throws, and still returns true when
        /// the RealValue setter drops the value. For example, "500" parsed in units whose scaler to
        /// base is 0.001 assigns 0.5.
        /// </summary>
        public bool UpdateScaledValue(string newValue)
        {
            bool success = false;

            try
            {
                float scaledValue = ParamUnitsParser.Parse(newValue, _units);
                RealValue = scaledValue * ParamUnitsParser.Scaler(_units, _baseUnits);
                success = true;
            }
            catch
            {
                // don't do anything
            }

            return success;
        }

        /// <summary>
        /// The smallest and largest units are set first because the ScaledValue setter auto-scales
        /// against them. _scaler is recomputed explicitly because BaseUnits does not touch it, and
        /// the Units setter does nothing when newUnits equals the current units.
        /// </summary>
        public void ChangeUnits(SYSTEMLEVEL_UNITS newBaseUnits, SYSTEMLEVEL_UNITS newUnits, SYSTEMLEVEL_UNITS newSmallestUnits, SYSTEMLEVEL_UNITS newLargestUnits)
        {
            _smallestUnits = newSmallestUnits;
            _largestUnits = newLargestUnits;

            BaseUnits = newBaseUnits;
            Units = newUnits;

            _scaler = ParamUnitsParser.Scaler(_baseUnits, _units);
            ScaledValue = _realValue * _scaler;
        }
        #endregion Non-VM properties

        #region private methods
        /// <summary>
        /// Only the named modes shift the level, and NORMAL passes it through. In RAD_MIC_INPUT a
        /// model level of -10 becomes 16. In HAL_LINE_INPUT a model 0 stays 0, while any other
        /// level, such as 3, becomes 12.
        /// </summary>
        private float modelLevelToVmLevel(float modelLevel, SystemLevelOffsetMode offsetMode)
        {
            if (offsetMode == SystemLevelOffsetMode.NORMAL)
                return modelLevel;

            float offsetLevel = modelLevel;

            switch (offsetMode)
            {
                case SystemLevelOffsetMode.RAD_MIC_INPUT:
                    offsetLevel += _radMicLevelOffset;
                    break;

                case SystemLevelOffsetMode.HAL_MIC_INPUT:
                    offsetLevel += _halMicLevelOffset;
                    break;

                case SystemLevelOffsetMode.HAL_LINE_INPUT:
                    offsetLevel += (modelLevel != 0.0f) ? _halLineLevelOffset : 0.0f;
                    break;
            }

            return offsetLevel;
        }

        /// <summary>
        /// The inverse of modelLevelToVmLevel, including the HAL_LINE_INPUT rule that keeps 0 at 0.
        /// A VM level of 12 becomes a model level of 3.
        /// </summary>
        private float vmLevelToModelLevel(float vmLevel, SystemLevelOffsetMode offsetMode)
        {
            if (offsetMode == SystemLevelOffsetMode.NORMAL)
                return vmLevel;

            float vmRealValue = vmLevel;

            switch (offsetMode)
            {
                case SystemLevelOffsetMode.RAD_MIC_INPUT:
                    vmRealValue -= _radMicLevelOffset;
                    break;

                case SystemLevelOffsetMode.HAL_MIC_INPUT:
                    vmRealValue -= _halMicLevelOffset;
                    break;

                case SystemLevelOffsetMode.HAL_LINE_INPUT:
                    vmRealValue -= (vmLevel != 0.0f) ? _halLineLevelOffset : 0.0f;
                    break;
            }

            return vmRealValue;
        }

        /// <summary>
        /// Only HAL_LINE_INPUT rejects anything, namely VM levels above 0 up to the line offset.
        /// For example, 5 and 9 are rejected, while 0 and 9.5 are accepted.
        /// </summary>
        private bool IsRealValueValid(float vmLevel, SystemLevelOffsetMode offsetMode)
        {
            bool isValid = true;

            if ((offsetMode == SystemLevelOffsetMode.HAL_LINE_INPUT) && (vmLevel > 0.0f) && (vmLevel <= _halLineLevelOffset))
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Priority order: the Off text, then the override text, then the scaled number. The
        /// override threshold is compared with the real value in base units and on the offset
        /// scale, not with the scaled value.
        /// </summary>
        private void updateScaledDisplayValue()
        {
            // 1. First check 'OffAtMinValue'; if set and current value is the min value, then display Off as the value.
            if (OffAtMinValue && (_realValue <= MinValueVM.RealValue))
            {
                ScaledDisplayValue = _offAtMinValueString;
                return;
            }

            bool valueOverriden = false;
            if (_systemLevelOverride != null)
            {
                switch (_systemLevelOverride.Mode)
                {
                    case LevelOverrideMode.WHEN_GREATER:
                        valueOverriden = (_realValue > _systemLevelOverride.Threshold);
                        break;

                    case LevelOverrideMode.WHEN_LESS:
                        valueOverriden = (_realValue < _systemLevelOverride.Threshold);
                        break;
                }
            }

            ScaledDisplayValue = (valueOverriden) ? _systemLevelOverride.OverrideValueString : _scaledValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]);
        }

        /// <summary>
        /// Handed to both bound view models so they convert with this view model's offset mode:
        /// true adds the offset, false removes it.
        /// </summary>
        private float modelToVmValueDelegate(float value, bool fromModel)
        {
            if (fromModel)
            {
                return modelLevelToVmLevel(value, _offsetMode);
            }
            return vmLevelToModelLevel(value, _offsetMode);
        }

        /// <summary>
        /// Takes a level already converted to the VM scale, with no validation and no write to the
        /// parameter.
        /// </summary>
        private void setRealValueFromModel(float value)
        {
            if (_realValue != value)
            {
                _realValue = value;
                RaisePropertyChanged("RealValue");

                // now set the matching ScaledValue
                ScaledValue = _realValue * _scaler;
            }
        }

        /// <summary>
        /// Stores and announces the model's ratio without writing it back to the parameter.
        /// </summary>
        private void setRatioValueFromModel(float value)
        {
            if (_ratioValue != value)
            {
                _ratioValue = value;
                RaisePropertyChanged("RatioValue");
            }
        }

        #endregion
    }
}
