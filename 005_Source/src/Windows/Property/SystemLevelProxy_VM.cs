/*
 * Stands in for a SystemLevel_VM that can be swapped at runtime. The value, range, unit and
 * command members forward to the current CoreVM, and the core's PropertyChanged events are
 * re-raised under the same names. ReplaceCoreVM moves the event subscription to the new core,
 * points the min and max proxies at the new core's own min and max view models, and raises change
 * notices so bindings reread. The constructor must build the min and max proxies before its first
 * ReplaceCoreVM call, because that call forwards to them.
 */
using System.ComponentModel;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class SystemLevelProxy_VM : ControllableProxy_VM, IBaseSpinner
    {
        #region Data
        /// <summary>
        /// Created lazily by Increment and Decrement, then reused.
        /// </summary>
        private RelayCommand _incrementValue;
        private RelayCommand _decrementValue;
        #endregion // Data

        #region Constructor
        public SystemLevelProxy_VM(SystemLevel_VM systemLevelVM)
            : base(systemLevelVM)
        {
            // Built before ReplaceCoreVM below, which retargets them at once; at construction they
            // end up on the same min and max view models.
            MinValueVM = new LevelMinMaxProxy_VM(systemLevelVM.MinValueVM);
            MaxValueVM = new LevelMinMaxProxy_VM(systemLevelVM.MaxValueVM);

            ReplaceCoreVM(systemLevelVM);
        }
        #endregion // Constructor

        #region Public Members

        /// <summary>
        /// Set only through ReplaceCoreVM. Every forwarding member reads it at call time, so a swap
        /// redirects them with no further work.
        /// </summary>
        public SystemLevel_VM CoreVM { get; private set; }

        #region FRAME_PARAM_LEVELMINMAX
        public LevelMinMaxProxy_VM MinValueVM { get; private set; }
        public LevelMinMaxProxy_VM MaxValueVM { get; private set; }
        #endregion

        #region Value Data

        #region Real Value
        public float RealValue
        {
            get { return CoreVM.RealValue; }
            set { CoreVM.RealValue = value; }
        }
        #endregion

        #region Scaled Value
        public float ScaledValue
        {
            get { return CoreVM.ScaledValue; }
            set { CoreVM.ScaledValue = value; }
        }

        public string ScaledDisplayValue
        {
            get { return CoreVM.ScaledDisplayValue; }
            set { CoreVM.ScaledDisplayValue = value; }
        }
        #endregion

        #region Ratio Value
        public float RatioValue
        {
            get { return CoreVM.RatioValue; }
            set { CoreVM.RatioValue = value; }
        }
        #endregion
        #endregion

        #region Units
        /// <summary>
        /// Read-only through the proxy; changes made on the core reach bindings through
        /// coreVM_PropertyChanged.
        /// </summary>
        public SYSTEMLEVEL_UNITS Units
        {
            get { return CoreVM.Units; }
        }

        public SYSTEMLEVEL_UNITS BaseUnits
        {
            get { return CoreVM.BaseUnits; }
        }
        #endregion

        #region Display Precision
        public uint DisplayPrecision
        {
            get { return CoreVM.DisplayPrecision; }
            set { CoreVM.DisplayPrecision = value; }
        }
        #endregion

        #region Min Min Info
        public float MinValue
        {
            get { return CoreVM.MinValue; }
            set { CoreVM.MinValue = value; }
        }

        public float ScaledMinValue
        {
            get { return CoreVM.ScaledMinValue; }
        }

        public string ScaledMinDisplayValue
        {
            get { return CoreVM.ScaledMinDisplayValue; }
        }
        #endregion

        #region Max Value Data
        public float MaxValue
        {
            get { return CoreVM.MaxValue; }
            set { CoreVM.MaxValue = value; }
        }

        public float ScaledMaxValue
        {
            get { return CoreVM.ScaledMaxValue; }
        }

        public string ScaledMaxDisplayValue
        {
            get { return CoreVM.ScaledMaxDisplayValue; }
        }
        #endregion

        #region Off At Min Value
        public bool OffAtMinValue 
        {
            get { return CoreVM.OffAtMinValue; }
            set { CoreVM.OffAtMinValue = value; }
        }
        #endregion

        #region Enabled/Disabled
        public bool IsEnabled
        {
            get { return CoreVM.IsEnabled; }
            set { CoreVM.IsEnabled = value; }
        }
        #endregion

        #region Increment/Decrement
        /// <summary>
        /// The command is built once, but its delegates look up CoreVM.Increment on every call.
        /// After ReplaceCoreVM it therefore drives the new core's command without being rebuilt.
        /// </summary>
        public ICommand Increment { get { return _incrementValue ?? (_incrementValue = new RelayCommand(doIncrement, canIncrement)); } }

        private void doIncrement()
        {
            CoreVM.Increment.Execute(null);
        }

        private bool canIncrement()
        {
            return CoreVM.Increment.CanExecute(null);
        }

        /// <summary>
        /// Mirrors Increment, forwarding to the current core's Decrement command.
        /// </summary>
        public ICommand Decrement { get { return _decrementValue ?? (_decrementValue = new RelayCommand(doDecrement, canDecrement)); } }

        private void doDecrement()
        {
            CoreVM.Decrement.Execute(null);
        }

        private bool canDecrement()
        {
            return CoreVM.Decrement.CanExecute(null);
        }
        #endregion

        /// <summary>
        /// newCoreVM must not be null, because its MinValueVM and MaxValueVM are read right after
        /// the base call. The handler is removed from the old core first so that core stops
        /// forwarding events into this proxy.
        /// </summary>
        public void ReplaceCoreVM(SystemLevel_VM newCoreVM)
        {
            if (null != CoreVM)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added earlier.
                CoreVM.PropertyChanged -= new PropertyChangedEventHandler(coreVM_PropertyChanged);
            }

            CoreVM = null;

            base.ReplaceCoreVM(newCoreVM);

            CoreVM = newCoreVM;
            MinValueVM.ReplaceCoreVM(CoreVM.MinValueVM);
            MaxValueVM.ReplaceCoreVM(CoreVM.MaxValueVM);

            CoreVM.PropertyChanged += new PropertyChangedEventHandler(coreVM_PropertyChanged);

            // The whole core changed, so the forwarded values are announced here even though the
            // core itself raised nothing.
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

            RaisePropertyChanged("OffAtMinValue");
        }

        /// <summary>
        /// Passes the text to the current core and returns its result unchanged.
        /// </summary>
        public bool UpdateScaledValue(string newValue)
        {
            return CoreVM.UpdateScaledValue(newValue);
        }
        #endregion // Public Members

        #region Private Methods
        /// <summary>
        /// Re-raises under the same name, so any core property the proxy mirrors under that name
        /// refreshes its bindings.
        /// </summary>
        private void coreVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
        #endregion // Private Methods
    }
}
