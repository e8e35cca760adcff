/*
 * Binds a paging station's scenario and talk parameters to view-model state for scenario, alert
 * and talk controls. The constructor keeps the scenario parameter's RealValue and the scenario
 * collection's CurrentVmIndex in step in both directions. It also follows the station's name and
 * status to refresh the display properties. For hardware blocks it follows the framework's host
 * connection to switch talk enablement. Each settable display property raises a change
 * notification only when its value actually changes.
 */
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// View model for scenario, alert and talk controls
    /// </summary>
    public class PagingStationControl_VM : Controllable_VM
    {
        #region Constants

        /// <summary>
        /// Index into BlockPSParameters of the selected-scenario parameter; the base constructor is
        /// also handed parameter 0, so both refer to the same parameter.
        /// </summary>
        private const int _selectedScenarioIndex = 0; // The scenario parameter

        /// <summary>
        /// Index into BlockPSParameters of the talk on/off parameter wrapped by Talk.
        /// </summary>
        private const int _talkIndex = 1; // Talk on off parameter

        #endregion Constants

        #region Member Variables

        /// <summary>
        /// Observers are kept in fields next to the objects they watch; _observerFramework stays
        /// null unless the block is hardware.
        /// </summary>
        PropertyObserver<PagingStation> _observerStation;
        PropertyObserver<Framework_VM> _observerFramework;
        PagingStation _station;
        Framework_VM _frameworkVM;
        Parameter _scenarioIndex;
        PropertyObserver<Parameter> _observerParameter;
        PropertyObserver<Collection_VM<Scenario>> _observerCollection;
        private SCENARIO_STATUS _scenarioStatus;
        private PAGING_STATION_STATUS _stationStatus;
        private bool _isTalkEnabled;
        private string _name;

        #endregion Member Variables

        #region Constructor, Destructor, Clone

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="block">The source model object.</param>
        public PagingStationControl_VM(BlockPagingSource block)
            : this(block, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="block">The source model object.</param>
        /// <param name="isHardware">If this block represents a piece of hardware</param>
        public PagingStationControl_VM(BlockPagingSource block, bool isHardware)
            : base(block.BlockPSParameters[0])
        {
            _station = block.Station;
            _frameworkVM = VMLocator.MainStatic;



            _scenarioIndex = block.BlockPSParameters[_selectedScenarioIndex];
            ScenarioCollectionVM = new Collection_VM<Scenario>(_station.Scenarios, createScenarioVM, false);
            // RealValue is a float, and Convert.ToInt32 rounds to the nearest even integer, so 1.5
            // selects index 2 and 2.5 also selects index 2.
            ScenarioCollectionVM.CurrentVmIndex = System.Convert.ToInt32(_scenarioIndex.RealValue);

            // A selection made through the collection is written back to the parameter as a float,
            // so index 3 becomes 3.0.
            _observerCollection = new PropertyObserver<Collection_VM<Scenario>>(ScenarioCollectionVM).RegisterHandler(n => n.CurrentVmIndex, n =>
                                                             {
                                                                 _scenarioIndex.RealValue = System.Convert.ToSingle(n.CurrentVmIndex);
                                                             });

            // This is the reverse of the handler above, so the selected scenario follows the
            // parameter whichever side changes.
            _observerParameter = new PropertyObserver<Parameter>( _scenarioIndex ).RegisterHandler( n => n.RealValue, n => 
                     {
                         ScenarioCollectionVM.CurrentVmIndex = System.Convert.ToInt32( n.RealValue );
                     } );


            // Talk wraps the parameter at index 1 directly, with no separate observer in this
            // class.
            Talk = new Bool_VM(block.BlockPSParameters[_talkIndex]);

            // Set initial Station and Scenario Status
            StationStatus = Model_ParamConverters.PagingStationStatusToViewModel(_station.Status);
            // Both display statuses are derived from the same station Status value, matching what
            // updateStationStatus does on later changes.
            ScenarioStatus = Model_ParamConverters.PagingStationScenarioStatusToViewModel(_station.Status);

            // Set initial name
            Name = _station.Name;

            // The handlers are registered after the initial values are set, so they only cover
            // later name and status changes.
            _observerStation = new PropertyObserver<PagingStation>(_station)
                .RegisterHandler( n => n.Name, n => { Name = n.Name; })
                .RegisterHandler( n => n.Status, 
                                            n => 
                                                {
                                                    updateStationStatus(n.Status);
                                                });

            // Also observe the framework object for host status, but only if this is hardware
            if (isHardware)
            {
                // The value is seeded before the observer is registered so it is correct before
                // the first change notification. For non-hardware blocks IsTalkEnabled keeps its
                // default of false.
                IsTalkEnabled = talkEnableFromStatus(_frameworkVM.IsHostConnected);
                _observerFramework = new PropertyObserver<Framework_VM>(_frameworkVM)
                    .RegisterHandler(
                        n => n.IsHostConnected, n => { IsTalkEnabled = talkEnableFromStatus(n.IsHostConnected); });
            }
        }
        #endregion Constructor, Destructor, Clone

        #region Public Methods

        /// <summary>
        /// Maps a model object to a view model.
        /// </summary>
        /// <param name="modelObject">The model object.</param>
        /// <returns>The view model.</returns>
        private IMatchable createScenarioVM(object modelObject)
        {
            // The cast throws InvalidCastException if the collection hands over anything other
            // than a Scenario.
            return new PagingStationScenario_VM( (Scenario)modelObject );
        }

        #endregion Public Methods

        #region Properties

        // Collection VM for scenarios
        public Collection_VM<Scenario> ScenarioCollectionVM { get; private set; }

        // A single Bool_VM for talk
        public Bool_VM Talk { get; private set; }

        // Status and scenario display
        public SCENARIO_STATUS ScenarioStatus
        {
            get { return _scenarioStatus; }
            set
            {
                // The equality guard stops redundant ScenarioStatus notifications when a station
                // status update maps to the same scenario status.
                if (value != _scenarioStatus)
                {
                    _scenarioStatus = value;
                    RaisePropertyChanged("ScenarioStatus");
                }
            }
        }

        // Station Status display
        public PAGING_STATION_STATUS StationStatus
        {
            get { return _stationStatus; }
            set
            {
                if (value != _stationStatus)
                {
                    _stationStatus = value;
                    RaisePropertyChanged("StationStatus");
                }
            }
        }

        // Talk enable state
        public bool IsTalkEnabled
        {
            get { return _isTalkEnabled; }
            set
            {
                // The equality guard means repeated host-connection notifications with the same
                // result do not re-raise IsTalkEnabled.
                if (value != _isTalkEnabled)
                {
                    _isTalkEnabled = value;
                    RaisePropertyChanged("IsTalkEnabled");
                }
            }
        }

        // Name of the station
        public string Name
        {
            get { return _name; }
            set
            {
                // String != compares contents, so renaming the station to an equal string raises
                // no notification.
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Invoked by the station observer whenever the model's Status changes; both display
        /// statuses are refreshed from that one value.
        /// </summary>
        void updateStationStatus(PagingStationStatus newStatus)
        {
            StationStatus = Model_ParamConverters.PagingStationStatusToViewModel(newStatus);
            ScenarioStatus = Model_ParamConverters.PagingStationScenarioStatusToViewModel(newStatus);
        }

        /// <summary>
        /// Get the enable state of the talk checkbox based on Connection Status
        /// </summary>
        /// <param name="isHostConnected"></param>
        /// <returns></returns>
        private bool talkEnableFromStatus(bool isHostConnected)
        {
            // Returns the inverse of the connection state, so talk is enabled only while the host
            // is disconnected: true when connected gives false, and false gives true.
            bool rtn = true;
            if (isHostConnected)
                rtn = false;
            return rtn;
        }
        #endregion Private Methods
    }
}
