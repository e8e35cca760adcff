/*
 * Models a paging scenario: a named set of paging zones with a priority and a dial number, each
 * change written back to the stored scenario through the configuration manager. Priority is
 * clamped to 1..255, while numbers outside 1..999 or held by another scenario are refused. Both
 * setters raise a change notice even when nothing is stored. Adding or removing a zone writes
 * first, then changes the list, then asks the paging manager to update status. Status and
 * CanDelete change only through SetStatus.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A paging scenario: the zones a station pages when it talks on it, with its priority and the number dialled for it
    /// </summary>
    public class Scenario : ObservableRenamable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "Scenario";

        internal const uint MIN_PRIORITY = 1;
        internal const uint MAX_PRIORITY = 255;
        internal const uint MIN_NUMBER = 1;
        internal const uint MAX_NUMBER = 999;

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly ObservableCollection<PagingZone> _zones = new ObservableCollection<PagingZone>();
        /// <summary>
        /// A new scenario starts Ready and deletable until SetStatus gives other values.
        /// </summary>
        private ScenarioStatus _status = ScenarioStatus.Ready;
        private bool _canDelete = true;

        #endregion

        #region Constructor

        internal Scenario(ConfigManager configManager, MSG.PagingScenario message)
            : base(false)
        {
            _configManager = configManager;
            Message = message;
            base.Name = message.name;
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
                    write();
                }
            }
        }

        /// <summary>
        /// The scenario's priority, 1 and up
        /// </summary>
        public uint Priority
        {
            get { return Message.priority; }
            set
            {
                // Out-of-range values are clamped, not refused: 0 becomes 1 and 300 becomes 255.
                uint priority = System.Math.Max(MIN_PRIORITY, System.Math.Min(MAX_PRIORITY, value));
                if (Message.priority != priority)
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Priority", Name, priority.ToString());
                    Message.priority = priority;
                    write();
                }
                // Raised even when the stored priority did not change, so a view showing a clamped
                // or repeated value reads the stored one back.
                RaisePropertyChanged("Priority");
            }
        }

        /// <summary>
        /// The number dialled for the scenario; no two scenarios share one
        /// </summary>
        public uint Number
        {
            get { return Message.number; }
            set
            {
                // A refused value leaves the number as it was: 0, 1000, or a number another
                // scenario holds changes nothing.
                if (value != Message.number && value >= MIN_NUMBER && value <= MAX_NUMBER && !numberTaken(value))
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Number", Name, value.ToString());
                    Message.number = value;
                    write();
                }
                // Raised in every case, so a view that set a refused number shows the kept one
                // again.
                RaisePropertyChanged("Number");
            }
        }

        public ScenarioStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// No station is talking on the scenario
        /// </summary>
        public bool CanDelete
        {
            get { return _canDelete; }
        }

        public ObservableCollection<PagingZone> Zones
        {
            get { return _zones; }
        }

        #endregion

        #region Public Methods

        public void IncrementPriority()
        {
            // At 255 the clamp in the setter keeps the priority at 255.
            Priority = Priority + 1;
        }

        public void DecrementPriority()
        {
            // Guards the lower end so the decrement never goes below 1.
            if (Priority > MIN_PRIORITY)
                Priority = Priority - 1;
        }

        /// <summary>
        /// Moves to the next number above that no other scenario has
        /// </summary>
        public void IncrementNumber()
        {
            uint number = Number + 1;
            // Skips numbers held by others: at 5 with 6 and 7 taken, the number becomes 8. If
            // every number up to 999 is taken, nothing changes.
            while (number <= MAX_NUMBER && numberTaken(number))
                number++;
            if (number <= MAX_NUMBER)
                Number = number;
        }

        /// <summary>
        /// Moves to the next number below that no other scenario has
        /// </summary>
        public void DecrementNumber()
        {
            uint number = Number - 1;
            // The search stops at 0 because 0 is below MIN_NUMBER, so at 1 the number stays 1.
            while (number >= MIN_NUMBER && numberTaken(number))
                number--;
            if (number >= MIN_NUMBER)
                Number = number;
        }

        public void AddZone(PagingZone zone)
        {
            // A null or already listed zone is ignored, so nothing is written twice.
            if (zone == null || _zones.Contains(zone))
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddZone", Name, zone.Name);
            _configManager.Write(db => db.AddZoneToScenario(ScenarioID, zone.PagingZoneID));
            _zones.Add(zone);
            _configManager.PagingManager.UpdateStatus();
        }

        public void RemoveZone(PagingZone zone)
        {
            if (zone == null || !_zones.Contains(zone))
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveZone", Name, zone.Name);
            _configManager.Write(db => db.RemoveZoneFromScenario(ScenarioID, zone.PagingZoneID));
            _zones.Remove(zone);
            _configManager.PagingManager.UpdateStatus();
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            // Name uniqueness is checked across every scenario the paging manager holds, other
            // than this one.
            if (validation == NameValidation.OK && _configManager.PagingManager.Scenarios.Any(s => s != this && s.Name == name))
                validation = NameValidation.NOT_UNIQUE;
            return validation;
        }

        #endregion

        #region Internal Members

        internal MSG.PagingScenario Message { get; private set; }

        internal uint ScenarioID
        {
            get { return Message.pagingScenarioId; }
        }

        internal void SetStatus(ScenarioStatus status, bool canDelete)
        {
            // Each notice is raised only when its value actually changes.
            if (_status != status)
            {
                _status = status;
                RaisePropertyChanged("Status");
            }
            if (_canDelete != canDelete)
            {
                _canDelete = canDelete;
                RaisePropertyChanged("CanDelete");
            }
        }

        /// <summary>
        /// A zone read with the scenario, or one whose block went away (the file forgets it with the zone)
        /// </summary>
        internal void ReadZone(PagingZone zone)
        {
            if (!_zones.Contains(zone))
                _zones.Add(zone);
        }

        internal void ForgetZone(PagingZone zone)
        {
            // Unlike RemoveZone, this changes only the list: nothing is written and no status
            // update is asked for.
            _zones.Remove(zone);
        }

        internal void Delete()
        {
            RaiseObjectDeleted();
        }

        #endregion

        #region Private Methods

        private bool numberTaken(uint number)
        {
            // Compares against every other scenario in the paging manager, so the scenario's own
            // number never counts as taken.
            return _configManager.PagingManager.Scenarios.Any(s => s != this && s.Number == number);
        }

        private void write()
        {
            // Sends the whole message, so name, priority and number are stored together on each
            // change.
            _configManager.Write(db => db.UpdateScenario(Message));
        }

        #endregion
    }
}
