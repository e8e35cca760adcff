/*
 * Wraps preset parameters for binding in the preset controls: a shared base that holds the
 * parameter, a two-state view model that shows a numeric parameter as a bool, and a command view
 * model that writes 1 to its parameter. The bool view model keeps its own copy of the state. When
 * it is bound to the model, a PropertyObserver pushes model changes into Value, and Value pushes
 * user changes back. Equality checks on both sides stop the round trip, and Cleanup unregisters
 * the observer handler.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;

using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    public class PresetControlItem_VM : Elsalix.Rooster.ViewModel.Windows.Property.Controllable_VM
    {
        #region Attributes

        private PresetParameter _presetParameter;

        #endregion Attributes

        public PresetParameter PresetParameter { get { return this._presetParameter; } }

        #region Ctors
        public PresetControlItem_VM(PresetParameter presetParameter)
            :base(presetParameter)
        { 
            this._presetParameter = presetParameter;
        }
        #endregion Constructor
    }

    public class PresetBoolControl_VM : PresetControlItem_VM
    {
        #region Attributes

        private Elsalix.VelveTia.MVVM.PropertyObserver<Elsalix.Rooster.Model.PresetParameter> _observer;
        private bool _isModelParameter;
        private PresetParameter _presetParameter;

        #endregion Attributes

        #region Ctors
        /// <summary>
        /// Order matters here. The parameter field is set first because the IsModelParameter setter
        /// needs it non-null to register the observer, and Value is set last. Since _value starts
        /// false, a model value of 0 raises nothing. Any other value, say 5, sets Value true, and
        /// because Convert.ToBoolean(5) is already true, nothing is written back.
        /// </summary>
        public PresetBoolControl_VM(PresetParameter parameter, bool isModelParameter=true)
            : base(parameter)
        {
            this._presetParameter = parameter;
            this.IsModelParameter = isModelParameter;
            this.Value = (this._presetParameter.Value == 0) ? false : true;
        }
        #endregion Constructor
        #region Fields
        private bool _value;
        
        #endregion Fields
        #region Public Properties
        public bool Value
        {
            get
            {
                return this._value;
            }
            set
            {
                if (value != this._value)
                {
                    this._value = value;
                    this.RaisePropertyChanged("Value");
                    this.RaisePropertyChanged("NotValue");
                    
                    // The model is written only when this instance is model-backed and the model
                    // disagrees. When the change came from the observer, the values already match,
                    // so no write loops back.
                    if (this._isModelParameter && (value != Convert.ToBoolean(this._presetParameter.Value)))
                    {
                        PresentationHelper.ShowBusyCursor(() => { this._presetParameter.Value = (value) ? 1 : 0; });
                    }
                }
            }
        }
        /// <summary>
        /// Inverse of Value for bindings that need the opposite state. Setting NotValue true sets
        /// Value false, which raises change events for both properties.
        /// </summary>
        public bool NotValue
        {
        	get { return !this.Value;}
        	set 
        	{
        		if (value != !this.Value)
        		{
        			this.Value = !value;
        		}
        	}
        }
        public bool IsModelParameter
        {
            get
            {
                return this._isModelParameter;
            }
            // Changing the mode drops the handler on any earlier observer. A new observer is built
            // only when a parameter exists and the instance is model-backed, so switching to false
            // keeps later Value changes local to the view model.
            set
            {
                this._isModelParameter = value;
                if (this._observer != null)
                {
                    this._observer.UnregisterHandler(n => n.Value);
                }
                if (this._presetParameter != null && this._isModelParameter)
                {
                    this._observer = new Elsalix.VelveTia.MVVM.PropertyObserver<PresetParameter>(this._presetParameter)
                   .RegisterHandler(n => n.Value, n =>
                       {
                           this.Value = (n.Value == 0) ? false : true;
                       });
                }
            }
        }
        #endregion Public Properties

        /// <summary>
        /// Unregisters the model handler so model changes no longer reach this view model; when no
        /// observer was ever created, this does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (this._observer != null)
            {
                this._observer.UnregisterHandler(n => n.Value);
            }
        }
    }

    public class PresetCommandControl_VM : PresetControlItem_VM
    {
        #region Attributes

        private PresetParameter _presetParameter;

        #endregion Attributes

        #region Ctors
        public PresetCommandControl_VM(PresetParameter parameter) : base (parameter)
        {
            this._presetParameter = parameter;
        }
        #endregion Constructor

        #region Binding Methods
        #region DoCommand
        private GalaSoft.MvvmLight.Command.RelayCommand _command;
        /// <summary>
        /// Created on first access and then reused. canExecuteCommand always returns true, so the
        /// command is always enabled.
        /// </summary>
        public System.Windows.Input.ICommand Command
        {
            get
            {
                return this._command ??
                    (this._command = new GalaSoft.MvvmLight.Command.RelayCommand(() => this.doCommand(), () => this.canExecuteCommand()));
            }
        }
        /// <summary>
        /// Writes 1 to the parameter and then raises OnCommandAsserted; with a null parameter,
        /// neither happens.
        /// </summary>
        private void doCommand()
        {
            if (this._presetParameter != null)
            {
                this._presetParameter.Value = 1;
                if (this.OnCommandAsserted != null)
                {
                    this.OnCommandAsserted();
                }
            }
        }
        private bool canExecuteCommand()
        {
            return true;
        }
        #endregion DoCommand
        #endregion Binding Methods

        public delegate void CommandAssertedHandler();
        public event CommandAssertedHandler OnCommandAsserted;
    }
}
