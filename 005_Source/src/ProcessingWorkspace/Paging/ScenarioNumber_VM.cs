using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    /// <summary>
    /// ViewModel for the <see cref="Scenario"/> Number.
    /// </summary>
    public class ScenarioNumber_VM : ViewModelBase
    {
        #region Fields
        private PropertyObserver<Scenario> _observer;
        private Scenario _scenario;
        private float _value;
        #endregion

        #region Constructor
        /// <summary>
        /// Construct the instance.
        /// </summary>
        /// <param name="scenario">Scenario object passed from the model.</param>
        public ScenarioNumber_VM(Scenario scenario)
        {
            _scenario = scenario;
            // This runs before the observer exists. When Number is 0, it matches the initial
            // _value and nothing is written.
            Value = _scenario.Number;
            _observer = new PropertyObserver<Scenario>(_scenario)
                .RegisterHandler(n => n.Number, n =>
                {
                    Value = Convert.ToSingle(n.Number);
                });
        }
        #endregion

        #region Properties
        /// <summary>
        /// The scenario number value.
        /// </summary>
        public float Value
        {
            get { return _value; }
            set
            {
                // Convert.ToUInt32 rounds half to even, so 2.5 is stored as 2 and 3.5 as 4. Values
                // below 1 are not stored.
                if (value != _value)
                {
                    if (value >= 1)
                    {
                        _value = Convert.ToUInt32(value);
                    }
                    RaisePropertyChanged("Value");
                    // Writing back to the model fires the observer, which assigns the same value
                    // again. The equality guard above ends that round trip.
                    _scenario.Number = Convert.ToUInt32(_value);
                }
            }
        }

        private RelayCommand _incrementCommand;
        /// <summary>
        /// Gets the Increment command.
        /// </summary>
        public System.Windows.Input.ICommand Increment
        {
            get
            {
                return _incrementCommand ?? (_incrementCommand = new RelayCommand(
                    () => { doIncrement(); }, () => canIncrement()));
            }
        }
        /// <summary>
        /// Safely increments the value via the model.
        /// </summary>
        private void doIncrement()
        {
            try
            {
                // The change goes through the model, and Value follows through the observer.
                // Failures are logged through GH.Oops rather than thrown.
                _scenario.IncrementNumber();
            }
            catch (Exception e)
            {
                GH.Oops("Model", "Scenario", 
                    "IncrementNumber", "", e, 
                    OOPS.Default);
            }
        }
        /// <summary>
        /// Checks if the value can be incremented.
        /// </summary>
        /// <returns>True if value can be incremented.</returns>
        private bool canIncrement()
        {
            // Always enabled. Any range check is left to IncrementNumber and DecrementNumber.
            return true;
        }

        private RelayCommand _decrementCommand;
        /// <summary>
        /// Gets the Decrement command.
        /// </summary>
        public System.Windows.Input.ICommand Decrement
        {
            get
            {
                return _decrementCommand ?? (_decrementCommand = new RelayCommand(
                    () => { doDecrement(); }, () => canDecrement()));
            }
        }
        /// <summary>
        /// Safely decrements the value via the model.
        /// </summary>
        private void doDecrement()
        {
            try
            {
                _scenario.DecrementNumber();
            }
            catch (Exception e)
            {
                GH.Oops("Model", "Scenario", 
                    "DecrementNumber", "", e, 
                    OOPS.Default);
            }
        }
        /// <summary>
        /// Checks if the value can be decremented.
        /// </summary>
        /// <returns>True if value can be decremented.</returns>
        private bool canDecrement()
        {
            return true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns whether the provided Scenario object is that same as the internal one.
        /// </summary>
        /// <param name="scenario">Scenario to check against.</param>
        /// <returns>True if scenario objects are the same.</returns>
        public bool IsMatch(Scenario scenario)
        {
            // Reference comparison, not comparison by number.
            if (_scenario != scenario) { return false; }
            return true;
        }
        #endregion
    }
}
