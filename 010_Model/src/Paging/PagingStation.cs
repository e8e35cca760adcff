/*
 * Models a paging station tied to a paging source block, with the scenarios it may page, its
 * status, and whether scenarios can be added or removed. It watches the block's scenario index and
 * talk parameters, and any RealValue change on them asks the paging manager to update status.
 * Adding or removing a scenario writes to the configuration first, then changes the list, then
 * updates status. The scenario index parameter picks a scenario by its place in the list, so
 * removing one re-aims that parameter. Delete unhooks the parameter handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A paging station: the scenarios it may page, the one its Scenario parameter selects, and its talk state
    /// </summary>
    public class PagingStation : ObservableRenamable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "PagingStation";

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly ObservableCollection<Scenario> _scenarios = new ObservableCollection<Scenario>();
        private PagingStationStatus _status = PagingStationStatus.None;
        /// <summary>
        /// _canAddScenario starts true, and both flags hold their last computed values until
        /// SetStatus first runs.
        /// </summary>
        private bool _canAddScenario = true;
        private bool _canRemoveScenario;

        #endregion

        #region Constructor

        internal PagingStation(ConfigManager configManager, BlockPagingSource block, MSG.PagingSource message)
            : base(false)
        {
            _configManager = configManager;
            Block = block;
            Message = message;
            base.Name = message.name;
            // The parameters are looked up by index in the block and either may be missing, so
            // each is checked before subscribing.
            if (ScenarioIndexParameter != null)
                ScenarioIndexParameter.PropertyChanged += parameter_PropertyChanged;
            if (TalkParameter != null)
                TalkParameter.PropertyChanged += parameter_PropertyChanged;
        }

        #endregion

        #region Public Properties

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Name", base.Name, value);
                    Message.name = value;
                    base.Name = value;
                    _configManager.Write(db => db.UpdateStation(Message));
                }
            }
        }

        public PagingStationStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// The scenarios the station may page, in the order its Scenario parameter counts them
        /// </summary>
        public ObservableCollection<Scenario> Scenarios
        {
            get { return _scenarios; }
        }

        /// <summary>
        /// The station has room for another scenario
        /// </summary>
        public bool CanAddScenario
        {
            get { return _canAddScenario; }
        }

        /// <summary>
        /// The station has scenarios and is not talking on one
        /// </summary>
        public bool CanRemoveScenario
        {
            get { return _canRemoveScenario; }
        }

        #endregion

        #region Public Methods

        public void AddScenario(Scenario scenario)
        {
            // CanAddScenario is the value cached by the last SetStatus call, not a fresh count;
            // duplicates and null are ignored.
            if (scenario == null || _scenarios.Contains(scenario) || !CanAddScenario)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddScenario", Name, scenario.Name);
            _configManager.Write(db => db.AddScenarioToStation(scenario.ScenarioID, PagingStationID));
            _scenarios.Add(scenario);
            _configManager.PagingManager.UpdateStatus();
        }

        public void RemoveScenario(Scenario scenario)
        {
            if (scenario == null || !_scenarios.Contains(scenario) || !CanRemoveScenario)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveScenario", Name, scenario.Name);
            _configManager.Write(db => db.RemoveScenarioFromStation(scenario.ScenarioID, PagingStationID));
            // ForgetScenario removes the entry and moves the selection, so the status update after
            // it sees the new selection.
            ForgetScenario(scenario);
            _configManager.PagingManager.UpdateStatus();
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            // A name already used by another station is rejected only after the base checks pass.
            if (validation == NameValidation.OK && _configManager.PagingManager.Stations.Any(s => s != this && s.Name == name))
                validation = NameValidation.NOT_UNIQUE;
            return validation;
        }

        #endregion

        #region Internal Members

        internal MSG.PagingSource Message { get; private set; }

        internal BlockPagingSource Block { get; private set; }

        internal uint PagingStationID
        {
            get { return Message.pagingStationId; }
        }

        /// <summary>
        /// The station's paging bus, 1 to 32
        /// </summary>
        internal uint BusIndex
        {
            get { return Message.pagingBusIndex; }
        }

        /// <summary>
        /// The station's parameter that picks one of its scenarios by place
        /// </summary>
        internal Parameter ScenarioIndexParameter
        {
            get { return Block.BlockPSParameters[BlockPagingSource.SCENARIO_INDEX]; }
        }

        /// <summary>
        /// The station's parameter that is on while it talks
        /// </summary>
        internal Parameter TalkParameter
        {
            get { return Block.BlockPSParameters[BlockPagingSource.TALK_INDEX]; }
        }

        internal bool IsTalking
        {
            // Any nonzero value counts as talking.
            get { return TalkParameter != null && TalkParameter.FloatValue != 0; }
        }

        /// <summary>
        /// The scenario the station pages when it talks
        /// </summary>
        internal Scenario SelectedScenario
        {
            get
            {
                if (ScenarioIndexParameter == null)
                    return null;
                // The float value is truncated to a place in the list: 1.0 picks the second
                // scenario, and a value outside 0 to count-1 yields no scenario.
                int index = (int)ScenarioIndexParameter.FloatValue;
                return index >= 0 && index < _scenarios.Count ? _scenarios[index] : null;
            }
        }

        internal int MaxScenarios
        {
            // The index parameter's maximum is the highest place, so the count is one more: a
            // maximum of 7 allows 8 scenarios. With no parameter, none can be added.
            get { return ScenarioIndexParameter == null ? 0 : (int)Convert.ToSingle(ScenarioIndexParameter.AbsoluteMax, CultureInfo.InvariantCulture) + 1; }
        }

        internal void SetStatus(PagingStationStatus status)
        {
            if (_status != status)
            {
                _status = status;
                RaisePropertyChanged("Status");
            }
            // The add and remove flags are recomputed on every call, even when the status is
            // unchanged, since the list or talk state may have changed.
            bool canAdd = _scenarios.Count < MaxScenarios;
            if (_canAddScenario != canAdd)
            {
                _canAddScenario = canAdd;
                RaisePropertyChanged("CanAddScenario");
            }
            // Removal is blocked while the talk parameter is on, and an empty list has nothing to
            // remove.
            bool canRemove = _scenarios.Count > 0 && !IsTalking;
            if (_canRemoveScenario != canRemove)
            {
                _canRemoveScenario = canRemove;
                RaisePropertyChanged("CanRemoveScenario");
            }
        }

        /// <summary>
        /// A scenario read with the station
        /// </summary>
        internal void ReadScenario(Scenario scenario)
        {
            if (!_scenarios.Contains(scenario))
                _scenarios.Add(scenario);
        }

        /// <summary>
        /// Drops a scenario from the station's list and keeps the selection on the scenario it was on, or the last one
        /// </summary>
        internal void ForgetScenario(Scenario scenario)
        {
            int index = _scenarios.IndexOf(scenario);
            if (index < 0)
                return;
            // The selection is read before removal because removal shifts the places after it.
            Scenario selected = SelectedScenario;
            _scenarios.RemoveAt(index);
            if (ScenarioIndexParameter != null)
            {
                // Example with A, B, C and C selected: removing A keeps C, now at place 1.
                // Removing C itself falls back to the same place clipped to the new end, place 1
                // (B). Removing the last scenario gives -1, which the next line raises to 0.
                int newIndex = selected != null && selected != scenario ? _scenarios.IndexOf(selected) : Math.Min(index, _scenarios.Count - 1);
                ScenarioIndexParameter.RealValue = (float)Math.Max(0, newIndex);
            }
        }

        internal void Delete()
        {
            // Unhooks the handlers added in the constructor, so the block's parameters no longer
            // call back into a deleted station.
            if (ScenarioIndexParameter != null)
                ScenarioIndexParameter.PropertyChanged -= parameter_PropertyChanged;
            if (TalkParameter != null)
                TalkParameter.PropertyChanged -= parameter_PropertyChanged;
            RaiseObjectDeleted();
        }

        #endregion

        #region Private Methods

        private void parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only value changes matter here; other property notices are ignored.
            if (e.PropertyName == "RealValue")
                _configManager.PagingManager.UpdateStatus();
        }

        #endregion
    }
}
