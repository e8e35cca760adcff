using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The paging of the configuration: the stations and zones its blocks stand for, the scenarios that join them, and
    /// the status each of them shows
    /// </summary>
    public class PagingManager : ObservableObject
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "PagingManager";

        /// <summary>
        /// Paging buses of the HAL: one per station
        /// </summary>
        internal const int MAX_STATIONS = 32;

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly ObservableCollection<PagingStation> _stations = new ObservableCollection<PagingStation>();
        private readonly ObservableCollection<Scenario> _scenarios = new ObservableCollection<Scenario>();
        private readonly ObservableCollection<PagingZone> _zones = new ObservableCollection<PagingZone>();
        private ArrayList _readScenarios;
        private ArrayList _readStationScenarios;

        #endregion

        #region Constructor

        internal PagingManager(ConfigManager configManager)
            : base(false)
        {
            _configManager = configManager;
        }

        #endregion

        #region Public Properties

        public ObservableCollection<PagingStation> Stations
        {
            get { return _stations; }
        }

        public ObservableCollection<Scenario> Scenarios
        {
            get { return _scenarios; }
        }

        public ObservableCollection<PagingZone> Zones
        {
            get { return _zones; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a scenario with the next free number, below the others in priority
        /// </summary>
        public Scenario CreateScenario()
        {
            // The new priority is one past the highest, capped at MAX_PRIORITY; priorities 1, 2
            // and 5 give 6. Once the cap is reached, new scenarios share MAX_PRIORITY.
            uint priority = _scenarios.Count == 0 ? Scenario.MIN_PRIORITY : System.Math.Min(Scenario.MAX_PRIORITY, _scenarios.Max(s => s.Priority) + 1);
            MSG.PagingScenario message = null;
            _configManager.Write(db => { message = db.CreatePagingScenario(priority); return message.sql; });
            // message is set only inside the write callback; if it stays null, no scenario is
            // added.
            if (message == null)
                return null;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "CreateScenario", message.name, "Number " + message.number);
            Scenario scenario = new Scenario(_configManager, message);
            _scenarios.Add(scenario);
            UpdateStatus();
            return scenario;
        }

        /// <summary>
        /// Deletes a scenario, taking it from the stations that have it
        /// </summary>
        public void DeleteScenario(Scenario scenario)
        {
            if (scenario == null || !_scenarios.Contains(scenario) || !scenario.CanDelete)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "DeleteScenario", scenario.Name, "");
            // Stations drop the scenario before its row is deleted and before it leaves the list,
            // so no station still holds it when UpdateStatus runs.
            foreach (PagingStation station in _stations.Where(s => s.Scenarios.Contains(scenario)))
                station.ForgetScenario(scenario);
            _configManager.Write(db => db.DeletePagingScenario(scenario.Message));
            _scenarios.Remove(scenario);
            scenario.Delete();
            UpdateStatus();
        }

        #endregion

        #region Internal Methods

        internal bool CanAddStation
        {
            get { return _stations.Count < MAX_STATIONS; }
        }

        /// <summary>
        /// Registers the station of a station block: the one read with the block, or a new one on the next free paging bus
        /// </summary>
        internal PagingStation AddStation(BlockPagingSource block)
        {
            MSG.PagingSource message = block.Message.pagingSource;
            // A block read from a file carries its station; only a new block gets one created
            // here.
            if (message == null)
            {
                MSG.PagingSource request = new MSG.PagingSource();
                // The lowest free bus counting from 1; with buses 1, 2 and 4 taken this gives 3.
                request.pagingBusIndex = nextBusIndex();
                // A missing parameter is sent as ID 0.
                request.scenarioIndexParameterId = parameterID(block.BlockPSParameters[BlockPagingSource.SCENARIO_INDEX]);
                request.activatedParameterId = parameterID(block.BlockPSParameters[BlockPagingSource.TALK_INDEX]);
                _configManager.Write(db => { message = db.CreatePagingStation(request); return message.sql; });
                if (message == null)
                {
                    /* Read without its station row: keep the block usable in memory. */
                    request.name = block.Name;
                    message = request;
                }
                // Stored on the block so that a later AddStation for it takes the read branch
                // instead of creating another row.
                block.Message.pagingSource = message;
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddStation", message.name, "Bus " + message.pagingBusIndex);
            }
            PagingStation station = new PagingStation(_configManager, block, message);
            _stations.Add(station);
            UpdateStatus();
            return station;
        }

        internal void RemoveStation(PagingStation station)
        {
            if (!_stations.Contains(station))
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveStation", station.Name, "");
            _configManager.Write(db => db.DeletePagingStation(station.Message));
            _stations.Remove(station);
            station.Delete();
            UpdateStatus();
        }

        /// <summary>
        /// Registers the zone of a zone block: the one read with the block, or a new one
        /// </summary>
        internal PagingZone AddZone(Block block, Parameter activeParameter, Parameter pageSourceParameter, string name)
        {
            MSG.PagingZone message = block.Message.pagingZone;
            if (message == null)
            {
                MSG.PagingZone request = new MSG.PagingZone();
                request.activeParameterId = parameterID(activeParameter);
                request.pageIndexParameterId = parameterID(pageSourceParameter);
                // A null name is left unset on the request. The block's name is used only when the
                // write returns nothing.
                if (name != null)
                    request.name = name;
                _configManager.Write(db => { message = db.CreatePagingZone(request); return message.sql; });
                if (message == null)
                {
                    request.name = name ?? block.Name;
                    message = request;
                }
                block.Message.pagingZone = message;
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddZone", message.name, block.Name);
            }
            PagingZone zone = new PagingZone(_configManager, block, message, activeParameter, pageSourceParameter);
            _zones.Add(zone);
            UpdateStatus();
            return zone;
        }

        internal void RemoveZone(PagingZone zone)
        {
            if (!_zones.Contains(zone))
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveZone", zone.Name, "");
            _configManager.Write(db => db.DeletePagingZone(zone.Message));
            // Scenarios forget the zone before it leaves _zones, so no status counts it
            // afterwards.
            foreach (Scenario scenario in _scenarios)
                scenario.ForgetZone(zone);
            _zones.Remove(zone);
            zone.Delete();
            UpdateStatus();
        }

        /// <summary>
        /// Keeps the scenarios and the station-scenario pairs of a file being read until its blocks are all there
        /// </summary>
        internal void Read(ArrayList scenarios, ArrayList stationScenarios)
        {
            // Only stored here. Scenario zones and station pairs are looked up by ID in _zones and
            // _stations, so ReadComplete must follow the AddZone and AddStation calls for the
            // file's blocks.
            _readScenarios = scenarios;
            _readStationScenarios = stationScenarios;
        }

        /// <summary>
        /// Builds the scenarios read from the file, with their zones, and gives the stations theirs
        /// </summary>
        internal void ReadComplete()
        {
            if (_readScenarios != null)
            {
                // ToDictionary throws on a repeated PagingZoneID, so zone IDs must be unique at
                // this point.
                Dictionary<uint, PagingZone> zones = _zones.ToDictionary(z => z.PagingZoneID);
                foreach (MSG.PagingScenario message in _readScenarios.OfType<MSG.PagingScenario>())
                {
                    Scenario scenario = new Scenario(_configManager, message);
                    foreach (uint zoneID in message.pagingZoneIds)
                    {
                        PagingZone zone;
                        // Zone IDs with no registered zone are skipped.
                        if (zones.TryGetValue(zoneID, out zone))
                            scenario.ReadZone(zone);
                    }
                    _scenarios.Add(scenario);
                }
            }
            if (_readStationScenarios != null)
            {
                // pair[0] is a station ID and pair[1] a scenario ID. A pair whose station or
                // scenario is not found is dropped.
                foreach (uint[] pair in _readStationScenarios.OfType<uint[]>())
                {
                    PagingStation station = _stations.FirstOrDefault(s => s.PagingStationID == pair[0]);
                    Scenario scenario = _scenarios.FirstOrDefault(s => s.ScenarioID == pair[1]);
                    if (station != null && scenario != null)
                        station.ReadScenario(scenario);
                }
            }
            // Cleared so that a second ReadComplete adds no copies of the scenarios just built.
            _readScenarios = null;
            _readStationScenarios = null;
            UpdateStatus();
        }

        /// <summary>
        /// Drops everything when the configuration closes
        /// </summary>
        internal void Clear()
        {
            // Only the in-memory lists are dropped; nothing is written to the database.
            _readScenarios = null;
            _readStationScenarios = null;
            _stations.Clear();
            _scenarios.Clear();
            _zones.Clear();
        }

        /// <summary>
        /// Works out what each scenario and station shows from the zones being paged: a scenario is ready while none of
        /// its zones is paged, busy while all are and in caution between; a station shows that for its selected scenario,
        /// leaving out the zones it pages itself, and talks while its Talk parameter is on, overridden while other stations
        /// hold zones it talks to
        /// </summary>
        internal void UpdateStatus()
        {
            foreach (Scenario scenario in _scenarios)
            {
                // The second value is false while any talking station has this scenario selected.
                bool talkedOn = _stations.Any(s => s.IsTalking && s.SelectedScenario == scenario);
                scenario.SetStatus(statusOf(scenario, null), !talkedOn);
            }
            foreach (PagingStation station in _stations)
            {
                // The status stays None when the station has no scenario selected.
                PagingStationStatus status = PagingStationStatus.None;
                Scenario selected = station.SelectedScenario;
                if (selected != null)
                {
                    switch (statusOf(selected, station))
                    {
                        case ScenarioStatus.Busy:
                            status = PagingStationStatus.Busy;
                            break;
                        case ScenarioStatus.Caution:
                            status = PagingStationStatus.Caution;
                            break;
                        default:
                            status = PagingStationStatus.Ready;
                            break;
                    }
                }
                if (station.IsTalking)
                    status |= status == PagingStationStatus.Ready || status == PagingStationStatus.None ? PagingStationStatus.Talk : PagingStationStatus.Override;
                station.SetStatus(status);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A station's own paging is left out of both counts: zones that are active with the
        /// station's bus as their page source. Example: four zones, two active from other buses and
        /// one from the station's bus, give paged 2 and total 3, so Caution. With only its own zone
        /// active, paged is 0 and it shows Ready. A scenario with no zones is Ready.
        /// </summary>
        private static ScenarioStatus statusOf(Scenario scenario, PagingStation station)
        {
            int paged = scenario.Zones.Count(z => z.IsActive && (station == null || z.PageSourceIndex != station.BusIndex));
            if (paged == 0)
                return ScenarioStatus.Ready;
            int total = scenario.Zones.Count(z => station == null || !(z.IsActive && z.PageSourceIndex == station.BusIndex));
            return paged == total ? ScenarioStatus.Busy : ScenarioStatus.Caution;
        }

        private uint nextBusIndex()
        {
            uint index = 1;
            // With n stations the result is at most n + 1. AddStation does not check
            // CanAddStation, so callers do.
            while (_stations.Any(s => s.BusIndex == index))
                index++;
            return index;
        }

        private static uint parameterID(Parameter parameter)
        {
            return parameter == null ? 0 : parameter.Message.parameterId;
        }

        #endregion
    }
}
