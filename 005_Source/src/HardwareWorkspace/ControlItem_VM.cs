using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Common = Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;

using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	/// <summary>
	/// View model for one control of a device. It mirrors the model Control's value, type, name and
	/// label through property observers. CleanupHandlers must run before the object is dropped, or
	/// those observers and the messenger and config-closed subscriptions stay registered.
	/// </summary>
	public class ControlItem_VM : Controllable_VM, Interfaces.IBaseLevel, Interfaces.IBaseSpinner, BridaNix.DnD.IDragSource
	{
		//==========================================================
		//						constructor
		//==========================================================
		#region constructor

		/// <summary>
		/// Control item view model constructor
		/// </summary>
		/// <param name="control">From configuration file</param>
		public ControlItem_VM(Control control, Device_VM deviceVM)
			: base(control.Value)
		{
			_control = control;
			NameVM = new Name_VM(_control);
			DeviceVM = deviceVM;
			ControlItemForPresetVM = new ControlItemForPreset_VM(this);
			// Set before MinValueVM and MaxValueVM are built, since they take the precision as an
			// argument. It also picks the format string used by updateScaledDisplayValue.
			DisplayPrecision = 1;

			// Type must be set before updateValue runs below, because updateValue switches on
			// Type.
			Type = Model_IDConverters.GetControlTypeFromControlTypeId(_control.ControlTypeID);
			_observerControl = new PropertyObserver<Model.Control>(_control)
				.RegisterHandler(n => n.ControlTypeID, n => { Type = Model_IDConverters.GetControlTypeFromControlTypeId(n.ControlTypeID);});

			BlockName = NameVM.Name;

			_observerBlockName = new PropertyObserver<Name_VM>(NameVM)
				.RegisterHandler(n => n.Name, n => { BlockName = n.Name; });

			MinValueVM = new LevelMinMax_VM(0, 0, 0, _baseUnits, DisplayPrecision, _units, _units);
			MaxValueVM = new LevelMinMax_VM(1, 1, 1, _baseUnits, DisplayPrecision, _units, _units);

			// The value observer exists only for a valid value. Otherwise the field stays null,
			// and CleanupHandlers skips it.
			if (ValueIsValid)
			{
				// Initialize with configuration value
				updateValue(_control.Value.Value);

				_observerValueParameter = new PropertyObserver<Model.ControlParameter>(_control.Value)
					.RegisterHandler(n => n.Value, n => { updateValue(n.Value); });
			}

			if (LabelIsValid)
			{
				ControlLabelVM = new ControlLabel_VM(_control);
				ControlLabel = ControlLabelVM.NameVM.Name;

				_observerLabelParameter = new PropertyObserver<ControlLabel_VM>(ControlLabelVM)
					.RegisterHandler(n => n.NameVM.Name, n => { ControlLabel = n.NameVM.Name; });
			}

			if (EnabledIsValid)
			{
				ControlEnableVM = new ControlItemEnable_VM(_control.Enabled);
			}

			// Selector control
			if (Type == CONTROL_TYPE.SELECTOR)
			{
				if (_control.Value.IsDynamicSelector)
				{
					DynamicSelectorVM = new DynamicSelector_VM(_control.Value);
				}
				else
				{
					StaticSelectorVM = new StaticSelector_VM(_control);
				}
			}

			// The registrations below are undone by CleanupHandlers, which runs on Cleanup, on
			// object deletion and when the configuration closes.
			VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Show ControlItem Properties", handleShowControlItemProperty);
			_control.OnObjectDeleted += new VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(control_OnObjectDeleted);
			VMLocator.MainStatic.OnConfigClosed += new Framework_VM.ConfigChangedHandler(control_OnConfigClosed);
		}

		/// <summary>
		/// Cleanup control item VM
		/// </summary>
		public override void Cleanup()
		{
			// Cleanup child VMs
			if (DynamicSelectorVM != null)
			{
				DynamicSelectorVM.Cleanup();
				// Nulled so the CleanupHandlers call below does not clean this selector up a
				// second time.
				DynamicSelectorVM = null;
			}

			if (StaticSelectorVM != null)
			{
				StaticSelectorVM.Cleanup();
				StaticSelectorVM = null;
			}

			// Cleanup Property Observers
			CleanupHandlers();
			base.Cleanup();
		}

		#endregion constructor

		//==========================================================
		//						public properties
		//==========================================================
		#region public properties

		/// <summary>
		/// Accessor for barebones Control
		/// </summary>
		public Control Control
		{
			get
			{
				return _control;
			}
		}

		/// <summary>
		/// Flag to determine if control item is a dynamic selector
		/// </summary>
		public bool IsDynamicSelector
		{
            get
			{
				return (_type == CONTROL_TYPE.SELECTOR && _control.Value.IsDynamicSelector);
			}
		}
        
		/// <summary>
		/// Control NameVM
		/// </summary>
        public Name_VM NameVM { get; set; }

		public ControlItemForPreset_VM ControlItemForPresetVM { get; set; }

		public ControlItemEnable_VM ControlEnableVM { get; set; }
        
		public ControlLabel_VM ControlLabelVM { get; set; }

		/// <summary>
		/// Device view model
		/// </summary>
		public Device_VM DeviceVM { get; set; }

		/// <summary>
		/// Min level view model
		/// </summary>
		public LevelMinMax_VM MinValueVM { get; private set; }

		/// <summary>
		/// Max level view model
		/// </summary>
		public LevelMinMax_VM MaxValueVM { get; private set; }

		/// <summary>
		/// Flag if control item has a valid label
		/// </summary>
		public bool LabelIsValid
		{
			get
			{
				return (_control.Label != null && _control.Label.PeripheralParameter != null);
			}
		}

		/// <summary>
		/// Flag if control item has a valid enabled
		/// </summary>
		public bool EnabledIsValid
		{
			get
			{
				return (_control.Enabled != null && _control.Enabled.PeripheralParameter != null);
			}
		}

		/// <summary>
		/// Flag if control item has a valid control value.
		/// </summary>
		public bool ValueIsValid
		{
			get
			{
				return (_control.Value != null && _control.Value.PeripheralParameter != null);
			}
		}

		/// <summary>
		/// Command message to send change of value back to control
		/// </summary>
		public bool CommandValue
		{
			set
			{
				if (ValueIsValid)
				{
					_control.Value.Value = value;
				}
			}
		}

		public DynamicSelector_VM DynamicSelectorVM { get; private set; }

		public StaticSelector_VM StaticSelectorVM { get; private set; }

		/// <summary>
		/// Property to get control actuator label.
		/// </summary>
		public string ControlActuatorLabel
		{
			get
			{
				string label = string.Empty;


				// LOGIC and RELAY use the block name and DR uses the label. Every other family
				// gets an empty string. DeviceVM must be non-null here.
				if (DeviceVM.Family == FAMILY_TYPE.LOGIC || DeviceVM.Family == FAMILY_TYPE.RELAY)
				{
					label = BlockName;
				}

				if (DeviceVM.Family == FAMILY_TYPE.DR)
				{
					label = ControlLabel;
				}

				return label;
			}
		}

		#region Level Control
		
		/// <summary>
		/// Accessor to Control.ControlType
		/// </summary>
		public CONTROL_TYPE Type
		{
			get
			{
				return _type;
			}
			set
			{
				if (value != _type)
				{
					_type = value;
					RaisePropertyChanged("Type");

					// Only writes the id back when it differs. When the change came from the
					// ControlTypeID observer, the ids already match, so it does not write again.
					if (_type != Model_IDConverters.GetControlTypeFromControlTypeId(_control.ControlTypeID))
					{
						_control.ControlTypeID = Model_IDConverters.GetControlTypeIdFromControlType(_type);
					}
				}
			}
		}

		/// <summary>
		/// Accessor to Control.Value
		/// </summary>
		public bool BooleanValue
		{
			get
			{
				return _booleanValue;
			}
			set
			{
				if (value != _booleanValue)
				{
					_booleanValue = value;
					RaisePropertyChanged("BooleanValue");

					if (ValueIsValid == true)
					{
						if (_booleanValue != (bool)_control.Value.Value)
						{
							_control.Value.Value = _booleanValue;
						}
					}
				}
			}
		}

		/// <summary>
		/// Accessor to control input values
		/// </summary>
		public HardwareControlProperty_VM PropertyVM
		{
			get
			{
				// Created on first read. Later name changes reach the title through the BlockName
				// setter.
				if (_propertyVM == null)
				{
					_propertyVM = new HardwareControlProperty_VM(this);
					_propertyVM.PropertyWindowTitle = NameVM.Name;
					RaisePropertyChanged("PropertyVM");
				}
				return _propertyVM;
			}
			set
			{
				_propertyVM = value;
				RaisePropertyChanged("PropertyVM");
			}
		}

		/// <summary>
		/// Accessor to Control.Value
		/// </summary>
		public float RealValue
		{
			get
			{
				return _realValue;
			}
			set
			{
				if (value != _realValue)
				{
					_realValue = value;
					// Ratio and Scaled values derive from RealValue, so they are notified
					// together. The model is written without comparing first.
					RaisePropertyChanged("RatioValue");
					RaisePropertyChanged("RealValue");
					RaisePropertyChanged("ScaledValue");

					if (ValueIsValid == true)
					{
						_control.Value.Value = _realValue;
					}

					updateScaledDisplayValue();
				}
			}
		}

		/// <summary>
		/// Accessor to Control.Value
		/// </summary>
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
		/// Accessor for scaled real value
		/// </summary>
		public float ScaledValue
		{
			get
			{
				// Scaled is real times 100, so RealValue 0.25 reads as 25.
				return RealValue * 100;
			}
			set
			{
				// For example, 50 becomes RealValue 0.5.
				RealValue = value / 100;
			}
		}

		/// <summary>
		/// Accessor for display formatted scaled value
		/// </summary>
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
					RaisePropertyChanged("ScaledDisplayValue");
				}
			}
		}

		/// <summary>
		/// Accessor for control units
		/// </summary>
		public SYSTEMLEVEL_UNITS Units
		{
			get
			{
				return _units;
			}
		}

		/// <summary>
		/// Accessor for control base units
		/// </summary>
		public SYSTEMLEVEL_UNITS BaseUnits
		{
			get
			{
				return _baseUnits;
			}
		}

		/// <summary>
		/// Accessor for control precision (number of displayed places after the decimal)
		/// </summary>
		public uint DisplayPrecision
		{
			get
			{
				return _displayPrecision;
			}
			set
			{
				// Equal or out-of-range values are ignored silently. The precision is used as an
				// index into LevelUtil.NumberDisplayFormatString.
				if (value != _displayPrecision && value <= LevelUtil.MaxDisplayPrecision && value >= LevelUtil.MinDisplayPrecision)
				{
					_displayPrecision = value;
					updateScaledDisplayValue();
					RaisePropertyChanged("DisplayPrecision");
				}
			}
		}

		/// <summary>
		/// Acccessor for control minimum real value
		/// </summary>
		public float MinValue
		{
			get
			{
				return MinValueVM.RealValue;
			}
			set
			{
				MinValueVM.RealValue = value;
				// Keeps the max above the min by one display step. With DisplayPrecision 1 the
				// step is 0.1, so min 0.2 gives MaxValueVM.MinValue 0.3. The bound is not
				// recomputed if DisplayPrecision changes later.
				MaxValueVM.MinValue = value + (float)(1 / Math.Pow(10, DisplayPrecision));
			}
		}

		/// <summary>
		/// Accessor for control minimum scale value
		/// </summary>
		public float ScaledMinValue
		{
			get
			{
				return MinValueVM.ScaledValue;
			}
		}

		/// <summary>
		/// Accessor for control minimum scaled display value
		/// </summary>
		public string ScaledMinDisplayValue
		{
			get
			{
				return MinValueVM.ScaledDisplayValue;
			}
		}

		/// <summary>
		/// Accessor for control maximum real value
		/// </summary>
		public float MaxValue
		{
			get
			{
				return MaxValueVM.RealValue;
			}
			set
			{
				MaxValueVM.RealValue = value;
				// This mirrors MinValue. With DisplayPrecision 2 the step is 0.01, so max 0.8 caps
				// MinValueVM.MaxValue at 0.79.
				MinValueVM.MaxValue = value - (float)(1 / Math.Pow(10, DisplayPrecision));
			}
		}

		/// <summary>
		/// Accessor for control maximum scale value
		/// </summary>
		public float ScaledMaxValue
		{
			get
			{
				return MaxValueVM.ScaledValue;
			}
		}

		/// <summary>
		/// Accessor for control maximum scaled display value
		/// </summary>
		public string ScaledMaxDisplayValue
		{
			get
			{
				return MaxValueVM.ScaledDisplayValue;
			}
		}

		#endregion Level Control
        
		#region control enable
		/// <summary>
		/// Accessor to listen to if control is enabled or disabled.
		/// </summary>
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
					RaisePropertyChanged("IsEnabled");
				}
			}
		}
		#endregion

		#region command control value.
		/// <summary>
		/// Command to control command.
		/// </summary>
		public ICommand AssertCommandControlCommand
		{
			get
			{
				if (assertCommandControlCommand == null)
				{
					assertCommandControlCommand = new RelayCommand(doAssertCommandControlCommand);
				}
				return assertCommandControlCommand;
			}
		}

		private RelayCommand assertCommandControlCommand;
		/// <summary>
		/// Assert command.
		/// </summary>
		private void doAssertCommandControlCommand()
		{
			// Sets true on the model value and never resets it here.
			CommandValue = true;
		}

		public ICommand Increment
		{
			get
			{
				return _incrementValue ?? (_incrementValue = new RelayCommand(doIncrement, canIncrement));
			}
		}

		private void doIncrement()
		{
			// Steps 0.001 in real units, which is 0.1 in scaled units. canIncrement only checks
			// the value before the step.
			RealValue += 0.001f;
		}

		private bool canIncrement()
		{
			return RealValue < MaxValueVM.RealValue;
		}

		public ICommand Decrement
		{
			get
			{
				return _decrementValue ?? (_decrementValue = new RelayCommand(doDecrement, canDecrement));
			}
		}

		private void doDecrement()
		{
			RealValue -= 0.001f;
		}

		private bool canDecrement()
		{
			return RealValue > MinValueVM.RealValue;
		}
		
		#endregion

		#endregion public properties

		//==========================================================
		//						private and protected methods
		//==========================================================
		#region private and protected methods

		/// <summary>
		/// Event handler for cleanup control VM if control object gets deleted.
		/// </summary>
		/// <param name="sender">Control to be deleted</param>
		private void control_OnObjectDeleted(object sender)
		{
			// Detaches from the deleted control first, then releases the remaining subscriptions.
			_control.OnObjectDeleted -= new VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(control_OnObjectDeleted);
			CleanupHandlers();
		}

		private void control_OnConfigClosed(VelveTia.Enums.ConfigFileStatus newStatus)
		{
			CleanupHandlers();
		}

		/// <summary>
		/// Method to cleanup registered property observer
		/// Note: Make sure you unregister all registered property observers
		///   in cleanup method to prevent memory leak.
		/// </summary>
		public void CleanupHandlers()
		{
			// Cleanup Observers. Watch for null, it's possible
			//  observers are not valid for this control item.
			if (_observerValueParameter != null)
			{
				_observerValueParameter.UnregisterHandler(n => n.Value);
			}

			if (_observerControl != null)
			{
				_observerControl.UnregisterHandler(n => n.ControlTypeID);
			}

			if (_observerBlockName != null)
			{
				_observerBlockName.UnregisterHandler(n => n.Name);
			}

			if (_observerLabelParameter != null)
			{
				_observerLabelParameter.UnregisterHandler(n => n.NameVM.Name);
			}

			if (DynamicSelectorVM != null)
			{
				DynamicSelectorVM.Cleanup();
			}

			if (StaticSelectorVM != null)
			{
				StaticSelectorVM.Cleanup();
			}

			VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleShowControlItemProperty);
			VMLocator.MainStatic.OnConfigClosed -= new Framework_VM.ConfigChangedHandler(control_OnConfigClosed);
		}

		/// <summary>
		/// Method to update scaled value from a string
		/// </summary>
		/// <param name="newValue"></param>
		public bool UpdateScaledValue(String newValue)
		{
			bool isValueSet = false;
			float value;

			// On a parse failure nothing changes and false is returned. "25" sets ScaledValue 25,
			// which is RealValue 0.25.
			isValueSet = float.TryParse(newValue, out value);
			
			// change it to real values and set it
			if (isValueSet == true)
			{
				ScaledValue = value;
			}

			return isValueSet;
		}

		#region control actuator label

		/// <summary>
		/// Accessor for control actuator label. If it is a DR device, we will get the label from device.
		/// </summary>
		private string ControlLabel
		{
			get
			{
				return _controlLabel;
			}
			set
			{
				_controlLabel = value;
				// Only ControlActuatorLabel is raised, since that is the public property built
				// from this value.
				RaisePropertyChanged("ControlActuatorLabel");
			}
		}

		/// <summary>
		/// Accessor for control block name. If it is a LOGIC/RELAY device, we will get the label from control block name
		/// </summary>
		private string BlockName
		{
			get
			{
				return _blockName;
			}
			set
			{
				_blockName = value;
				// Name is also property window title
				if (_propertyVM != null)
				{
					_propertyVM.PropertyWindowTitle = value;
				}
				RaisePropertyChanged("ControlActuatorLabel");
			}
		}

		#endregion


		/// <summary>
		/// Method to handle the event when the user clicks on control item.
		/// This will determine if control item is the sender of the click
		///   and show properties windows.
		/// </summary>
		/// <param name="payload"></param>
		private void handleShowControlItemProperty(MessagingPayload payload)
		{
			Model.Control control = payload.Parameter as Model.Control;

			// Every control item receives this message. Only the item whose model Control is the
			// same reference opens the property window.
			if (control == _control)
			{
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowHardwareControlProperties.Execute(PropertyVM);
			}
		}

		/// <summary>
		/// Method to update control values. Value could be bool or float
		/// </summary>
		private void updateValue(object value)
		{
			switch (Type)
			{
				case CONTROL_TYPE.BOOLEAN:
					// The cast throws if the model value is not a boxed bool. The BooleanValue
					// setter only writes back to the model when the values differ.
					BooleanValue = (bool)value;
					break;
				case CONTROL_TYPE.LEVEL:
					// Writes the backing field instead of going through RealValue, so a value that
					// came from the model is not written back into it. The unboxing cast throws
					// unless the boxed value is exactly a float.
					if (_realValue != (float)value)
					{
						_realValue = (float)value;
						RaisePropertyChanged("RatioValue");
						RaisePropertyChanged("RealValue");
						RaisePropertyChanged("ScaledValue");
						updateScaledDisplayValue();
					}
					break;
				case CONTROL_TYPE.COMMAND:
				case CONTROL_TYPE.SELECTOR:
					break;
			}
		}


		/// <summary>
		/// Sets the scaled display value from scaled value and display format
		/// </summary>
		private void updateScaledDisplayValue()
		{
			// The display text is formatted from the scaled value, so RealValue 0.253 shows as
			// 25.3 at precision 1.
			ScaledDisplayValue = ScaledValue.ToString(LevelUtil.NumberDisplayFormatString[_displayPrecision]);
		}

		#endregion private and protected methods

		//==========================================================
		//						private fields
		//==========================================================
		#region private fields

		private readonly PropertyObserver<Model.Control> _observerControl;
		private PropertyObserver<Name_VM> _observerBlockName;
		private PropertyObserver<ControlLabel_VM> _observerLabelParameter;
		private PropertyObserver<Model.ControlParameter> _observerValueParameter;
		private Control _control;
		private CONTROL_TYPE _type;
		private bool _booleanValue;
		private HardwareControlProperty_VM _propertyVM;
		private float _realValue;
		private string _scaledDisplayValue;
		private SYSTEMLEVEL_UNITS _units;
		private SYSTEMLEVEL_UNITS _baseUnits;
		private uint _displayPrecision;
		private bool _isEnabled = true;
		private RelayCommand _incrementValue;
		private RelayCommand _decrementValue;
		private string _controlLabel;
		private string _blockName;

		#endregion private fields
	}
}
