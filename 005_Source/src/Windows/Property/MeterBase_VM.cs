/*
 * Wraps one Meter model as a bindable view-model whose Enabled state is driven by the GUI flags
 * IsInUse and IsVisible, and whose Active state follows the model. The constructor captures the
 * config and meter-VM managers, seeds Enabled and Active from the model, then registers model
 * observers. The model can only switch Enabled off; switching it on comes from both GUI flags
 * being true. Each real Enabled transition registers or unregisters this VM with the meter-VM
 * manager. Derived classes hook in through the protected observer and the enable and active
 * callbacks.
 */
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class MeterBase_VM : ViewModelBase 
    {
        #region Backing Store

        /// <summary>
        /// Protected so derived meters can register further model handlers on this same observer,
        /// as FreqMeter_VM does.
        /// </summary>
        protected PropertyObserver<Meter> _observer;
        protected ConfigManager _configManager;

        protected bool _enabled;
        protected bool _active;
        protected bool _isVisible;
        protected bool _isInUse;

        protected Meter _meter;
        private MeterVMManager _meterVMManager;

        #endregion

        #region Delegates

        /// <summary>
        /// Callbacks that derived classes attach with +=; they run only on a real change of the
        /// flag, after the property notification has been raised.
        /// </summary>
        protected delegate void OnActiveChanged(bool active);
        protected delegate void OnEnableChanged(bool enabled);

        protected OnEnableChanged _onEnabledChanged;
        protected OnActiveChanged _onActiveChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MeterBase_VM"/> class.
        /// </summary>
        /// <param name="meter">The meter.</param>
        public MeterBase_VM(Meter meter, bool inUse = true)
        {
            _meter = meter;
            _configManager = VMLocator.ConfigurationStatic.ConfigManager;
            // Must be assigned before Enabled is set below, because the Enabled setter calls this
            // manager.
            _meterVMManager = VMLocator.MainStatic.MeterVmManager;
            _isInUse = inUse;
            // _enabled starts false, so a disabled model changes nothing here, while an enabled
            // one runs the full enable path; _onEnabledChanged is still null at this point because
            // derived constructors have not run yet.
            Enabled = meter.Enabled;
            Active = meter.Active;

            //Observers
            _observer =
                new PropertyObserver<Meter>(_meter)
                    .RegisterHandler(n => n.Enabled, n => updateEnabledFromModel(n.Enabled))
                    .RegisterHandler(n => n.Active, n => Active = n.Active);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="MeterBase_VM"/> is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            // Re-setting true on an already enabled meter raises nothing but calls
            // _meter.Activate(); re-setting false on a disabled meter does nothing. Example: with
            // IsInUse true, setting IsVisible true twice enables on the first call and activates
            // on the second.
            private set
            {
                if (value != _enabled)
                {
                    _enabled = value;
                    RaisePropertyChanged("Enabled");
                    if (_enabled)
                    {
                        _meterVMManager.EnableMeter(this);
                        Active = _meter.Active;
                    }
                    else
                    {
                        _meterVMManager.DisableMeter(this);
                    }
                    if (_onEnabledChanged != null)
                    {
                        _onEnabledChanged(_enabled);
                    }
                }
                else if (_enabled)
                {
                    // In cases where value has not changed, still allow activation
                    // of already enabled meter.
                    _meter.Activate();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="MeterBase_VM"/> is active.
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (value != _active)
                {
                    _active = value;
                    RaisePropertyChanged("Active");
                    if (_onActiveChanged != null)
                    {
                        _onActiveChanged(_active);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;            
            }
            set
            {
                // Raises and recomputes Enabled even when the value is unchanged, which is how a
                // repeated set reaches the Activate branch of Enabled.
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
                updateEnabledFrumGUI();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in use.
        /// </summary>
        public bool IsInUse
        {
            get
            {
                return _isInUse;
            }
            set
            {
                _isInUse = value;
                RaisePropertyChanged("IsInUse");
                updateEnabledFrumGUI();
            }
        }

        /// <summary>
        /// Gets the meter.
        /// </summary>
        public Meter Meter
        {
            get { return _meter; }
        }

        #endregion        

        #region Helpers

        private void updateEnabledFrumGUI()
        {
            // Both flags must be true; for example IsInUse true and IsVisible false gives false,
            // which unregisters an enabled meter from the manager.
            Enabled = (_isInUse && _isVisible);
        }

        private void updateEnabledFromModel(bool enabled)
        {
            // Only a disabling model change is applied; a model switching back to enabled is
            // ignored here, so re-enabling depends on the GUI flags being set again.
            if (!enabled)
            {
                Enabled = enabled;
            }
        }

        #endregion
    }
}
