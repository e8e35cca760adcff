/*
 * Presents one paging zone and keeps a check state saying whether the zone belongs to the scenario
 * currently selected in the paging manager's scenario collection. The constructor copies the
 * model's IsActive and follows the collection's CurrentItemVM. Each change of current scenario
 * runs updateScenario, which recomputes InScenarioEnabled and IsInSelectedScenario. While that
 * runs, _scenarioChanging is set, so the IsInSelectedScenario setter only notifies listeners. At
 * any other time a change through that setter adds the zone to, or removes it from, the current
 * scenario's model.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    /// <summary>
    /// ViewModel for the <see cref="Elsalix.Rooster.Model.PagingZone"/>.
    /// </summary>
    public class PagingZone_VM : ViewModelBase, IMatchable
    {
        #region Fields

        /// <summary>
        /// Keeps IsActive in step with the model zone after the constructor's initial copy.
        /// </summary>
        private PropertyObserver<PagingZone> _observer;
        private PagingZone _zone;
        /// <summary>
        /// True only while updateScenario runs, telling the IsInSelectedScenario setter that the
        /// new value comes from the model and must not be written back to the scenario.
        /// </summary>
        private bool _scenarioChanging;
        private PagingManagerProperty_VM _pagingManagerVM;
        /// <summary>
        /// Watches the current item of the paging manager's scenario collection, which other view
        /// models can change.
        /// </summary>
        private PropertyObserver<Collection_VM<Scenario>> _observerScenarioVM;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs the instance.
        /// </summary>
        /// <param name="pagingManager">
        /// PagingManagerProperty_VM this zone belongs to.
        /// </param>
        /// <param name="zone">Model object to construct from.</param>
        public PagingZone_VM(PagingManagerProperty_VM pagingManager, PagingZone zone)
        {
            _zone = zone;
            _pagingManagerVM = pagingManager;
            NameVM = new Name_VM(_zone);
            IsActive = _zone.IsActive;
            _observer = new PropertyObserver<PagingZone>(_zone)
                .RegisterHandler(n => n.IsActive, n =>
                {
                    IsActive = n.IsActive;
                });
            // Casting null gives null, so with no current scenario this stays null; the cast
            // assumes the collection's item view models are Scenario_VM instances.
            CurrentScenarioVM = (Scenario_VM)_pagingManagerVM.ScenarioCollectionVM.CurrentItemVM;
            _observerScenarioVM = new PropertyObserver<Collection_VM<Scenario>>(_pagingManagerVM.ScenarioCollectionVM)
                .RegisterHandler(n => n.CurrentItemVM, n =>
                {
                    // Goes through the CurrentScenarioVM setter, so every change of selection
                    // re-runs updateScenario.
                    CurrentScenarioVM = (Scenario_VM)n.CurrentItemVM;
                });
        }
        #endregion

        #region Properties.Public

        /// <summary>
        /// Name_VM within the configuration object.
        /// </summary>
        public Name_VM NameVM { get; private set; }
        /// <summary>
        /// The underlying <see cref="Elsalix.Rooster.Model.PagingZone"/> 
        /// from the model.
        /// </summary>
        public PagingZone Zone { get { return _zone; } }

        /// <summary>
        /// True if this zone is an emergency one.
        /// </summary>
        public bool IsEmergency { get { return _zone.IsEmergency; } }

        /// <summary>
        /// The top-level <see cref="ProcessingWorkspace_VM"/> that handles communications with the
        /// server for this zone's <see cref="Scenario"/> collection.
        /// </summary>
        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get
            {
                // Resolved through the static locator on every read rather than stored in a field.
                return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            }
        }

        private string _name = string.Empty;
        /// <summary>
        /// Name of the zone.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (value != _isActive)
                {
                    _isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }

        private bool _inScenarioEnabled;
        public bool InScenarioEnabled
        {
            get { return _inScenarioEnabled; }
            set
            {
                if (value != _inScenarioEnabled)
                {
                    _inScenarioEnabled = value;
                    RaisePropertyChanged("InScenarioEnabled");
                }
            }
        }

        private bool _isInSelectedScenario;
        public bool IsInSelectedScenario
        {
            get { return _isInSelectedScenario; }
            set
            {
                if (value != _isInSelectedScenario)
                {
                    _isInSelectedScenario = value;
                    RaisePropertyChanged("IsInSelectedScenario");
                    // Skipped during updateScenario, so syncing the check state to a newly
                    // selected scenario never edits that scenario's zone list.
                    if (!_scenarioChanging)
                    {
                        if (_isInSelectedScenario)
                        {
                            // Needs a current scenario; updateScenario keeps InScenarioEnabled
                            // false whenever CurrentScenarioVM is null.
                            CurrentScenarioVM.Scenario.AddZone(_zone);
                        }
                        else
                        {
                            CurrentScenarioVM.Scenario.RemoveZone(_zone);
                        }
                    }
                }
            }
        }

        private Scenario_VM _currentScenarioVM;

        public Scenario_VM CurrentScenarioVM
        {
            get { return _currentScenarioVM; }
            set
            {
                // With no current scenario at construction, null equals the initial field, so
                // updateScenario is not called and both flags keep their default false.
                if (value != _currentScenarioVM)
                {
                    _currentScenarioVM = value;
                    RaisePropertyChanged("CurrentScenarioVM");
                    // Runs after the notification, so listeners see the new scenario before its
                    // membership flags change.
                    updateScenario(_currentScenarioVM);
                }
            }
        }

        #endregion

        #region IMatchable
        /// <summary>
        /// Returns whether the provided PagingZone object is that same as the internal one.
        /// </summary>
        /// <param name="zone">PagingZone to check against.</param>
        /// <returns>True if zone objects are the same.</returns>
        public bool IsMatch(object zone)
        {
            // The parameter is typed object, so this compares references: a different PagingZone
            // instance never matches, whatever its contents.
            if (_zone != zone) { return false; }
            return true;
        }
        #endregion

        #region Private Methods
        private void updateScenario(Scenario_VM scenarioVM)
        {
            // Set before any assignment below so the IsInSelectedScenario setter does not call
            // AddZone or RemoveZone for a value read from the model.
            _scenarioChanging = true;
            InScenarioEnabled = (scenarioVM != null);
            if (scenarioVM == null)
            {
                IsInSelectedScenario = false;
            }
            else if (scenarioVM.Scenario.Zones.Contains(Zone))
            {
                // Example: if the newly selected scenario's Zones already holds this zone, the
                // flag becomes true without calling AddZone again.
                IsInSelectedScenario = true;
            }
            else
            {
                IsInSelectedScenario = false;
            }

            // Cleared only after both flags are settled; from here on a change to
            // IsInSelectedScenario edits the current scenario.
            _scenarioChanging = false;
        }
        #endregion
    }
}
