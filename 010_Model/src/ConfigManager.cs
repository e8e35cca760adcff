/*
 * Holds the configuration in memory, backed by a temporary working copy of a configuration file.
 * New and Open first close any current configuration, then make a fresh working file, put a new
 * DBManager on it and call readConfig. readConfig subscribes handlers so that DBManager's
 * BeginRead feeds settings, devices, blocks, wires, links, presets and paging back into the model,
 * with the partial read and clear methods filled in by other parts of the class. After the read,
 * each edit goes through Write, which runs a DBManager update, passes its SQL to sendToHost and
 * sets IsDirty. Save commits the working file and copies it over Filename, and closeConfig clears
 * the model and deletes the working file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elsalix.Rooster.Data;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Root of the model: the configuration in memory, kept in a working copy of its configuration file
    /// </summary>
    public partial class ConfigManager : ObservableObject, IDisposable
    {
        #region Constants

        /// <summary>
        /// COMPONENT and CLASSNAME name this class in the Logger entries and ElsalixExceptions it
        /// creates.
        /// </summary>
        private const string COMPONENT = "Model";
        private const string CLASSNAME = "ConfigManager";
        /// <summary>
        /// InitializeLogging puts this log file in the user's temp folder.
        /// </summary>
        private const string LOG_FILE = "Halogen.log";

        /* The configuration file version this program writes; older files are upgraded by DBManager.UpdateConfig. */
        private static readonly ElsalixVersion CONFIG_VERSION = new ElsalixVersion(1, 0, 1, 0);
        /// <summary>
        /// Every DBManager gets this value together with CONFIG_VERSION, and ApplicationVersion
        /// returns it.
        /// </summary>
        private static readonly ElsalixVersion APPLICATION_VERSION = new ElsalixVersion(1, 0, 0, 0);

        #endregion

        #region Public Delegates

        /// <summary>
        /// Subscribers get the exceptions passed to RaiseException; with no subscriber they are
        /// dropped.
        /// </summary>
        public delegate void ExceptionHandler(ElsalixException exception);
        public event ExceptionHandler OnException;

        public delegate void DisconnectHandler(DisconnectCause cause);
        public event DisconnectHandler OnDisconnect;

        #endregion

        #region Private Members

        /// <summary>
        /// Null while no configuration is open, and Write does nothing then.
        /// </summary>
        private DBManager _dbManager;
        /// <summary>
        /// Temp path of the working copy, or null when closed; closeConfig deletes the file.
        /// </summary>
        private string _workingFile;
        private string _filename = string.Empty;
        private bool _isDirty;
        /// <summary>
        /// True only while BeginRead runs, so Write does not echo the file's own contents back into
        /// it or to the HAL.
        /// </summary>
        private bool _isReading;
        /// <summary>
        /// Reset at the start of each read and set by dbManager_OnError; only the last error
        /// reported is kept.
        /// </summary>
        private ElsalixException _readError;
        private Notes _notes;
        private uint _bootBehavior;
        private uint _meterPeakHold;
        private LOAD_STATUS _loadStatus = LOAD_STATUS.Done;
        private LOAD_TYPE _loadType = LOAD_TYPE.None;
        private ConfigFileStatus _configFileState = ConfigFileStatus.None;
        private ConnectionStatus _connectionState = ConnectionStatus.DisconnectPressed;
        private Host _host;
        private Device _configuredHost;
        /// <summary>
        /// Ports are keyed by PortID, so a later port with the same ID replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<uint, DevicePort> _devicePorts = new Dictionary<uint, DevicePort>();

        #endregion

        #region Constructor

        public ConfigManager()
            : base(false)
        {
            // Notes starts with empty text, so it is never null before a file has been read.
            _notes = new Notes(this, string.Empty);
        }

        public static void InitializeLogging()
        {
            // Static, so it can be called before any ConfigManager exists.
            Logger.open(Path.Combine(Path.GetTempPath(), LOG_FILE), true, ElsalixException.Severity.Info, 1000);
        }

        #endregion

        #region Public Properties

        public ElsalixVersion ApplicationVersion
        {
            get { return APPLICATION_VERSION; }
        }

        /// <summary>
        /// The file the configuration was opened from or last saved to; empty for a new configuration
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            // Raises PropertyChanged even when the name is the same.
            private set { _filename = value; RaisePropertyChanged("Filename"); }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            private set
            {
                // Notifies only on a real change, unlike Filename.
                if (_isDirty != value)
                {
                    _isDirty = value;
                    RaisePropertyChanged("IsDirty");
                }
            }
        }

        public Notes Notes
        {
            get { return _notes; }
        }

        public uint BootBehavior
        {
            get { return _bootBehavior; }
            set
            {
                // Settings read from a file bypass this setter (dbManager_OnReadConfig sets the
                // field), so loading does not write them back; readConfig raises the notification
                // afterwards.
                if (_bootBehavior != value)
                {
                    _bootBehavior = value;
                    // Write skips the update while no file is open, but the field still changes
                    // and is still notified.
                    Write(db => db.UpdateBootBehavior(value));
                    RaisePropertyChanged("BootBehavior");
                }
            }
        }

        public uint MeterPeakHold
        {
            get { return _meterPeakHold; }
            set
            {
                if (_meterPeakHold != value)
                {
                    // Same pattern as BootBehavior: the value is stored, written through Write,
                    // then notified.
                    _meterPeakHold = value;
                    Write(db => db.UpdateMeterPeakHold(value));
                    RaisePropertyChanged("MeterPeakHold");
                }
            }
        }

        public LOAD_STATUS LoadStatus
        {
            get { return _loadStatus; }
            private set { _loadStatus = value; RaisePropertyChanged("LoadStatus"); }
        }

        public LOAD_TYPE LoadType
        {
            get { return _loadType; }
            private set { _loadType = value; RaisePropertyChanged("LoadType"); }
        }

        public ConfigFileStatus ConfigFileState
        {
            get { return _configFileState; }
            private set { _configFileState = value; RaisePropertyChanged("ConfigFileState"); }
        }

        public ConnectionStatus ConnectionState
        {
            get { return _connectionState; }
            private set { _connectionState = value; RaisePropertyChanged("ConnectionState"); }
        }

        /// <summary>
        /// The HAL this program is connected to; null while offline
        /// </summary>
        public Host Host
        {
            get { return _host; }
            private set { _host = value; RaisePropertyChanged("Host"); }
        }

        /// <summary>
        /// The host device of the configuration, with the devices on its ports
        /// </summary>
        public Device ConfiguredHost
        {
            get { return _configuredHost; }
            private set { _configuredHost = value; RaisePropertyChanged("ConfiguredHost"); }
        }

        /// <summary>
        /// How many expansion devices the configuration holds
        /// </summary>
        public int InputExpCount
        {
            get
            {
                // Counts every stored port whose DevicePortTypeID is 3 and whose parent device's
                // ModelID lies from 401 through 404; for example, one such port on a device with
                // ModelID 402 counts 1, the same port type on ModelID 405 counts 0.
                int count = 0;
                foreach (DevicePort port in _devicePorts.Values)
                {
                    /* An expansion's own expansion port: held from the time the expansion is built, before it is set on its port */
                    if (port.DevicePortTypeID == 3 && port.ParentDevice.ModelID >= 401 && port.ParentDevice.ModelID <= 404)
                        count++;
                }
                return count;
            }
        }

        #endregion

        #region Configuration File

        /// <summary>
        /// Starts a new configuration with a host of the given model
        /// </summary>
        public void New(uint modelID)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "New", "", "Model " + modelID);
            // LoadType is set before closeConfig, so listeners already see a New load while the
            // old configuration is cleared.
            LoadType = LOAD_TYPE.New;
            // Closing first deletes the previous working file and empties the device ports before
            // the new host is read.
            closeConfig();
            _workingFile = newWorkingFile();
            _dbManager = newDBManager();
            _dbManager.New(string.Empty, _workingFile, modelID, true);
            // The read fills the model from the fresh file; its result is not used here.
            readConfig();
            // A new configuration has no file of its own, so Save needs SaveAs to set Filename
            // first.
            Filename = string.Empty;
            IsDirty = false;
            ConfigFileState = ConfigFileStatus.AppOpen;
            LoadStatus = LOAD_STATUS.Done;
        }

        /// <summary>
        /// Opens a configuration file; an older file is upgraded in place only when forced
        /// </summary>
        public ConfigFileReturn Open(string filename, bool force)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Open", "", filename);
            // Any result other than NoErrors or VersionTooLow is returned before anything is
            // closed, so the current configuration stays open.
            ConfigFileReturn result = checkConfigFile(filename);

            if (result == ConfigFileReturn.VersionTooLow)
            {
                // An older file is only upgraded when the caller forces it; otherwise
                // VersionTooLow goes back, so the caller can offer Backup first.
                if (!force)
                    return result;
                // The upgrade rewrites the file at filename itself, before it is copied, and a
                // failed upgrade throws instead of returning a code.
                if (!newDBManager().UpdateConfig(filename))
                    throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Open", "Update of " + filename + " failed", ElsalixException.Cause.ConfigUpdateFailed);
            }
            else if (result != ConfigFileReturn.NoErrors)
            {
                return result;
            }

            LoadType = LOAD_TYPE.Open;
            LoadStatus = LOAD_STATUS.OpeningDatabase;
            // openWorkingFile closes the current configuration first, so after a failed load
            // nothing is open.
            if (!openWorkingFile(filename, working => File.Copy(filename, working, true)))
            {
                LoadStatus = LOAD_STATUS.UnableToLoad;
                return ConfigFileReturn.ConfigReturn_InvalidRoosterConfiguration;
            }

            LoadStatus = LOAD_STATUS.Done;
            return ConfigFileReturn.NoErrors;
        }

        public ElsalixVersion ReadConfigVersion(string filename)
        {
            // Uses a new DBManager, not the open one, so it can be called whether or not a
            // configuration is loaded.
            return newDBManager().ReadCfgVersion(filename);
        }

        /// <summary>
        /// Copies a configuration file beside itself before it is upgraded
        /// </summary>
        public bool Backup(string filename, ref string backupFilename)
        {
            // The backup sits in the same folder as the file: for "show.cfg" it is "show_"
            // followed by the file's version text, "_backup.cfg"; an existing backup of that name
            // is overwritten.
            backupFilename = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filename)),
                Path.GetFileNameWithoutExtension(filename) + "_" + ReadConfigVersion(filename) + "_backup" + Path.GetExtension(filename));
            try
            {
                File.Copy(filename, backupFilename, true);
                return true;
            }
            catch (Exception e)
            {
                // Any copy failure is logged as a warning and reported as false, not thrown.
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "Backup", e));
                return false;
            }
        }

        public void Save()
        {
            LoadType = LOAD_TYPE.Save;
            LoadStatus = LOAD_STATUS.Saving;
            // Changes are committed to the working file before the copy, so the copy holds them.
            _dbManager.CommitChanges();
            File.Copy(_workingFile, _filename, true);
            // IsDirty is cleared only after the copy; if the copy throws, the configuration stays
            // dirty and LoadStatus stays Saving.
            IsDirty = false;
            LoadStatus = LOAD_STATUS.Done;
        }

        public void SaveAs(string filename, bool overwrite)
        {
            // The existence check runs before Filename changes, so a refused SaveAs leaves the
            // name untouched.
            if (File.Exists(filename) && !overwrite)
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "SaveAs", filename + " exists", ElsalixException.Cause.ErrorSavingFile);
            // Filename is set before Save, so it keeps the new name even if the save then fails.
            Filename = filename;
            Save();
        }

        public void Dispose()
        {
            // Disconnecting comes before closeConfig, which then drops the model and deletes the
            // working file.
            Disconnect(DisconnectCause.UserRequested);
            closeConfig();
        }

        #endregion

        #region Model Access

        internal DBManager DB
        {
            get { return _dbManager; }
        }

        /// <summary>
        /// Runs a change against the working file and marks the configuration changed
        /// </summary>
        internal void Write(Func<DBManager, string> change)
        {
            // No DBManager means no open file; while reading, the model is being built from the
            // file and must not write it back.
            if (_dbManager == null || _isReading)
                return;
            // The change both updates the working file through DBManager and returns SQL text,
            // which is passed on to the host.
            string sql = change(_dbManager);
            sendToHost(sql);
            // The configuration is marked changed whether or not a host receives the SQL.
            IsDirty = true;
        }

        /// <summary>
        /// While connected, the HAL keeps its copy of the configuration in step with the SQL of each change
        /// </summary>
        partial void sendToHost(string sql);

        internal void RaiseException(ElsalixException exception)
        {
            // Copying the event to a local keeps a handler removed on another thread from leaving
            // null between the check and the call.
            ExceptionHandler handler = OnException;
            if (handler != null)
                handler(exception);
        }

        internal IEnumerable<DevicePort> DevicePorts
        {
            // A live view of the dictionary values, not a copy.
            get { return _devicePorts.Values; }
        }

        internal void AddDevice(Device device)
        {
            // Each port of the device is registered by its PortID, so later devices read from the
            // file can find the port they are attached to.
            foreach (DevicePort port in device.DevicePorts)
                _devicePorts[port.PortID] = port;
            // InputExpCount is computed from the ports, so its binding must be told that it may
            // have changed.
            RaisePropertyChanged("InputExpCount");
        }

        internal void RemoveDevice(Device device)
        {
            // Removal is by port ID only, so it also removes an entry that another device's port
            // with the same ID had replaced.
            foreach (DevicePort port in device.DevicePorts)
                _devicePorts.Remove(port.PortID);
            RaisePropertyChanged("InputExpCount");
        }

        internal Device BuildDevice(MSG.Device message)
        {
            Device device = Device.Create(this, message);
            AddDevice(device);
            return device;
        }

        #endregion

        #region Private Methods

        private static DBManager newDBManager()
        {
            // The program's base directory is passed to every DBManager this class creates.
            return new DBManager(CONFIG_VERSION, APPLICATION_VERSION, AppDomain.CurrentDomain.BaseDirectory);
        }

        private static string newWorkingFile()
        {
            // The "N" format gives 32 hex digits with no dashes, so each call names a new file
            // such as "Halogen.<32 hex digits>.cfg" in the temp folder.
            return Path.Combine(Path.GetTempPath(), "Halogen." + Guid.NewGuid().ToString("N") + ".cfg");
        }

        /// <summary>
        /// Makes the configuration from a working file that fill writes; false (closed) when it cannot be read
        /// </summary>
        private bool openWorkingFile(string filename, Action<string> fill)
        {
            // The old configuration is closed before fill runs, so its working file is deleted
            // first.
            closeConfig();
            _workingFile = newWorkingFile();
            fill(_workingFile);
            _dbManager = newDBManager();
            _dbManager.Open(_workingFile);
            if (!readConfig())
            {
                // Closing again deletes the half-read working file and resets the model; Filename
                // and ConfigFileState keep their earlier values.
                closeConfig();
                return false;
            }
            Filename = filename;
            IsDirty = false;
            ConfigFileState = ConfigFileStatus.Loaded;
            return true;
        }

        private ConfigFileReturn checkConfigFile(string filename)
        {
            // A missing file counts as not a configuration rather than as an exception.
            if (!File.Exists(filename))
                return ConfigFileReturn.ConfigReturn_NotARoosterConfiguration;

            switch (newDBManager().ValidateConfigFile(filename))
            {
                case ConfigFileReturn.File_Valid:
                    return ConfigFileReturn.NoErrors;
                case ConfigFileReturn.No_Routing_Data:
                    /* Not compiled yet: DBManager stops before it compares the version. */
                    ElsalixVersion version = ReadConfigVersion(filename);
                    if (CONFIG_VERSION < version)
                        return ConfigFileReturn.ConfigReturn_TheCodeVersionIsNewer;
                    return version < CONFIG_VERSION ? ConfigFileReturn.VersionTooLow : ConfigFileReturn.NoErrors;
                case ConfigFileReturn.File_Old:
                    return ConfigFileReturn.VersionTooLow;
                case ConfigFileReturn.File_New:
                    return ConfigFileReturn.ConfigReturn_TheCodeVersionIsNewer;
                // Any other validation result is treated as not a configuration.
                default:
                    return ConfigFileReturn.ConfigReturn_NotARoosterConfiguration;
            }
        }

        /// <summary>
        /// Builds the model from what DBManager reads out of the working file
        /// </summary>
        private bool readConfig()
        {
            _readError = null;
            _isReading = true;
            // Each read runs against a DBManager created just before it, so the handlers are not
            // added twice to the same manager.
            _dbManager.OnReadConfig += dbManager_OnReadConfig;
            _dbManager.OnReadDevice += dbManager_OnReadDevice;
            _dbManager.OnReadBlock += dbManager_OnReadBlock;
            _dbManager.OnReadWire += dbManager_OnReadWire;
            _dbManager.OnReadLinks += links => readLinks(links);
            _dbManager.OnReadPresetGroups += presetGroups => readPresetGroups(presetGroups);
            _dbManager.OnReadPresets += presets => readPresets(presets);
            _dbManager.OnReadPagingData += (scenarios, stationScenarios) => readPagingData(scenarios, stationScenarios);
            _dbManager.OnError += dbManager_OnError;
            try
            {
                LoadStatus = LOAD_STATUS.CreatingDevices;
                // BeginRead raises the handlers above as it reads, with devices before blocks, as
                // dbManager_OnReadBlock relies on.
                _dbManager.BeginRead();
            }
            finally
            {
                // The finally block ends read mode even when BeginRead throws, so later Write
                // calls still work.
                _isReading = false;
            }
            // After a reported error none of the completion steps run, and the caller closes the
            // configuration.
            if (_readError != null)
                return false;

            // The settings were stored straight into their fields during the read, so their
            // bindings are notified here.
            RaisePropertyChanged("Notes");
            RaisePropertyChanged("BootBehavior");
            RaisePropertyChanged("MeterPeakHold");
            // Presets are completed before paging; readCompletePaging also updates the distributed
            // program manager.
            readCompletePresets();
            readCompletePaging();
            RaisePropertyChanged("InputExpCount");
            // dbManager_OnReadBlock raises the ConfiguredHost notification when the first block is
            // read; with no blocks it is raised here.
            if (_blocks.Count == 0)
                ConfiguredHost = _configuredHost;
            // The DSP properties are read last, once the blocks are in place.
            DSPManager.Read(_dbManager.ReadDSPProperties());
            return true;
        }

        private void dbManager_OnReadConfig(string notes, uint maintainWorkingValues, uint meterPeakHold)
        {
            _notes = new Notes(this, notes);
            // The file's maintainWorkingValues value is what BootBehavior returns.
            _bootBehavior = maintainWorkingValues;
            _meterPeakHold = meterPeakHold;
        }

        private void dbManager_OnReadDevice(MSG.Device message)
        {
            // The host is built straight away, and its ports are registered for the devices read
            // after it.
            if (message.isHost)
            {
                _configuredHost = BuildDevice(message);
            }
            else
            {
                DevicePort port;
                // A device is built only if its port is already registered; otherwise the message
                // is skipped and no device is made.
                if (_devicePorts.TryGetValue(message.portId, out port))
                    port.SetConfiguredDevice(BuildDevice(message));
            }
        }

        /// <summary>
        /// The links, presets, preset selectors and paging of a file being read, and the end of the read, for the parts
        /// of the model that keep them (links and presets; paging, room combining and the program bus); clear* lets them drop
        /// what they hold when the configuration closes
        /// </summary>
        partial void readLinks(System.Collections.ArrayList links);
        partial void readPresetGroups(System.Collections.ArrayList presetGroups);
        partial void readPresets(System.Collections.ArrayList presets);
        partial void readPagingData(System.Collections.ArrayList scenarios, System.Collections.ArrayList stationScenarios);
        partial void readCompletePresets();
        partial void readCompletePaging();
        partial void clearPresets();
        partial void clearPaging();

        private void dbManager_OnError(ElsalixException exception)
        {
            // Only stored here; readConfig checks it once BeginRead returns.
            _readError = exception;
        }

        private void closeConfig()
        {
            // Only an open or loaded configuration becomes AppClosed; the None state stays as it
            // is.
            if (ConfigFileState == ConfigFileStatus.AppOpen || ConfigFileState == ConfigFileStatus.Loaded)
                ConfigFileState = ConfigFileStatus.AppClosed;
            // The presets, paging and processing parts are cleared before the device ports and
            // host they refer to.
            clearPresets();
            clearPaging();
            clearProcessing();
            _devicePorts.Clear();
            _configuredHost = null;
            if (_dbManager != null)
            {
                // The DBManager is closed before its working file is deleted.
                _dbManager.Close();
                _dbManager = null;
            }
            if (_workingFile != null)
            {
                try
                {
                    File.Delete(_workingFile);
                }
                catch (IOException e)
                {
                    // An IOException on delete is only logged, so closing goes on and the path is
                    // still cleared.
                    Logger.log(new ElsalixException(ElsalixException.Severity.MINOR, COMPONENT, CLASSNAME, "closeConfig", e));
                }
                _workingFile = null;
            }
        }

        #endregion
    }
}
