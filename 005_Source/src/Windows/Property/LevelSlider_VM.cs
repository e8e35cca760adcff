using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
	/// <summary>
	/// View model for one end of a level range. RealValue is kept in base units. ScaledValue and
	/// the scaled min and max are in Units, which may auto-scale between the smallest and largest
	/// units.
	/// </summary>
	public class LevelMinMax_VM : GalaSoft.MvvmLight.ViewModelBase, IBaseSpinner
	{
		public delegate float CoerceModelValueDelegate(float value, bool fromModel);

		private CoerceModelValueDelegate _coerceModelValue;

		private uint _scaledDisplayPrecision;
		private float _scaler = 1.0F; //Number a Real value should be multiplied by to be displayed in Scaled Valued form (where Scaled Value = Real Value * _scaler)
		private LevelOverride _systemLevelOverride;

		private float _span;
		//The length of the range (max - min), which is used to calculate the ratio
		private SYSTEMLEVEL_UNITS _smallestUnits;
		//The user's selected smallest units (will show smaller value with deciaml - ex: 760uV)
		private SYSTEMLEVEL_UNITS _largestUnits;
		//The user's selected largest units (will show smaller values with deciaml)

		private Parameter _parameter;
		private PropertyObserver<Parameter> _observer;
		private bool _isMinVM;
		/// <summary>
		/// Setters skip equal values, so the first real assignment must differ from these starting
		/// values for change notifications to fire.
		/// </summary>
		private float _realValue = -100000000.0F;
		private float _scaledValue = -100000000.0F;
		private string _scaledDisplayValue = string.Empty;
		private float _ratioValue;
		//The ratio of the value between the min and max - used for cursor position of the slider
		private SYSTEMLEVEL_UNITS _units;
		private SYSTEMLEVEL_UNITS _baseUnits;
		private float _minValue = -99999.9F;
		private float _scaledMinValue = -99999.9F;
		private string _scaledMinDisplayValue;
		private float _maxValue = -99999.8F;
		private float _scaledMaxValue = -99999.9F;
		private string _scaledMaxDisplayValue;
		private uint _displayPrecision = LevelUtil.MaxDisplayPrecision + 1;
		//Initalized to invalid to force a property change event when first set

		private bool _isEnabled = true;

		private RelayCommand _incrementValue;
		private RelayCommand _decrementValue;

		/// <summary>
		///     (Not from model)
		/// </summary>
		/// <param name="value"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		/// <param name="baseUnits"></param>
		/// <param name="displayPrecision"></param>
		/// <param name="smallestUnits"></param>
		/// <param name="largestUnits"></param>
		/// <param name="levelOverride"></param>
		public LevelMinMax_VM(float value, float minValue, float maxValue, SYSTEMLEVEL_UNITS baseUnits,
			uint displayPrecision, SYSTEMLEVEL_UNITS smallestUnits = SYSTEMLEVEL_UNITS.DEFAULT,
			SYSTEMLEVEL_UNITS largestUnits = SYSTEMLEVEL_UNITS.DEFAULT, LevelOverride levelOverride = null)
			: this(value, minValue, maxValue, baseUnits, displayPrecision, null, false, null, smallestUnits, largestUnits,
				levelOverride)
		{
		}

		/// <summary>
		///     From model
		/// </summary>
		/// <param name="value"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		/// <param name="baseUnits"></param>
		/// <param name="displayPrecision"></param>
		/// <param name="parameter"></param>
		/// <param name="isMinVM"></param>
		/// <param name="coerceModelValueDelegate"></param>
		/// <param name="smallestUnits"></param>
		/// <param name="largestUnits"></param>
		/// <param name="levelOverride"></param>
		public LevelMinMax_VM(float value, float minValue, float maxValue, SYSTEMLEVEL_UNITS baseUnits,
			uint displayPrecision, Parameter parameter, bool isMinVM, CoerceModelValueDelegate coerceModelValueDelegate,
			SYSTEMLEVEL_UNITS smallestUnits = SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS largestUnits = SYSTEMLEVEL_UNITS.DEFAULT,
			LevelOverride levelOverride = null)
		{
			// Set first so the scaled display precision exists before units and range format their
			// text. The setter ignores a value outside MinDisplayPrecision..MaxDisplayPrecision.
			DisplayPrecision = displayPrecision;

			if (levelOverride != null) _systemLevelOverride = levelOverride;

			BaseUnits = baseUnits;

			// Set the smallest and largest units we'll use when scaling. By default those
			// will be the same as the base units, which means we'll never auto-scale.

			_smallestUnits = smallestUnits == SYSTEMLEVEL_UNITS.DEFAULT ? baseUnits : smallestUnits;
			_largestUnits = largestUnits == SYSTEMLEVEL_UNITS.DEFAULT ? baseUnits : largestUnits;

			// Set after BaseUnits because the Units setter derives _scaler from the current base
			// units.
			Units = baseUnits;

			// Both bounds are set before the value, so _span, and with it RatioValue, is already
			// correct when the value arrives.
			MinValue = minValue;
			MaxValue = maxValue;

			// Passing _isMinVM itself makes the check in setVmFromModel match, so the value always
			// lands in RealValue. The coerce delegate and parameter are not assigned yet, so
			// nothing is coerced or written to the model here.
			setVmFromModel(value, _isMinVM);

			if (parameter != null)
			{
				_parameter = parameter;
				_isMinVM = isMinVM;
				_coerceModelValue = coerceModelValueDelegate;

				// A change to this end's model value updates RealValue. A change to the other end
				// moves this view model's opposite bound one display step away.
				_observer = new PropertyObserver<Parameter>(_parameter)
					.RegisterHandler(n => n.Min, n => setVmFromModel(Model_ParamConverters.Float_FromECM(n.Min), true))
					.RegisterHandler(n => n.Max, n => setVmFromModel(Model_ParamConverters.Float_FromECM(n.Max), false));
			}
		}

		public float RealValue
		{
			// This can be in a mixture of units - it is normalized to base units before calculations happen

			get { return _realValue; }

			set
			{
				if (value != _realValue)
				{
					_realValue = value;

					RaisePropertyChanged("RealValue");
					RaisePropertyChanged("RatioValue");

					// Writing the parameter fires the observer back into setVmFromModel. Its
					// equality check ends the cycle when the value comes back equal.
					if (_parameter != null)
					{
						if (_isMinVM)
						{
							_parameter.Min = Model_ParamConverters.Float_ToECM(_coerceModelValue(_realValue, false));
						}
						else
						{
							_parameter.Max = Model_ParamConverters.Float_ToECM(_coerceModelValue(_realValue, false));
						}
					}

					// This may switch Units when the scaled value falls into another auto-scale
					// range.
					ScaledValue = _realValue*_scaler;
				}
			}
		}


		public float ScaledValue
		{
			// If the _realValue is in uV and the value calculated is 760, it will come in here as 760uV and 
			// get scaled to 0.76 mV.  The display precision will also be scaled appropriately to 0.76.
			// If the user enters 950 and they are in Vrms, it will drop down to uV and display 950
			// This is the value to use to display to the user 
			get { return _scaledValue; }

			set
			{
				if (_scaledValue != value)
				{
					// The value is converted to base units only to choose the auto-scale units.
					// Example from the scaling comment below: 760 in uV, rescaled to mV, stores
					// 0.76.
					var testScaledValue = value*ParamUnitsParser.Scaler(_units, _baseUnits);
					// See if the value is scaled to a different range, then scale to that auto-range
					var calcAutoScaleUnits = ParamUnitsParser.AutoScaleUnits(testScaledValue, _baseUnits, _smallestUnits, _largestUnits);

					var attemptAutoScale = 1.0F;
					if (calcAutoScaleUnits != _units)
					{
						attemptAutoScale = ParamUnitsParser.Scaler(_units, calcAutoScaleUnits);
						// The Units setter re-enters this setter with the new scaler. The
						// assignment below then sets the final value in the new units.
						Units = calcAutoScaleUnits;
					}
					_scaledValue = value*attemptAutoScale;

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
			// Gives 0 at MinValue and 1 at MaxValue. A zero span returns 0 instead of dividing by
			// zero. Example: min -60, max 0 and value -15 give 0.75.
			get { return _span != 0.0F ? (_realValue - MinValue)/_span : 0.0F; }

			// The result is rounded to DisplayPrecision decimals. Example: min -60, span 60, ratio
			// 0.123 and precision 1 give -52.6.
			set { RealValue = (float) Math.Round(_span*value + MinValue, (int) DisplayPrecision); }
		}

		public SYSTEMLEVEL_UNITS Units
		{
			// These can be in a mixture of units - they are in the same units as ScaledValue and ScaledDisplayValue
			get { return _units; }

			private set
			{
				if (value != _units)
				{
					// _scaler must be updated before the scaled min, max and value are recomputed
					// below.
					_scaler = ParamUnitsParser.Scaler(_baseUnits, value);

					_units = value;

					RaisePropertyChanged("Units");

					_scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);

					ScaledMinValue = _minValue*_scaler;
					ScaledMaxValue = _maxValue*_scaler;
					ScaledValue = _realValue*_scaler;

					updateScaledDisplayValue();
				}
			}
		}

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

		public float MinValue
		{
			get { return _minValue; }

			set
			{
				if (value != _minValue)
				{
					_minValue = value;

					RaisePropertyChanged("MinValue");

					// The span is recomputed in both the MinValue and MaxValue setters, so it
					// tracks whichever bound moved last.
					_span = MaxValue - MinValue;

					ScaledMinValue = _minValue*_scaler;
				}
			}
		}

		public float ScaledMinValue
		{
			get { return _scaledMinValue; }

			set
			{
				if (value != _scaledMinValue)
				{
					_scaledMinValue = value;

					RaisePropertyChanged("ScaledMinValue");

					updateScaledMinDisplay();
				}
			}
		}

		public string ScaledMinDisplayValue
		{
			get { return _scaledMinDisplayValue; }

			set
			{
				if (value != _scaledMinDisplayValue)
				{
					_scaledMinDisplayValue = value;

					RaisePropertyChanged("ScaledMinDisplayValue");
				}
			}
		}

		public float MaxValue
		{
			get { return _maxValue; }

			set
			{
				if (value != _maxValue)
				{
					_maxValue = value;

					RaisePropertyChanged("MaxValue");

					_span = MaxValue - MinValue;

					ScaledMaxValue = _maxValue*_scaler;
				}
			}
		}

		public float ScaledMaxValue
		{
			get { return _scaledMaxValue; }

			set
			{
				if (value != _scaledMaxValue)
				{
					_scaledMaxValue = value;

					RaisePropertyChanged("ScaledMaxValue");

					updateScaledMaxDisplay();
				}
			}
		}

		public string ScaledMaxDisplayValue
		{
			get { return _scaledMaxDisplayValue; }

			set
			{
				if (value != _scaledMaxDisplayValue)
				{
					_scaledMaxDisplayValue = value;

					RaisePropertyChanged("ScaledMaxDisplayValue");
				}
			}
		}

		public uint DisplayPrecision
		{
			get { return _displayPrecision; }

			set
			{
				if (value != _displayPrecision &&
					value <= LevelUtil.MaxDisplayPrecision && value >= LevelUtil.MinDisplayPrecision)
				{
					_displayPrecision = value;

					_scaledDisplayPrecision = LevelUtil.ScaledDisplayPrecision(_baseUnits, _displayPrecision, _units);

					updateScaledMinDisplay();
					updateScaledMaxDisplay();
					updateScaledDisplayValue();

					RaisePropertyChanged("DisplayPrecision");
				}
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

		public ICommand Increment
		{
			get { return _incrementValue ?? (_incrementValue = new RelayCommand(doIncrement, canIncrement)); }
		}

		private void doIncrement()
		{
			try
			{
				// Moves by one step in the last shown digit, so precision 2 moves by 0.01.
				// Exceptions are swallowed.
				RealValue += (float) (1/Math.Pow(10, DisplayPrecision));
			}
			catch
			{
			}
		}

		private bool canIncrement()
		{
			return RealValue < MaxValue;
		}

		public ICommand Decrement
		{
			get { return _decrementValue ?? (_decrementValue = new RelayCommand(doDecrement, canDecrement)); }
		}

		private void doDecrement()
		{
			try
			{
				RealValue -= (float) (1/Math.Pow(10, DisplayPrecision));
			}
			catch
			{
			}
		}

		private bool canDecrement()
		{
			return RealValue > MinValue;
		}

		/// <summary>
		/// Parses the text in the current Units, converts it to base units and clamps it into
		/// MinValue..MaxValue before assigning. Example: max 10 and input 12 store 10. Returns
		/// false if parsing or assignment throws.
		/// </summary>
		public bool UpdateScaledValue(string newValue)
		{
			var bSuccess = false;
			//Update the value that is currently displayed -- return the new RealValue and set bSuccess to true
			try
			{
				// change the display text to RealValue in units that we want to display to user (ScaledValue)
				// do scaler conversions
				var attemptUpdateScaledValue = ParamUnitsParser.Parse(newValue, _units)*ParamUnitsParser.Scaler(_units, _baseUnits);

				// Verify the new RealValue is within the valid range
				attemptUpdateScaledValue = attemptUpdateScaledValue > MaxValue
					? MaxValue
					: attemptUpdateScaledValue;
				// This check runs after the max clamp, so MinValue wins if the bounds cross.
				attemptUpdateScaledValue = attemptUpdateScaledValue < MinValue
					? MinValue
					: attemptUpdateScaledValue;
				RealValue = attemptUpdateScaledValue;
				bSuccess = true;
			}
			catch
			{
			}
			return bSuccess;
		}

		/// <summary>
		///     For cases (pads, and pot unity gain settings) when units change from Dbfs to something else - but don't need to set min, max range
		/// </summary>
		/// <param name="newBaseUnits"></param>
		/// <param name="newUnits"></param>
		/// <param name="newSmallestUnits"></param>
		/// <param name="newLargestUnits"></param>
		public void ChangeUnits(SYSTEMLEVEL_UNITS newBaseUnits, SYSTEMLEVEL_UNITS newUnits, SYSTEMLEVEL_UNITS newSmallestUnits,
			SYSTEMLEVEL_UNITS newLargestUnits)
		{
			_smallestUnits = newSmallestUnits;
			_largestUnits = newLargestUnits;

			// BaseUnits is set first so the Units setter derives the scaler from the new base.
			BaseUnits = newBaseUnits;
			Units = newUnits;
		}

		private void updateScaledDisplayValue()
		{
			var limitString = "{0}";
			var toDisplay = _scaledValue;
			// With an override, the threshold is shown through the override's format string in
			// place of the value.
			if (_systemLevelOverride != null)
			{
				limitString = _systemLevelOverride.LimitFormatString;
				toDisplay = _systemLevelOverride.Threshold;
			}
			ScaledDisplayValue = SH.Format(limitString,
				toDisplay.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]));
		}

		private void updateScaledMinDisplay()
		{
			ScaledMinDisplayValue = _scaledMinValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]);
		}

		private void updateScaledMaxDisplay()
		{
			ScaledMaxDisplayValue = _scaledMaxValue.ToString(LevelUtil.NumberDisplayFormatString[_scaledDisplayPrecision]);
		}

		/// <summary>
		/// For its own end, the value is coerced with fromModel true and stored in the field
		/// directly. This bypasses the RealValue setter, so nothing is written back to the
		/// parameter. For the other end, the opposite bound moves one display step inside.
		/// </summary>
		private void setVmFromModel(float value, bool isMinValue)
		{
			if (_isMinVM == isMinValue)
			{
				if (_coerceModelValue != null)
				{
					value = _coerceModelValue(value, true);
				}

				if (_realValue != value)
				{
					_realValue = value;

					RaisePropertyChanged("RealValue");
					RaisePropertyChanged("RatioValue");

					ScaledValue = _realValue*_scaler;
				}
			}
			else //other!
			{
				if (_isMinVM)
				{
					// Keeps this end strictly inside the other. Example: precision 1 and a model
					// max of 0 give a MaxValue of -0.1.
					MaxValue = value - (float) (1/Math.Pow(10, DisplayPrecision));
				}
				else
				{
					MinValue = value + (float) (1/Math.Pow(10, DisplayPrecision));
				}
			}
		}
	}
}
