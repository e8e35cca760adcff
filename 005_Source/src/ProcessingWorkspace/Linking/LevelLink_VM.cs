/*
 * Presents a LevelLink model's float as a level control in three forms: a raw ratio (RealValue,
 * also exposed as RatioValue and LinkValue), a percent (ScaledValue, the ratio times 100) and a
 * formatted string (ScaledDisplayValue). Model changes come in through a property observer and go
 * through setLinkValueFromModel, which updates and notifies without writing back. UI writes go
 * through the RealValue setter, which pushes the value into the model. Bounds live in two
 * LevelMinMax_VM objects, and the spinner commands step within them. DisplayPrecision picks the
 * format string used on every display refresh.
 */
using System;
using System.Windows;
using System.Windows.Input;

using GalaSoft.MvvmLight.Messaging;

using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.Model;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class LevelLink_VM : Link_VM, IBaseLevel, IBaseSpinner
    {
        private LevelLink _levelLink;
        protected VelveTia.MVVM.PropertyObserver<LevelLink> _observerLevelLink;

        private float _realValue;
        private string _scaledDisplayValue = string.Empty;
        private SYSTEMLEVEL_UNITS _units = SYSTEMLEVEL_UNITS.PERCENT;
        private SYSTEMLEVEL_UNITS _baseUnits = SYSTEMLEVEL_UNITS.RATIO;

        /// <summary>
        /// Starts one past MaxDisplayPrecision so that any in-range precision passed to the
        /// constructor differs from it and gets stored.
        /// </summary>
        private uint _displayPrecision = LevelUtil.MaxDisplayPrecision + 1;
        private bool _isEnabled = true;

        private GalaSoft.MvvmLight.Command.RelayCommand _incrementValue;
        private GalaSoft.MvvmLight.Command.RelayCommand _decrementValue;

        public LevelLink_VM(LevelLink levelLink, UInt32 displayPrecision)
            : base(levelLink)
        {
            
            _levelLink = levelLink;
            PropertyVM = new LevelLinkProperty_VM(this);

            PropertyVM.PropertyWindowTitle = LinkName.Name;

            // Set before the min/max view-models are built, which receive it, and before the first
            // display string is formatted with it.
            DisplayPrecision = displayPrecision;

            // Bounds are in ratio units, 0.0 to 1.0, which is 0 to 100 once scaled to percent.
            MinValueVM = new LevelMinMax_VM(0.0f, 0.0f, 0.0f, _baseUnits, DisplayPrecision, _units, SYSTEMLEVEL_UNITS.DEFAULT, null);
            MaxValueVM = new LevelMinMax_VM(1.0f, 1.0f, 1.0f, _baseUnits, DisplayPrecision, _units, SYSTEMLEVEL_UNITS.DEFAULT, null);
           
            //Initializing LinkValue here because it watches at runtime if _levelLink.Value changes
            setLinkValueFromModel(_levelLink.Value);

            //Checks and handles changes from Model layer (server side)
            _observerLevelLink = new VelveTia.MVVM.PropertyObserver<LevelLink>(_levelLink)
                .RegisterHandler(n => n.Value, n => { setLinkValueFromModel(n.Value); });
        }

        /// <summary>
        /// Writes the field directly rather than through RealValue, so a value that came from the
        /// model is never assigned back to _levelLink.Value. For example, a model Value of 0.5 with
        /// a stored 0 raises the notifications and formats the display as 50.
        /// </summary>
        private void setLinkValueFromModel(float modelValue)
        {
            if (_realValue != modelValue)
            {
                _realValue = modelValue;

                RaisePropertyChanged("RatioValue");
                RaisePropertyChanged("RealValue");
                RaisePropertyChanged("LinkValue");

                RaisePropertyChanged("ScaledValue");
                updateScaledDisplayValue();
            }
        }

        public LevelMinMax_VM MinValueVM {get; private set;}
        public LevelMinMax_VM MaxValueVM {get; private set;}

        public float LinkValue
        {
            get
            {
                return this.RatioValue;
            }
            set
            {
                this.RatioValue = value;
            }
        }

        public float RatioValue
        {
            get
            {
                return RealValue;
            }
            set 
            {
                RealValue = value;
            }
        }

        /// <summary>
        /// Percent view of the ratio: 0.25 reads as 25, and setting 40 stores 0.4.
        /// </summary>
        public float ScaledValue
        {
            get
            {
                return (RealValue * 100);
            }

            set
            {
                RealValue = value/100;
                // Refreshes the display string even when RealValue did not change, because
                // RealValue's setter refreshes only on a change.
                updateScaledDisplayValue();
            }
        }

        /// <summary>
        /// This is the only path that writes to the model, and it does so only when the value
        /// actually changes.
        /// </summary>
        public float RealValue
        {
            get { return _realValue; }
            set
            {
                if (value != _realValue)
                {
                    _realValue = value;
                    RaisePropertyChanged("RatioValue");
                    RaisePropertyChanged("RealValue");
                    RaisePropertyChanged("LinkValue");
                    RaisePropertyChanged("ScaledValue");
                    
                    // The model write fires the observer, but setLinkValueFromModel then finds
                    // _realValue already equal and does nothing.
                    _levelLink.Value = value;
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

        public SYSTEMLEVEL_UNITS Units
        {
            get { return _units; }
        }

        public SYSTEMLEVEL_UNITS BaseUnits
        {
            get { return _baseUnits; }
        }

        public UInt32 DisplayPrecision
        {
            get { return _displayPrecision; }
            set
            {
                if (value != _displayPrecision) 
                {
                    // A precision outside the Min/Max range is ignored, and the previous precision
                    // stays.
                    if (value <= LevelUtil.MaxDisplayPrecision && value >= LevelUtil.MinDisplayPrecision)
                    {
                        _displayPrecision = value;
                        updateScaledDisplayValue();
                    }
                }
            }
        }

        public float MinValue
        {
            get
            {
                return MinValueVM.RealValue;
            }
            set
            {
                MinValueVM.RealValue = value;
                // Keeps the max's lower limit one display step above the new minimum. With
                // precision 2 the step is 0.01, so a minimum of 0.2 gives 0.21.
                MaxValueVM.MinValue = (value + ((float)(1 / Math.Pow(10, DisplayPrecision))));
            }
        }

        public float ScaledMinValue
        {
            get
            {
                return MinValueVM.ScaledValue;
            }
        }

        public string ScaledMinDisplayValue
        {
            get
            {
                return MinValueVM.ScaledDisplayValue;
            }
        }

        public float MaxValue
        {
            get
            {
                return MaxValueVM.RealValue;
            }
            set
            {
                MaxValueVM.RealValue = value;
                // Mirror of MinValue: with precision 2, a maximum of 0.8 sets the min's upper
                // limit to 0.79.
                MinValueVM.MaxValue = (value - ((float)(1 / Math.Pow(10, DisplayPrecision))));
            }
        }

        public float ScaledMaxValue
        {
            get
            {
                return MaxValueVM.ScaledValue;
            }
        }

        public string ScaledMaxDisplayValue
        {
            get
            {
                return MaxValueVM.ScaledDisplayValue;
            }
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

        #region Commands
        public ICommand Increment
        {
            get { return this._incrementValue ?? (this._incrementValue = new RelayCommand(doIncrement, canIncrement)); }
        }

        private void doIncrement()
        {
            // A step of 0.001 in ratio units is 0.1 in the scaled percent.
            RealValue += 0.001f;
        }

        private bool canIncrement()
        {
            // Strict comparison: the command disables once the value reaches MaxValueVM.RealValue.
            return RealValue < MaxValueVM.RealValue;
        }

        public ICommand Decrement
        {
            get { return this._decrementValue ?? (this._decrementValue = new RelayCommand(doDecrement, canDecrement)); }
        }

        private void doDecrement()
        {
            RealValue -= 0.001f;
        }

        private bool canDecrement()
        {
            // Strict comparison: the command disables once the value reaches MinValueVM.RealValue.
            return RealValue > MinValueVM.RealValue;
        }
        #endregion Commands

        /// <summary>
        /// Parses the text as a percent, so "12.5" becomes ScaledValue 12.5 and RealValue 0.125.
        /// Unparsable text returns false and leaves the value unchanged. float.TryParse uses the
        /// current culture's number format.
        /// </summary>
        public bool UpdateScaledValue(string newValue)
        {
            bool isValidNumber = false;
            float newVal  = 0;

            isValidNumber = float.TryParse(newValue, out newVal);

            if (isValidNumber)
            {
                ScaledValue = (float)newVal;
            }
            return isValidNumber;
        }

        private void updateScaledDisplayValue()
        {
            // Formats the percent with the format string at index _displayPrecision.
            ScaledDisplayValue = ScaledValue.ToString(LevelUtil.NumberDisplayFormatString[_displayPrecision]);
        }
    }
}
