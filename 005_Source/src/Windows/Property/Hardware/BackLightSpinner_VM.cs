/*
 * Spinner view model that edits a DR device's Timeout in seconds. RealValue holds the value in
 * base units; setting it writes Timeout back to the device and derives ScaledValue. Changes of
 * Timeout reported by the PropertyObserver come in through setRealValueFromModel, which updates
 * the same state without writing back. ScaledValue, Units and the scaled limits give the value in
 * display units, each with a text form at the unit-adjusted precision. RatioValue maps the value
 * onto 0..1 of the MinValue..MaxValue span, and Increment and Decrement step it.
 */
using System;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.DnD;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class BackLightSpinner_VM : ViewModelBase, IBaseSpinner
    {
        #region private variables
        private DR _drDevice;

        #region value and scaling
        private uint _scaledDisplayPrecision = 0;
        /// <summary>
        /// Factor from base units to the current Units, kept in step by the Units setter.
        /// ScaledValue, ScaledMinValue and ScaledMaxValue are base values multiplied by this
        /// factor.
        /// </summary>
        private float _scaler = 1;
        /// <summary>
        /// MaxValue minus MinValue, recomputed by both limit setters; RatioValue divides by it.
        /// </summary>
        private float _span;

        private SYSTEMLEVEL_UNITS _smallestUnits;
        private SYSTEMLEVEL_UNITS _largestUnits;

        private PropertyObserver<DR> _observerDR;
        private float _realValue;
        private float _scaledValue = 0;
        private string _scaledDisplayValue = string.Empty;
        private float _ratioValue;
        private SYSTEMLEVEL_UNITS _units;

        private  SYSTEMLEVEL_UNITS _baseUnits;
        /// <summary>
        /// These starting values differ from the constructor's 0 and 1000000, so both limit setters
        /// run and compute _span.
        /// </summary>
        private  float _minValue = -99999.9f;
        private  float _scaledMinValue = -99999.9f;
        private string _scaledMinDisplayValue;
        private  float _maxValue = -99999.8f;
        private float _scaledMaxValue = -99999.9f;
        private string _scaledMaxDisplayValue;
        /// <summary>
        /// Starts one above the largest valid precision, so the constructor's DisplayPrecision = 0
        /// differs from it. The setter therefore runs and computes the scaled precision and the
        /// display strings.
        /// </summary>
        private  uint _displayPrecision = LevelUtil.MaxDisplayPrecision + 1;

        private bool _isEnabled = true;
        #endregion value and scaling

        #region commands
        private RelayCommand _incrementValue;
        private RelayCommand _decrementValue;

        #endregion commands
        #endregion private variables


        #region public variables
        #endregion public variables

        #region public methods
        public BackLightSpinner_VM(DR drDevice)
        {
            this._drDevice = drDevice;

            #region defaults
            // At precision 0, the Increment and Decrement step is 1 and RatioValue rounds to whole
            // seconds.
            this.DisplayPrecision = 0;
            this.BaseUnits = SYSTEMLEVEL_UNITS.SEC;
   
            // Smallest and largest units are both SEC; this is the range handed to AutoScaleUnits
            // whenever ScaledValue is set.
            this._smallestUnits = SYSTEMLEVEL_UNITS.SEC;
            this._largestUnits = SYSTEMLEVEL_UNITS.SEC;

            this.Units = this.BaseUnits;

            this.MinValue = 0;
            this.MaxValue = 1000000;

            // Seeds the value from the device without writing Timeout back.
            setRealValueFromModel((float)drDevice.Timeout);
            #endregion defaults


            // Each later change of the device's Timeout goes through the same path. The observer
            // is kept in a field for as long as this view model lives.
            this._observerDR = new PropertyObserver<DR>(this._drDevice)
                .RegisterHandler(n => n.Timeout, n => { setRealValueFromModel((float)n.Timeout); }
            );
        }
        #endregion public methods

        #region public properties


        #region value and scaling
        public float RealValue
        {
            get
            {
                return _realValue;
            }
            set
            {
                // The write to Timeout goes through a uint cast, so a value of 2.7 is stored on
                // the device as 2 while RealValue keeps 2.7.
                if (value != _realValue)
                {
                    _realValue = value;
                    base.RaisePropertyChanged("RealValue");
                    base.RaisePropertyChanged("RatioValue");

                    _drDevice.Timeout = (uint)_realValue;
                    this.ScaledValue = _realValue * _scaler;
                 }
            }
        }

        private void setRealValueFromModel(float value)
        {
            // Works like the RealValue setter except that it does not write Timeout, so a value
            // that comes from the device is not written straight back to it.
            if (_realValue != value)
            {
                _realValue = value;
                base.RaisePropertyChanged("RealValue");
                base.RaisePropertyChanged("RatioValue");
                this.ScaledValue = _realValue * _scaler;
            }
        }

        public float ScaledValue
        {
            get
            {
                return _scaledValue;
            }
            set
            {
                if (value != _scaledValue)
                {
                    // check to see if the units should be updated
                    float baseValue = value * ParamUnitsParser.Scaler(this._units, this._baseUnits);
                    // The incoming value is in the current Units. It is converted to base units so
                    // that AutoScaleUnits can choose units from its size. When the chosen units
                    // differ, Units first updates the scaler and the limits, and then the value is
                    // rescaled into the new units before it is stored.
                    SYSTEMLEVEL_UNITS autoUnits = ParamUnitsParser.AutoScaleUnits(baseValue, this._baseUnits, this._smallestUnits, this._largestUnits);
                    float scaler = 1;
                    if (autoUnits != this._units)
                    {
                        scaler = ParamUnitsParser.Scaler(this._units, autoUnits);
                        this.Units = autoUnits;
                    }

                    _scaledValue = value * scaler;

                    base.RaisePropertyChanged("ScaledValue");
                    // The Units setter may already have refreshed the text using the old value;
                    // this call formats the value just stored.
                    this.updateScaledDisplayValue();
                }
            }

        }

        public string ScaledDisplayValue
        {
            get
            {
                return _scaledDisplayValue;
            }

            set
            {
                if (value != _scaledDisplayValue)
                {
                    _scaledDisplayValue = value;
                    base.RaisePropertyChanged("ScaledDisplayValue");
                }
            }
        }

        public float RatioValue
        {
            get
            {
                // A zero span, as when MinValue equals MaxValue, gives a ratio of 0 instead of
                // dividing by zero. With the defaults 0 and 1000000, a RealValue of 250000 gives
                // 0.25.
                if (_span != 0)
                {
                    return (_realValue - this.MinValue) / _span;
                }
                return 0f;
            }
            // The setter maps a ratio back through the span, so 0.25 gives 250000. It then rounds
            // to DisplayPrecision places with Math.Round's default rounding, which sends exact
            // halves to the even neighbour.
            set
            {
                //do a smart round
                this.RealValue =(float)Math.Round((_span * value + this.MinValue), (int)this.DisplayPrecision);
            }
        }

        public SYSTEMLEVEL_UNITS Units
        {
            get
            {
                return _units;
            }
            set
            {
                if (value != _units)
                {
                    // The scaler is computed from base units to the new units before _units
                    // changes. The scaled limits and the text are then rebuilt so the range and
                    // the value read in the same units.
                    _scaler = ParamUnitsParser.Scaler(_baseUnits, value);
                    _units = value;
                    base.RaisePropertyChanged("Units");
                    this._scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(this._baseUnits, this._displayPrecision, this._units);

                    this.ScaledMinValue = _minValue * _scaler;
                    this.ScaledMaxValue = _maxValue * _scaler;
                    updateScaledDisplayValue();
                }
            }
        }

        public SYSTEMLEVEL_UNITS BaseUnits
        {
            get
            {
                return _baseUnits;
            }
            set
            {

                if (value != _baseUnits)
                {
                    _baseUnits = value;
                    base.RaisePropertyChanged("BaseUnits");
                    this._scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(this._baseUnits, this._displayPrecision, this._units);
                }
            }
        }

        public float MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                if (value != _minValue)
                {
                    _minValue = value;
                    base.RaisePropertyChanged("MinValue");
                    _span = MaxValue - MinValue;
                    this.ScaledMinValue = _minValue * _scaler;
                }
            }
        }

        public float ScaledMinValue
        {
            get
            {
                return _scaledMinValue;
            }
            set
            {
                if (value != _scaledMinValue)
                {
                    _scaledMinValue = value;
                    base.RaisePropertyChanged("ScaledMinValue");

                    updateScaledMinDisplay();
                }
            }
        }

        public string ScaledMinDisplayValue
        {
            get
            {
                return _scaledMinDisplayValue;
            }
            set
            {
                if (value != _scaledMinDisplayValue)
                {
                    _scaledMinDisplayValue = value;
                    base.RaisePropertyChanged("ScaledMinDisplayValue");
                }
            }
        }

        public float MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                if (value != _maxValue)
                {
                    _maxValue = value;
                    base.RaisePropertyChanged("MaxValue");
                    _span = MaxValue - MinValue;
                    this.ScaledMaxValue = _maxValue * _scaler;
                }
            }
        }

        public float ScaledMaxValue
        {
            get
            {
                return _scaledMaxValue;
            }
            set
            {
                if (value != _scaledMaxValue)
                {
                    _scaledMaxValue = value;
                    base.RaisePropertyChanged("ScaledMaxValue");
                    updateScaledMaxDisplay();
                }
            }
        }

        public string ScaledMaxDisplayValue
        {
            get
            {
                return (_scaledMaxDisplayValue);
            }
            set
            {
                if (value != _scaledMaxDisplayValue)
                {
                    _scaledMaxDisplayValue = value;
                    base.RaisePropertyChanged("ScaledMaxDisplayValue");
                }
            }
        }

        public uint DisplayPrecision
        {
            get
            {
                return _displayPrecision;
            }
            set
            {
                // Values outside MinDisplayPrecision..MaxDisplayPrecision, or equal to the current
                // precision, are ignored. Otherwise all three text forms are rebuilt before the
                // change is announced.
                if (value != _displayPrecision && value <= LevelUtil.MaxDisplayPrecision && value >= LevelUtil.MinDisplayPrecision)
                {
                    _displayPrecision = value;

                    this._scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(this._baseUnits, this._displayPrecision, this._units);

                    this.updateScaledMinDisplay();
                    this.updateScaledMaxDisplay();
                    this.updateScaledDisplayValue();

                    base.RaisePropertyChanged("DisplayPrecision");
                }
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    base.RaisePropertyChanged("IsEnabled");
                }
            }
        }
        #endregion value and scaling

        #region commands
        public System.Windows.Input.ICommand Increment
        {           
            get
            {
                return _incrementValue ?? (_incrementValue = new RelayCommand(doIncrement, canIncrement));
            }
        }

        private void doIncrement()
        {
            try
            {
                // The step is one unit of the last shown decimal place: 1 at precision 0, 0.01 at
                // precision 2. Any exception from the setter chain is swallowed.
                this.RealValue = this.RealValue + ((float)1 / (float)(Math.Pow(10, this.DisplayPrecision)));
            }
            catch { }
        }

        private bool canIncrement()
        {
            // Enabled while RealValue is below MaxValue; canDecrement does the same against
            // MinValue.
            return (this.RealValue < this.MaxValue);
        }

        public System.Windows.Input.ICommand Decrement
        {
            get
            {
               return _decrementValue ?? (_decrementValue = new RelayCommand(doDecrement, canDecrement));
            }
        }

        private void doDecrement()
        {
            try
            {
                this.RealValue = this.RealValue - ((float)1 / (float)(Math.Pow(10, this.DisplayPrecision)));
            }
            catch { }
        }

        private bool canDecrement()
        {
            return (this.RealValue > this.MinValue);
        }
        #endregion commands
        #endregion public properties

        #region public methods

        /// <summary>
        /// Parses text typed in the current Units, converts it to base units, and clamps it to
        /// MinValue..MaxValue before setting RealValue. For example, a value that comes to -5
        /// seconds is stored as 0, and one above 1000000 is stored as 1000000. Returns false when
        /// any of these steps throws.
        /// </summary>
        public bool UpdateScaledValue(string newValue)
        {
            //parse value;
            bool valueUpdated = false;
            try
            {
                //we get a scaled value in
                float value = ParamUnitsParser.Parse(newValue, this._units) * ParamUnitsParser.Scaler(this._units, this._baseUnits);
                value = value > this.MaxValue ? this.MaxValue : value;
                value = value < this.MinValue ? this.MinValue : value;

                this.RealValue = value;
                valueUpdated = true;

             }
            catch (Exception)
            {

            }
            return valueUpdated;
        }

        #endregion public methods

        #region private methods

        private void updateScaledDisplayValue()
        {
            // Formats with the F-format chosen by the unit-adjusted precision, using the current
            // culture's decimal separator; for example, 12.5 at precision 2 becomes 12.50.
            this.ScaledDisplayValue = SH.Format("{0}", _scaledValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]));
        }

        private void updateScaledMinDisplay()
        {
            this.ScaledMinDisplayValue = _scaledMinValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]);
        }

        private void updateScaledMaxDisplay()
        {
            this.ScaledMaxDisplayValue = _scaledMaxValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]);
        } 
        #endregion private methods

        #region event handlers
        #endregion event handlers
    }
}
