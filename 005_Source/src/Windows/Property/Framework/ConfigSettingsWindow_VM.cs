/*
 * Exposes the configuration manager's boot behavior as an int for the framework property window,
 * and builds a peak-hold level view model for it. The constructor first reads the model's boot
 * behavior and then registers an observer, so later model changes come back in through the
 * BootBehavior setter. The setter writes to the model only when the values differ, which ends the
 * loop that the observer would otherwise start.
 */
using System;

using System.Linq.Expressions;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Framework
{
    public class ConfigSettingsWindow_VM : BaseProperty_VM
    {
        #region Private Member Variables
        private ConfigManager _configManager;

        /// <summary>
        /// Assigned once in the constructor and kept for the life of the view model.
        /// </summary>
        private readonly PropertyObserver<ConfigManager> _observer = null;

        private int _bootBehavior;
        #endregion // Private Member Variables
        #region Constructor
        public ConfigSettingsWindow_VM(ConfigManager configManager)
            : base(WINDOW_OWNER.FRAMEWORK)
        {
            _configManager = configManager;

            // This runs before the observer exists, and the setter's equality check means nothing
            // is written back to the model.
            BootBehavior = (int)_configManager.BootBehavior;

            _observer = new PropertyObserver<ConfigManager>(_configManager)
                .RegisterHandler(n => n.BootBehavior, n =>
                {
                    BootBehavior = (int)n.BootBehavior;
                });

            // With WHEN_GREATER, any hold time above this override's threshold shows the override
            // string instead of a number.
            LevelOverride peakOpts = new LevelOverride(LevelOverrideMode.WHEN_GREATER, 2000, SH.Get("String.FramePropWin.PeakMeterHoldTime.InfiniteSetting"), SH.Get("String.FramePropWin.PeakMeterHoldTime.InfiniteMax.Format"));
            MeterPeakHoldTime = new MeterPeakHoldLevel_VM(_configManager, peakOpts);

            HelpTopicID = 1479;
        }
        #endregion // Constructor
        #region Public Interface

        public int BootBehavior
        {
            get
            {
                return _bootBehavior;
            }
            set
            {
                _bootBehavior = value;
                // The change notice is raised on every assignment, even when the value is the
                // same.
                RaisePropertyChanged("BootBehavior");

                // An int compared with a uint widens both sides to long. When the model handler
                // sets the same value, this check stops a second model write.
                if (_bootBehavior != (uint)_configManager.BootBehavior)
                {
                    _configManager.BootBehavior = (uint)_bootBehavior;
                }
            }
        }

        public MeterPeakHoldLevel_VM MeterPeakHoldTime { get; set; }
        #endregion // Public Interface
    }
}
