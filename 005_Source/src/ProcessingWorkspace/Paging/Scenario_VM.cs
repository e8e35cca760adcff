/*
 * Presents one paging scenario with number, name and priority wrappers and a status converted from
 * the model, and tracks whether the scenario is assigned to the station currently selected in the
 * paging manager's station collection. The constructor mirrors the model's Status and follows the
 * station collection's CurrentItemVM. Each change of current station runs updateStation, which
 * recomputes IsInSelectedStation and InStationEnabled and subscribes to that station's
 * CanAddScenario and CanRemoveScenario. While updateStation runs, _stationChanging is set, so the
 * IsInSelectedStation setter writes to the station model only for changes made at other times.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    /// <summary>
    /// ViewModel for the <see cref="Elsalix.Rooster.Model.Scenario"/>.
    /// </summary>
    public class Scenario_VM : ViewModelBase, IMatchable
    {
        #region Fields
        private PropertyObserver<Scenario> _observer;
        /// <summary>
        /// Follows the current item of the shared station collection so the membership flags track
        /// the selected station.
        /// </summary>
        private PropertyObserver<Collection_VM<PagingStation>> _observerPagingStationCollection;
        /// <summary>
        /// Replaced on every station change, so only the selected station's CanAddScenario and
        /// CanRemoveScenario are observed from here.
        /// </summary>
        private PropertyObserver<PagingStation> _observerPagingStation;
        private Scenario _scenario;
        /// <summary>
        /// True only while updateStation runs; stops the IsInSelectedStation setter from calling
        /// AddScenario or RemoveScenario for values read from the model.
        /// </summary>
        private bool _stationChanging;
        private PagingManagerProperty_VM _pagingManagerVM;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructs the instance.
        /// </summary>
        /// <param name="pagingManagerVM">
        /// PagingManagerProperty_VM this scenario belongs to.
        /// </param>
        /// <param name="scenario">Model object to construct from.</param>
        public Scenario_VM(PagingManagerProperty_VM pagingManagerVM, Scenario scenario)
        {
            _scenario = scenario;
            _pagingManagerVM = pagingManagerVM;
            NumberVM = new ScenarioNumber_VM(_scenario);
            NameVM = new Name_VM(_scenario);
            PriorityVM = new ScenarioPriority_VM(_scenario);
            // Initial copy of the status; the handler below converts later model changes the same
            // way.
            Status = Model_ParamConverters.ScenarioStatusEnum_FromModelScenarioStatusEnum(_scenario.Status);
            _observer = new PropertyObserver<Scenario>(_scenario)
                .RegisterHandler(n => n.Status, n =>
                {
                    Status = Model_ParamConverters.ScenarioStatusEnum_FromModelScenarioStatusEnum(n.Status);
                });
            // Null when no station is current, because casting null gives null.
            CurrentStationVM = (PagingStation_VM)_pagingManagerVM.StationCollectionVM.CurrentItemVM;
            _observerPagingStationCollection = new PropertyObserver<Collection_VM<PagingStation>>(_pagingManagerVM.StationCollectionVM)
                .RegisterHandler(n => n.CurrentItemVM, n =>
                {
                    CurrentStationVM = (PagingStation_VM)n.CurrentItemVM;
                });
            // Needed when no station is current: the setter sees null equal to the field and skips
            // updateStation. When a station was set above, this repeats the same computation and
            // creates the station observer again.
            updateStation(CurrentStationVM);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The underlying <see cref="Elsalix.Rooster.Model.Scenario"/> from the model.
        /// </summary>
        public Scenario Scenario { get { return _scenario; } }

        /// <summary>
        /// Name of the model in its Name_VM wrapper.
        /// </summary>
        public Name_VM NameVM { get; set; }

        /// <summary>
        /// The number of the model in its Number_VM wrapper.
        /// </summary>
        public ScenarioNumber_VM NumberVM { get; set; }

        /// <summary>
        /// The Priority of the model in its Priority_VM wrapper.
        /// </summary>
        public ScenarioPriority_VM PriorityVM { get; set; }

        /// <summary>
        /// Holds Ready only until the constructor assigns the converted model status.
        /// </summary>
        private SCENARIO_STATUS _status = SCENARIO_STATUS.Ready;
        /// <summary>
        /// The statue of the paging scenario trigger.
        /// </summary>
        public SCENARIO_STATUS Status
        {
            get { return _status; }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    RaisePropertyChanged("Status");
                }
            }
        }

        private bool _isInSelectedStation;
        public bool IsInSelectedStation
        {
            get { return _isInSelectedStation; }
            set
            {
                if (value != _isInSelectedStation)
                {
                    _isInSelectedStation = value;
                    RaisePropertyChanged("IsInSelectedStation");
                    // Skipped during updateStation, so selecting another station never changes
                    // that station's scenario list.
                    if (!_stationChanging)
                    {
                        if (_isInSelectedStation)
                        {
                            // Requires a current station; updateStation sets InStationEnabled
                            // false when there is none.
                            CurrentStationVM.Station.AddScenario(_scenario);
                        }
                        else
                        {
                            CurrentStationVM.Station.RemoveScenario(_scenario);
                        }
                    }
                }
            }
        }

        private bool _inStationEnabled;
        public bool InStationEnabled
        {
            get { return _inStationEnabled; }
            set
            {
                if (value != _inStationEnabled)
                {
                    _inStationEnabled = value;
                    RaisePropertyChanged("InStationEnabled");
                }
            }
        }

        private PagingStation_VM _currentStationVM;

        public PagingStation_VM CurrentStationVM
        {
            get { return _currentStationVM; }
            set
            {
                if (value != _currentStationVM)
                {
                    _currentStationVM = value;
                    RaisePropertyChanged("CurrentStationVM");
                    // Runs after the notification, so listeners see the new station before the
                    // membership flags change.
                    updateStation(_currentStationVM);
                }
            }
        }

        #endregion

        #region IMatchable

        /// <summary>
        /// Returns whether the provided Scenario object is that same as the internal one.
        /// </summary>
        /// <param name="scenario">Scenario to check against.</param>
        /// <returns>True if scenario objects are the same.</returns>
        public bool IsMatch(object scenario)
        {
            // Parameter typed object, so this is a reference comparison; an equal but distinct
            // Scenario does not match.
            if (_scenario != scenario) { return false; }
            return true;
        }
        #endregion

        #region Private Methods
        private void updateStation(PagingStation_VM stationVM)
        {
            _stationChanging = true;
            // Drops this view model's reference to the previous station's observer; a new one is
            // created below only when a station is selected.
            _observerPagingStation = null;
            if (stationVM == null)
            {
                IsInSelectedStation = false;
            }
            else if (stationVM.Station.Scenarios.Contains(Scenario))
            {
                IsInSelectedStation = true;
            }
            else
            {
                IsInSelectedStation = false;
            }

            // Must follow the membership step, because the result depends on it. Example: a
            // scenario already in the station gets CanRemoveScenario, so if that is false the
            // control is disabled even though CanAddScenario may be true.
            if (stationVM == null)
            {
                InStationEnabled = false;
            }
            else if (IsInSelectedStation)
            {
                InStationEnabled = stationVM.Station.CanRemoveScenario;
            }
            else
            {
                InStationEnabled = stationVM.Station.CanAddScenario;
            }
            if (stationVM != null)
            {
                // Each handler updates InStationEnabled only for the direction matching the
                // current membership. Example: while the scenario is not in the station, a change
                // to CanRemoveScenario is ignored.
                _observerPagingStation = new PropertyObserver<PagingStation>(stationVM.Station)
                    .RegisterHandler(n => n.CanAddScenario, n =>
                    {
                        if (!IsInSelectedStation)
                        {
                            InStationEnabled = n.CanAddScenario;
                        }
                    })
                    .RegisterHandler(n => n.CanRemoveScenario, n =>
                    {
                        if (IsInSelectedStation)
                        {
                            InStationEnabled = n.CanRemoveScenario;
                        }
                    });
            }

            // Cleared last; from now on toggling IsInSelectedStation edits the current station's
            // scenario list.
            _stationChanging = false;
        }
        #endregion
    }
}
