using System;
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// Proxy class to use for LevelSpinner and other objects that
    ///   need a Scaled LevelMinMax_VM value.
    /// </summary>
    public class LevelMinMaxProxy_VM : ViewModelBase, IBaseSpinner
    {
        #region Private Members
        // Null-initialized Backing Fields for "delegated" Commands
        RelayCommand _incrementValue;
        RelayCommand _decrementValue;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of LevelMinMaxProxy_VM.
        /// </summary>
        /// <param name="levelMinMaxVM">LevelMinMax_VM object to base this proxy on.</param>
        public LevelMinMaxProxy_VM(LevelMinMax_VM levelMinMaxVM)
        {
            // levelMinMaxVM must not be null, because ReplaceCoreVM subscribes to its
            // PropertyChanged event.
            ReplaceCoreVM(levelMinMaxVM);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the core VM the proxy is based on.
        /// </summary>
        public LevelMinMax_VM CoreVM { get; private set; }

        /// <summary>
        /// Gets and Sets the Real value.
        /// </summary>
        public float RealValue
        {
            // The constructor only completes with a non-null CoreVM, so the getters do not test
            // for null.
            get { return CoreVM.RealValue; }
            set { CoreVM.RealValue = value; }
        }

        /// <summary>
        /// Gets and Sets the Scaled value.
        /// </summary>
        public float ScaledValue
        {
            get { return CoreVM.ScaledValue; }
            set { CoreVM.ScaledValue = value; }
        }

        /// <summary>
        /// Gets and Sets the string of the Scaled value for display.
        /// </summary>
        public string ScaledDisplayValue
        {
            get { return CoreVM.ScaledDisplayValue; }
            set { CoreVM.ScaledDisplayValue = value; }
        }

        /// <summary>
        /// Gets and Sets the range 0.0 - 1.0 of the Scaled value within the Scaled Range.
        /// </summary>
        public float RatioValue
        {
            get { return CoreVM.RatioValue; }
            set { CoreVM.RatioValue = value; }
        }

        /// <summary>
        /// Gets the display Units.
        /// </summary>
        public SYSTEMLEVEL_UNITS Units
        {
            get { return CoreVM.Units; }
        }

        /// <summary>
        /// Gets the Base Units.
        /// </summary>
        public SYSTEMLEVEL_UNITS BaseUnits
        {
            get { return CoreVM.BaseUnits; }
        }

        /// <summary>
        /// Gets and Sets the Real Minimum value.
        /// </summary>
        public float MinValue
        {
            get { return CoreVM.MinValue; }
            set { CoreVM.MinValue = value; }
        }

        /// <summary>
        /// Gets and Sets the Scaled Minimum value.
        /// </summary>
        public float ScaledMinValue
        {
            get { return CoreVM.ScaledMinValue; }
            set { CoreVM.ScaledMinValue = value; }
        }

        /// <summary>
        /// Gets and Sets a string value of the Scaled Minimum Displayed value.
        /// </summary>
        public string ScaledMinDisplayValue
        {
            get { return CoreVM.ScaledMinDisplayValue; }
            set { CoreVM.ScaledMinDisplayValue = value; }
        }

        /// <summary>
        /// Gets and Sets the Real Maximum value.
        /// </summary>
        public float MaxValue
        {
            get { return CoreVM.MaxValue; }
            set { CoreVM.MaxValue = value; }
        }

        /// <summary>
        /// Gets and Sets the Scaled Maximum value.
        /// </summary>
        public float ScaledMaxValue
        {
            get { return CoreVM.ScaledMaxValue; }
            set { CoreVM.ScaledMaxValue = value; }
        }

        /// <summary>
        /// Gets or Sets a string value of the Scaled Maximum Displayed value.
        /// </summary>
        public string ScaledMaxDisplayValue
        {
            get { return CoreVM.ScaledMaxDisplayValue; }
            set { CoreVM.ScaledMaxDisplayValue = value; }
        }

        /// <summary>
        /// Gets or Sets the decimal Display Precision.
        /// </summary>
        public uint DisplayPrecision
        {
            get { return CoreVM.DisplayPrecision; }
            set { CoreVM.DisplayPrecision = value; }
        }

        /// <summary>
        /// Gets or Sets enabling the spinner controls.
        /// </summary>
        public bool IsEnabled
        {
            get { return CoreVM.IsEnabled; }
            set { CoreVM.IsEnabled = value; }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Issues an increment.
        /// </summary>
        public ICommand Increment
        {
            get
            {
                // The delegates call into this proxy rather than into a particular core. The
                // command therefore keeps working after ReplaceCoreVM without being rebuilt.
                if (_incrementValue == null)
                    _incrementValue = new RelayCommand(doIncrement, canIncrement);

                return _incrementValue;
            }
        }

        /// <summary>
        /// The command executed when the Increment button is pressed.
        /// </summary>
        private void doIncrement()
        {
            CoreVM.Increment.Execute(null);
        }

        /// <summary>
        /// The command executed to determine if doIncrement() can be invoked.
        /// </summary>
        /// <returns>True if doIncrement can be executed.</returns>
        private bool canIncrement()
        {
            // Availability is asked of the core's command on every query, so the proxy's Increment
            // is enabled exactly when the core's is.
            return CoreVM.Increment.CanExecute(null);
        }

        /// <summary>
        /// Issues a decrement.
        /// </summary>
        public ICommand Decrement
        {
            get
            {
                if (_decrementValue == null)
                    _decrementValue = new RelayCommand(doDecrement, canDecrement);

                return _decrementValue;
            }
        }

        /// <summary>
        /// The command executed when the Decrement button is pressed.
        /// </summary>
        private void doDecrement()
        {
            CoreVM.Decrement.Execute(null);
        }

        /// <summary>
        /// The command executed to determine if doDecrement() can be invoked.
        /// </summary>
        /// <returns>True if doDecrement can be executed.</returns>
        private bool canDecrement()
        {
            return CoreVM.Decrement.CanExecute(null);
        }

        #endregion

        /// <summary>
        /// Replaces the Core VM the proxy is based on.
        /// </summary>
        /// <param name="newCoreVM">New LevelMinMax_VM to use for the Proxy.</param>
        public void ReplaceCoreVM(LevelMinMax_VM newCoreVM)
        {
            // Skipped on the first call from the constructor, when CoreVM is still null.
            if (CoreVM != null)
                CoreVM.PropertyChanged -= new PropertyChangedEventHandler(coreVM_PropertyChanged);
            // newCoreVM must not be null, because the subscription below dereferences it.
            CoreVM = newCoreVM;
            CoreVM.PropertyChanged += new PropertyChangedEventHandler(coreVM_PropertyChanged);

            // Each forwarded property is announced so bindings re-read it from the new core. The
            // strings must match the property names above exactly, as they are not checked.
            RaisePropertyChanged("RealValue");
            RaisePropertyChanged("ScaledValue");
            RaisePropertyChanged("ScaledDisplayValue");
            RaisePropertyChanged("RatioValue");
            RaisePropertyChanged("Units");
            RaisePropertyChanged("BaseUnits");
            RaisePropertyChanged("MinValue");
            RaisePropertyChanged("ScaledMinValue");
            RaisePropertyChanged("ScaledMinDisplayValue");
            RaisePropertyChanged("MaxValue");
            RaisePropertyChanged("ScaledMaxValue");
            RaisePropertyChanged("ScaledMaxDisplayValue");
            RaisePropertyChanged("DisplayPrecision");
        }

        #region Methods
        /// <summary>
        /// Updates the ScaledValue.
        /// </summary>
        /// <param name="newValue">new string value for the scaled value.</param>
        public bool UpdateScaledValue(string newValue)
        {
            // Returns whatever the core reports for the string. The proxy adds no validation of
            // its own.
            return CoreVM.UpdateScaledValue(newValue);
        }

        /// <summary>
        /// Reflect from the Core VM any PropertyChanged event.
        /// </summary>
        /// <param name="sender">object sending the propertychanged event.</param>
        /// <param name="e">propertychanged event arguments.</param>
        private void coreVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This works by name because each proxy property shares its name with the core
            // property it forwards. A core property with no proxy counterpart is raised under a
            // name the proxy does not expose.
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
