/*
 * Manages one SQLite configuration file: creating it from a template or from scratch, opening and
 * closing it, checking another file's stored version against the expected one, and building the
 * insert SQL for a new device. A load starts at BeginRead, which reads the Configuration row and,
 * when a host device is recorded, walks device, blocks, wires, links, preset groups, presets and
 * paging before raising OnReadComplete. Failures during a load go to OnError if anyone subscribed,
 * and are rethrown otherwise. Writes pass through ExecuteSQL, which serialises access with a mutex
 * and runs inside a single shared transaction that stays open until CommitChanges. Reads through
 * readData and readScalar take the same mutex, and Close drops the cached commands and the
 * transaction reference so a later Open starts clean.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Collections;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.Utilities;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        private const string COMPONENT = "Elsalix.Rooster.Data";
        private const string CLASSNAME = "DBManager";
        private const System.UInt32 SBR_CONFIGURED_MODEL_PERIPHERAL_INDEX = 0x00011000;

		// Database constants
		public const int MAX_DISPLAY_NAME_LENGTH = 80;
		/// <summary>
		/// Maximum name lengths exposed as constants; the shown code does not check names against
		/// them.
		/// </summary>
		public const int MAX_DEVICE_NAME_LENGTH = 80;
		public const int MAX_CONTROL_NAME_LENGTH = 80;
		public const int MAX_AUDIOPORT_NAME_LENGTH = 80;
		public const int MAX_CHANNEL_NAME_LENGTH = 80;
        public const int MAX_BLOCK_NAME_LENGTH = 80;
		/// <summary>
		/// Node names get a shorter limit than the other name kinds, which all allow 80 characters.
		/// </summary>
		public const int MAX_NODE_NAME_LENGTH = 20;
		public const int MAX_PRESET_NAME_LENGTH = 80;
		public const int MAX_LINK_NAME_LENGTH = 80;
		public const uint DICEJR_RX_STREAM0_PPTYPEID = 910;
		public const uint DICEJR_RX_STREAM1_PPTYPEID = 911;
		public const Int32 DICEJR_RX_STREAM0_PP_VALUE = 0;
		public const Int32 DICEJR_RX_STREAM1_PP_VALUE = 1;

        /// <summary>
        /// Backing delegates for the public events below. Each holds the combined invocation list
        /// and is null while nobody is subscribed, which is why every raise site checks for null
        /// first.
        /// </summary>
        private DBManager.ReadCompleteEventHandler ReadCompleteEvent;
        private DBManager.ReadConfigEventHandler ReadConfigEvent;
        private DBManager.ReadDeviceEventHandler ReadDeviceEvent;
        private DBManager.ReadBlockEventHandler ReadBlockEvent;
        private DBManager.ReadWireEventHandler ReadWireEvent;
        private DBManager.ReadLinksEventHandler ReadLinksEvent;
        private DBManager.ReadPresetsEventHandler ReadPresetsEvent;
        private DBManager.ReadPresetGroupsEventHandler ReadPresetGroupsEvent;
        private DBManager.ReadPagingDataEventHandler ReadPagingDataEvent;
        private DBManager.WriteEventHandler WriteEvent;
        private DBManager.ErrorEventHandler ErrorEvent;

        #region OnReadCompleteEventHandler
        /// <summary>
        /// Raised at the end of startReading once the configuration and any host data have been
        /// read. It is not raised when the read fails.
        /// </summary>
        public event DBManager.ReadCompleteEventHandler OnReadComplete
        {
            // Lock-free subscribe: take a snapshot of the field, build the combined delegate, and
            // swap it in only if the field still equals the snapshot. If another thread changed
            // the field in between, CompareExchange returns that newer value and the loop retries
            // with it, so no concurrent subscription is lost.
            add
            {
                ReadCompleteEventHandler readCompleteEvent = this.ReadCompleteEvent;
                ReadCompleteEventHandler readCompleteEventHandler;
                do
                {
                    readCompleteEventHandler = readCompleteEvent;
                    ReadCompleteEventHandler value2 = (DBManager.ReadCompleteEventHandler)System.Delegate.Combine(readCompleteEventHandler, value);
                    // CompareExchange returns the value the field held before the call. Equality
                    // with the snapshot means the swap took effect.
                    readCompleteEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadCompleteEventHandler>(ref this.ReadCompleteEvent, value2, readCompleteEventHandler);
                }
                while ((object)readCompleteEvent != (object)readCompleteEventHandler);
            }
            // Same compare-and-swap retry as add, using Delegate.Remove. Removing a handler that
            // was never added leaves the list unchanged.
            remove
            {
                ReadCompleteEventHandler readCompleteEvent = this.ReadCompleteEvent;
                ReadCompleteEventHandler readCompleteEventHandler;
                do
                {
                    readCompleteEventHandler = readCompleteEvent;
                    ReadCompleteEventHandler value2 = (DBManager.ReadCompleteEventHandler)System.Delegate.Remove(readCompleteEventHandler, value);
                    readCompleteEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadCompleteEventHandler>(ref this.ReadCompleteEvent, value2, readCompleteEventHandler);
                }
                while ((object)readCompleteEvent != (object)readCompleteEventHandler);
            }
        }
        #endregion

        #region OnReadConfigEventHandler
        /// <summary>
        /// Raised by ReadConfiguration with the notes, the boot-behaviour flag and the meter
        /// peak-hold value from the first Configuration row. Add and remove use the same retry loop
        /// as OnReadComplete.
        /// </summary>
        public event DBManager.ReadConfigEventHandler OnReadConfig
        {
            add
            {
                ReadConfigEventHandler readConfigEvent = this.ReadConfigEvent;
                ReadConfigEventHandler readConfigEventHandler;
                do
                {
                    readConfigEventHandler = readConfigEvent;
                    ReadConfigEventHandler value2 = (DBManager.ReadConfigEventHandler)System.Delegate.Combine(readConfigEventHandler, value);
                    readConfigEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadConfigEventHandler>(ref this.ReadConfigEvent, value2, readConfigEventHandler);
                }
                while ((object)readConfigEvent != (object)readConfigEventHandler);
            }
            remove
            {
                ReadConfigEventHandler readConfigEvent = this.ReadConfigEvent;
                ReadConfigEventHandler readConfigEventHandler;
                do
                {
                    readConfigEventHandler = readConfigEvent;
                    ReadConfigEventHandler value2 = (DBManager.ReadConfigEventHandler)System.Delegate.Remove(readConfigEventHandler, value);
                    readConfigEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadConfigEventHandler>(ref this.ReadConfigEvent, value2, readConfigEventHandler);
                }
                while ((object)readConfigEvent != (object)readConfigEventHandler);
            }
        }
        #endregion

        #region OnReadDeviceEventHandler
        public event DBManager.ReadDeviceEventHandler OnReadDevice
        {
            add
            {
                ReadDeviceEventHandler readDeviceEvent = this.ReadDeviceEvent;
                ReadDeviceEventHandler readDeviceEventHandler;
                do
                {
                    readDeviceEventHandler = readDeviceEvent;
                    ReadDeviceEventHandler value2 = (DBManager.ReadDeviceEventHandler)System.Delegate.Combine(readDeviceEventHandler, value);
                    readDeviceEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadDeviceEventHandler>(ref this.ReadDeviceEvent, value2, readDeviceEventHandler);
                }
                while ((object)readDeviceEvent != (object)readDeviceEventHandler);
            }
            remove
            {
                ReadDeviceEventHandler readDeviceEvent = this.ReadDeviceEvent;
                ReadDeviceEventHandler readDeviceEventHandler;
                do
                {
                    readDeviceEventHandler = readDeviceEvent;
                    ReadDeviceEventHandler value2 = (DBManager.ReadDeviceEventHandler)System.Delegate.Remove(readDeviceEventHandler, value);
                    readDeviceEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadDeviceEventHandler>(ref this.ReadDeviceEvent, value2, readDeviceEventHandler);
                }
                while ((object)readDeviceEvent != (object)readDeviceEventHandler);
            }
        }
        #endregion

        #region OnReadBlockEventHandler
        public event DBManager.ReadBlockEventHandler OnReadBlock
        {
            add
            {
                ReadBlockEventHandler readBlockEvent = this.ReadBlockEvent;
                ReadBlockEventHandler readBlockEventHandler;
                do
                {
                    readBlockEventHandler = readBlockEvent;
                    ReadBlockEventHandler value2 = (DBManager.ReadBlockEventHandler)System.Delegate.Combine(readBlockEventHandler, value);
                    readBlockEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadBlockEventHandler>(ref this.ReadBlockEvent, value2, readBlockEventHandler);
                }
                while ((object)readBlockEvent != (object)readBlockEventHandler);
            }
            remove
            {
                ReadBlockEventHandler readBlockEvent = this.ReadBlockEvent;
                ReadBlockEventHandler readBlockEventHandler;
                do
                {
                    readBlockEventHandler = readBlockEvent;
                    ReadBlockEventHandler value2 = (DBManager.ReadBlockEventHandler)System.Delegate.Remove(readBlockEventHandler, value);
                    readBlockEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadBlockEventHandler>(ref this.ReadBlockEvent, value2, readBlockEventHandler);
                }
                while ((object)readBlockEvent != (object)readBlockEventHandler);
            }
        }
        #endregion

        #region OnReadWireEventHandler
        public event DBManager.ReadWireEventHandler OnReadWire
        {
            add
            {
                ReadWireEventHandler readWireEvent = this.ReadWireEvent;
                ReadWireEventHandler readWireEventHandler;
                do
                {
                    readWireEventHandler = readWireEvent;
                    ReadWireEventHandler value2 = (DBManager.ReadWireEventHandler)System.Delegate.Combine(readWireEventHandler, value);
                    readWireEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadWireEventHandler>(ref this.ReadWireEvent, value2, readWireEventHandler);
                }
                while ((object)readWireEvent != (object)readWireEventHandler);
            }
            remove
            {
                ReadWireEventHandler readWireEvent = this.ReadWireEvent;
                ReadWireEventHandler readWireEventHandler;
                do
                {
                    readWireEventHandler = readWireEvent;
                    ReadWireEventHandler value2 = (DBManager.ReadWireEventHandler)System.Delegate.Remove(readWireEventHandler, value);
                    readWireEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadWireEventHandler>(ref this.ReadWireEvent, value2, readWireEventHandler);
                }
                while ((object)readWireEvent != (object)readWireEventHandler);
            }
        }
        #endregion

        #region OnReadLinksEventHandler
        public event DBManager.ReadLinksEventHandler OnReadLinks
        {
            add
            {
                ReadLinksEventHandler readLinksEvent = this.ReadLinksEvent;
                ReadLinksEventHandler readLinksEventHandler;
                do
                {
                    readLinksEventHandler = readLinksEvent;
                    ReadLinksEventHandler value2 = (DBManager.ReadLinksEventHandler)System.Delegate.Combine(readLinksEventHandler, value);
                    readLinksEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadLinksEventHandler>(ref this.ReadLinksEvent, value2, readLinksEventHandler);
                }
                while ((object)readLinksEvent != (object)readLinksEventHandler);
            }
            remove
            {
                ReadLinksEventHandler readLinksEvent = this.ReadLinksEvent;
                ReadLinksEventHandler readLinksEventHandler;
                do
                {
                    readLinksEventHandler = readLinksEvent;
                    ReadLinksEventHandler value2 = (DBManager.ReadLinksEventHandler)System.Delegate.Remove(readLinksEventHandler, value);
                    readLinksEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadLinksEventHandler>(ref this.ReadLinksEvent, value2, readLinksEventHandler);
                }
                while ((object)readLinksEvent != (object)readLinksEventHandler);
            }
        }
        #endregion

        #region OnReadPresetsEventHandler
        public event DBManager.ReadPresetsEventHandler OnReadPresets
        {
            add
            {
                ReadPresetsEventHandler presetsEvent = this.ReadPresetsEvent;
                ReadPresetsEventHandler presetsEventHandler;
                do
                {
                    presetsEventHandler = presetsEvent;
                    ReadPresetsEventHandler value2 = (DBManager.ReadPresetsEventHandler)System.Delegate.Combine(presetsEventHandler, value);
                    presetsEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadPresetsEventHandler>(ref this.ReadPresetsEvent, value2, presetsEventHandler);
                }
                while ((object)presetsEvent != (object)presetsEventHandler);
            }
            remove
            {
                ReadPresetsEventHandler presetsEvent = this.ReadPresetsEvent;
                ReadPresetsEventHandler presetsEventHandler;
                do
                {
                    presetsEventHandler = presetsEvent;
                    ReadPresetsEventHandler value2 = (DBManager.ReadPresetsEventHandler)System.Delegate.Remove(presetsEventHandler, value);
                    presetsEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadPresetsEventHandler>(ref this.ReadPresetsEvent, value2, presetsEventHandler);
                }
                while ((object)presetsEvent != (object)presetsEventHandler);
            }
        }
        #endregion

        #region OnReadPresetGroupsEventHandler
        public event DBManager.ReadPresetGroupsEventHandler OnReadPresetGroups
        {
            add
            {
                ReadPresetGroupsEventHandler presetGroupsEvent = this.ReadPresetGroupsEvent;
                ReadPresetGroupsEventHandler presetGroupsEventHandler;
                do
                {
                    presetGroupsEventHandler = presetGroupsEvent;
                    ReadPresetGroupsEventHandler value2 = (DBManager.ReadPresetGroupsEventHandler)System.Delegate.Combine(presetGroupsEventHandler, value);
                    presetGroupsEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadPresetGroupsEventHandler>(ref this.ReadPresetGroupsEvent, value2, presetGroupsEventHandler);
                }
                while ((object)presetGroupsEvent != (object)presetGroupsEventHandler);
            }
            remove
            {
                ReadPresetGroupsEventHandler presetGroupsEvent = this.ReadPresetGroupsEvent;
                ReadPresetGroupsEventHandler presetGroupsEventHandler;
                do
                {
                    presetGroupsEventHandler = presetGroupsEvent;
                    ReadPresetGroupsEventHandler value2 = (DBManager.ReadPresetGroupsEventHandler)System.Delegate.Remove(presetGroupsEventHandler, value);
                    presetGroupsEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadPresetGroupsEventHandler>(ref this.ReadPresetGroupsEvent, value2, presetGroupsEventHandler);
                }
                while ((object)presetGroupsEvent != (object)presetGroupsEventHandler);
            }
        }
        #endregion

        #region OnReadPagingDataEventHandler
        public event DBManager.ReadPagingDataEventHandler OnReadPagingData
        {
            add
            {
                ReadPagingDataEventHandler readPagingDataEvent = this.ReadPagingDataEvent;
                ReadPagingDataEventHandler readPagingDataEventHandler;
                do
                {
                    readPagingDataEventHandler = readPagingDataEvent;
                    ReadPagingDataEventHandler value2 = (DBManager.ReadPagingDataEventHandler)System.Delegate.Combine(readPagingDataEventHandler, value);
                    readPagingDataEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadPagingDataEventHandler>(ref this.ReadPagingDataEvent, value2, readPagingDataEventHandler);
                }
                while ((object)readPagingDataEvent != (object)readPagingDataEventHandler);
            }
            remove
            {
                ReadPagingDataEventHandler readPagingDataEvent = this.ReadPagingDataEvent;
                ReadPagingDataEventHandler readPagingDataEventHandler;
                do
                {
                    readPagingDataEventHandler = readPagingDataEvent;
                    ReadPagingDataEventHandler value2 = (DBManager.ReadPagingDataEventHandler)System.Delegate.Remove(readPagingDataEventHandler, value);
                    readPagingDataEvent = System.Threading.Interlocked.CompareExchange<DBManager.ReadPagingDataEventHandler>(ref this.ReadPagingDataEvent, value2, readPagingDataEventHandler);
                }
                while ((object)readPagingDataEvent != (object)readPagingDataEventHandler);
            }
        }
        #endregion

        #region OnWriteEventHandler
        /// <summary>
        /// Raised after each statement that ExecuteSQL runs successfully, once the mutex has been
        /// released. It is not raised when no transaction could be started or when the statement
        /// throws.
        /// </summary>
        public event DBManager.WriteEventHandler OnWrite
        {
            add
            {
                WriteEventHandler writeEvent = this.WriteEvent;
                WriteEventHandler writeEventHandler;
                do
                {
                    writeEventHandler = writeEvent;
                    WriteEventHandler value2 = (DBManager.WriteEventHandler)System.Delegate.Combine(writeEventHandler, value);
                    writeEvent = System.Threading.Interlocked.CompareExchange<DBManager.WriteEventHandler>(ref this.WriteEvent, value2, writeEventHandler);
                }
                while ((object)writeEvent != (object)writeEventHandler);
            }
            remove
            {
                WriteEventHandler writeEvent = this.WriteEvent;
                WriteEventHandler writeEventHandler;
                do
                {
                    writeEventHandler = writeEvent;
                    WriteEventHandler value2 = (DBManager.WriteEventHandler)System.Delegate.Remove(writeEventHandler, value);
                    writeEvent = System.Threading.Interlocked.CompareExchange<DBManager.WriteEventHandler>(ref this.WriteEvent, value2, writeEventHandler);
                }
                while ((object)writeEvent != (object)writeEventHandler);
            }
        }
        #endregion

        #region OnErrorEventHandler
        /// <summary>
        /// Receives the ElsalixException built by startReading when loading fails. With no
        /// subscriber, startReading rethrows instead.
        /// </summary>
        public event DBManager.ErrorEventHandler OnError
        {
            add
            {
                ErrorEventHandler errorEvent = this.ErrorEvent;
                ErrorEventHandler errorEventHandler;
                do
                {
                    errorEventHandler = errorEvent;
                    ErrorEventHandler value2 = (DBManager.ErrorEventHandler)System.Delegate.Combine(errorEventHandler, value);
                    errorEvent = System.Threading.Interlocked.CompareExchange<DBManager.ErrorEventHandler>(ref this.ErrorEvent, value2, errorEventHandler);
                }
                while ((object)errorEvent != (object)errorEventHandler);
            }
            remove
            {
                ErrorEventHandler errorEvent = this.ErrorEvent;
                ErrorEventHandler errorEventHandler;
                do
                {
                    errorEventHandler = errorEvent;
                    ErrorEventHandler value2 = (DBManager.ErrorEventHandler)System.Delegate.Remove(errorEventHandler, value);
                    errorEvent = System.Threading.Interlocked.CompareExchange<DBManager.ErrorEventHandler>(ref this.ErrorEvent, value2, errorEventHandler);
                }
                while ((object)errorEvent != (object)errorEventHandler);
            }
        }
        #endregion

		/// <summary>
		/// Set by the constructor. Nothing in the shown members reads it.
		/// </summary>
		private string _applicationPath = "";
		private string _filename = "";
        /// <summary>
        /// The working connection for the loaded file. It stays null until New or Open runs, and
        /// Close leaves the object in place but closed.
        /// </summary>
        private SQLiteConnection _connection = null;
        private bool _locked = false;
        private uint _transactionID = 0;
        private ElsalixVersion _cfgVersion;
        private ElsalixVersion _appVersion;

		private ArrayList _transactionStack = new ArrayList();
        /// <summary>
        /// Shared transaction that ExecuteSQL opens on demand and CommitChanges commits. Close
        /// drops the reference without committing it.
        /// </summary>
        private SQLiteTransaction _transaction = null;

        private DBManager.DeviceIndexes _pasteIndices;
		
        /// <summary>
        /// Only stores the expected configuration and application versions and the path. No
        /// connection is opened, so New or Open must run before anything that uses _connection.
        /// </summary>
        public DBManager(ElsalixVersion cfgVersion, ElsalixVersion appVersion, string appPath)
		{
            _cfgVersion = cfgVersion;
            _appVersion = appVersion;
			_applicationPath = appPath;
		}

        /// <summary>
        /// Returns the name actually used, which can differ from filename when an existing file
        /// could not be deleted. With createNewEmpty false the file is a copy of the emptyConfig
        /// template. With createNewEmpty true an empty database is created and populated with
        /// tables and a host device of modelID.
        /// </summary>
        public string New(string emptyConfig, string filename, uint modelID, bool createNewEmpty)
		{
			string name = filename;

			// Close only closes an open connection. Dispose and nulling afterwards release the old
			// object in every case before the new one is created.
			if (null != this._connection) 
			{
				this.Close();
				this._connection.Dispose();
				this._connection = null;	
			}

            // An existing target is overwritten by deleting it. Any failure to delete, for example
            // a file in use, is swallowed.
            if (File.Exists(filename))
            {
                bool hasDeleted = false;
                try
                {
                    File.Delete(name);
                    hasDeleted = true;
                }
                catch (Exception e) { }

                // When deletion failed, a timestamped name is used instead, so the locked file is
                // left untouched.
                if (!hasDeleted)
                {
                    name = uniguify(name);
                }
                
            }
            
            // Template mode: the copy must exist before the connection opens, because otherwise
            // SQLite would simply create a new empty file at that path.
            if (!createNewEmpty)
            {
                if (File.Exists(emptyConfig))
                {
                    File.Copy(emptyConfig, name);
                }
                else
                {
                    // A missing template stops the method before any connection is opened. By this
                    // point the old target may already have been deleted.
                    throw new ElsalixException(ElsalixException.Severity.CRITITCAL, COMPONENT, CLASSNAME, "New", "Blank Config File Missing");
                }
            }
            
            // The name used here may be the uniquified one, not the filename argument.
            string connectionString = this.getConnectionString(name);
			this._connection = new SQLiteConnection(connectionString);
			this._connection.Open();

            //the original configuration is empty, we need to create the tables and other needed contents for a host device
            if (createNewEmpty)
            {
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "New", "DB", "Creating DB");

                // Table creation has to come before CreateHost, because CreateHost reads
                // DeviceType and inserts rows on this connection.
                this.CreateConfigFile();

                this.CreateHost(modelID);
            }

            // Callers should keep this value, since it is the file the connection actually points
            // to.
            return name;
	    }
		
		/// <summary>
		/// Does nothing unless the connection is open. Otherwise it closes the connection and nulls
		/// the cached commands and parameters plus the transaction reference, so they are rebuilt
		/// against the next connection.
		/// </summary>
		public void Close()
		{
            if (this._connection != null && this._connection.State == ConnectionState.Open)
			{
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Close", "", "Closing DB Manager");
                this._connection.Close();

                // Cached command objects are bound to the old connection, so they are cleared here
                // and must not be reused.
                fuParmCmd = null;
                fuParmParm = null;
                upNodeDspNodeIDCmd = null;

                syncControlCmd = null;
                syncControlParm = null;

				syncLinkCmd = null;
				syncLinkParm = null;

				syncPresetCmd = null;
				syncPresetParm = null;

                syncPresetGroupCmd = null;
                syncPresetGroupParm = null;

                fueiCmd = null;

                // The reference is dropped without a commit. Closing the connection ends the
                // transaction, and ExecuteSQL will begin a new one on the next write.
                _transaction = null;
			}
		}
		
		/// <summary>
		/// Closes any current connection, then points _connection at filename. SQLite creates the
		/// file if it does not exist, and no version check is made here.
		/// </summary>
		public void Open(string filename)
		{
			this.Close();
			string connectionString = this.getConnectionString(filename);
			this._connection = new SQLiteConnection(connectionString);
			this._connection.Open();            
		}

        public ElsalixVersion ReadAppVersion(string filename)
        {
            string connectionString = this.getConnectionString(filename);
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();

            ElsalixVersion cfgCpy = this.readAppVersion(conn);

            conn.Close();

            return cfgCpy;
        }//ReadVersion


        /// <summary>
        /// Also uses a separate connection, but unlike ReadAppVersion it lets exceptions from a
        /// missing table or an empty Configuration escape.
        /// </summary>
        public ElsalixVersion ReadCfgVersion(string filename)
        {
            string connectionString = this.getConnectionString(filename);
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();

            ElsalixVersion cfgCpy = this.readCfgVersion(conn);

            conn.Close();

            return cfgCpy;
        }//ReadVersion


        /// <summary>
        /// Checks a file on its own connection and classifies it. The result is File_Open_Error if
        /// it cannot be opened, File_Invalid if the version cannot be read, No_Routing_Data if
        /// routing data is null, and otherwise File_Old, File_New or File_Valid by comparing the
        /// stored version with _cfgVersion.
        /// </summary>
        public ConfigFileReturn ValidateConfigFile(string filename)
        {
            string connectionString = this.getConnectionString(filename);
            ConfigFileReturn msg = ConfigFileReturn.File_Valid;

            // Pending writes on the working connection are committed first, so validating the file
            // that is currently loaded sees its latest state.
            CommitChanges();
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();   
            }
            catch
            {
                // An open failure is reported before any query is attempted.
                msg = ConfigFileReturn.File_Open_Error;
                conn.Close();
            }

            // Leaves early with File_Open_Error, the only status that can be set at this point.
            if (msg != ConfigFileReturn.File_Valid)
            {
                conn.Close();
                return msg;
            }
            
            ElsalixVersion cfgCpy = null;

            try
            {
                // Reading the version first means a file without a usable Configuration row fails
                // here and is reported as File_Invalid.
                cfgCpy = this.readCfgVersion(conn);

                //just in case the data is null...
                byte[] routingData = this.readRoutData(conn);
                if (routingData == null)
                {
                    msg = ConfigFileReturn.No_Routing_Data;
                }
            }
            catch (Exception ex)
            {
                // Any exception from either read, including an empty Configuration table, maps to
                // File_Invalid. The finally block still closes the connection.
                msg = ConfigFileReturn.File_Invalid;
            }
            finally
            {
                conn.Close();
            }

            // No_Routing_Data and File_Invalid skip the version comparison.
            if (msg != ConfigFileReturn.File_Valid)
            {
                return msg;
            }
                        
            if (cfgCpy == null)
            {
                msg = ConfigFileReturn.File_Invalid;
            }
            else if (cfgCpy < _cfgVersion)
            {
                msg = ConfigFileReturn.File_Old;
            }
            else if (cfgCpy > _cfgVersion)
            {
                msg = ConfigFileReturn.File_New;
            }
            else
            {
                msg = ConfigFileReturn.File_Valid;
            }

            return msg;
        }//ValidateConfigFile


        /// <summary>
        /// Returns null when the file cannot be opened. Otherwise it returns whatever
        /// ReadDSPProperties reads through a separate connection.
        /// </summary>
        public DSP CheckDspResources(string filename)
        {
            string connectionString = this.getConnectionString(filename);
            DSP dspInfo = null;
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // This object only marks that the open succeeded. It is replaced by the result of
                // ReadDSPProperties below.
                dspInfo = new DSP();
            }
            catch
            {
                //oh well.  can't find the dsp info in the file
                conn.Close();
            }

            // A null value here means conn.Open threw.
            if (dspInfo == null)
            {
                conn.Close();
                return dspInfo;
            }

            // Exceptions from ReadDSPProperties are not caught here, and the connection is left
            // unclosed in that case.
            dspInfo = ReadDSPProperties(conn);

            conn.Close();

            return dspInfo;
        }

        /// <summary>
        /// Runs the whole load synchronously on the calling thread. Results arrive only through the
        /// On... events, so handlers must be attached before this call.
        /// </summary>
        public void BeginRead()
        {
            this.startReading();
        }


        /// <summary>
        /// Trims OnReadComplete down to its first subscriber. Other events are untouched.
        /// </summary>
        public void ClearEvents()
        {
            Delegate[] dels = null;
            if (ReadCompleteEvent != null)
            {
                dels = ReadCompleteEvent.GetInvocationList();

            }

            // Walks from the last handler down to index 1, so index 0 survives. Example: with
            // three handlers, [2] and then [1] are removed and one handler remains. With zero or
            // one handler nothing changes.
            if (dels != null && dels.Length > 1)
            {
                for (int i = dels.Length - 1; i > 0; i--)
                    OnReadComplete -= (ReadCompleteEventHandler)dels[i];
            }
        }

        #region read version in
        /// <summary>
        /// Reads the four version parts from the first Configuration row. An empty table makes
        /// rows[0] throw, which callers treat as an invalid file.
        /// </summary>
        private ElsalixVersion readCfgVersion(SQLiteConnection conn)
        {
            int major;
            int minor;
            int revision;
            int build;

            string sql = @"
                SELECT Major, Minor, Revision, Build
                FROM Configuration;
            ";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            // Convert.ToInt32 on a DBNull column throws, so every part must be present.
            DataRowCollection rows = ds.Tables[0].Rows;

            major = Convert.ToInt32(rows[0]["Major"]);
            minor = Convert.ToInt32(rows[0]["Minor"]);
            revision = Convert.ToInt32(rows[0]["Revision"]);
            build = Convert.ToInt32(rows[0] ["Build"]);

            
            ElsalixVersion version = new ElsalixVersion(major, minor, revision, build);

            return version;
        }


        /// <summary>
        /// AppVersion is stored as a single string and parsed by the ElsalixVersion string
        /// constructor.
        /// </summary>
        private ElsalixVersion readAppVersion(SQLiteConnection conn)
        {
            String strAppVersion = "";
            ElsalixVersion version = null;

            try
            {
                string sql = "SELECT AppVersion FROM Configuration;";
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                strAppVersion = Convert.ToString(cmd.ExecuteScalar());
                version = new ElsalixVersion(strAppVersion);
            }
            catch
            {
                version = new ElsalixVersion(0, 0, 0, 0);
            }
            
            return version;
        }
        #endregion
                
        /// <summary>
        /// Builds an alternative file name by inserting the current tick count. Example at ticks
        /// 123: "config.db" becomes "config.123.db", and "config" becomes "config123".
        /// </summary>
        private string uniguify(string filename)
		{
			string returnValue = filename;
			if (filename.Contains(".")) {
				 int indexpos = filename.LastIndexOf(".");
				 // The ticks go before the last dot, so the original extension stays last.
				 returnValue = filename.Insert(indexpos, "." + DateTime.Now.Ticks.ToString());
			} else {
                returnValue = filename + DateTime.Now.Ticks.ToString();
			}
			return returnValue;
		}

        #region start reading
        /// <summary>
        /// Fixed read order: configuration, then device, blocks, wires, links, preset groups,
        /// presets and paging, each raising its own event. Every exception, including one thrown by
        /// an event handler, is wrapped with a generic corrupt-file message.
        /// </summary>
        private void startReading()
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "startReading", "DB", "");

            try
            {
                // ReadConfiguration raises OnReadConfig before any other stage.
                uint hostDeviceID = this.ReadConfiguration();

                // Zero means no host device is recorded. The device-level reads are skipped, but
                // OnReadComplete is still raised.
                if (hostDeviceID > 0)
                {
                    // Set only on the working connection, before the bulk reads.
                    this.setSynchronousOff();

                    this.ReadDevice(hostDeviceID);
                    this.ReadBlocks();
                    this.ReadWires();
                    this.ReadLinks();
                    this.ReadPresetGroups();
                    this.ReadPresets();

                    this.ReadPaging();
                }

                // Reached only when every stage succeeded.
                if (ReadCompleteEvent != null)
                {
                    ReadCompleteEvent();
                }
            }
            catch (ElsalixException re)
            {
                // The original message is overwritten with user-facing text, while the exception
                // object itself is kept.
                re.Message = "Error opening configuration file.  File may be corrupt.";

                if (ErrorEvent != null)
                {
                    ErrorEvent(re);
                }
                else
                {
                    // Without an OnError subscriber the failure propagates to the BeginRead
                    // caller.
                    throw re;
                }
            }
            catch (Exception e)
            {
                // Non-Elsalix exceptions are wrapped at WARNING severity so OnError always
                // receives the same type.
                ElsalixException re = new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "startReading", e);

                re.Message = "Error opening configuration file.  File may be corrupt.";

                if (ErrorEvent != null)
                {
                    ErrorEvent(re);
                }
                else
                {
                    throw re;
                }
            }
        }

        private void setSynchronousOff()
        {
            SQLiteCommand exe = _connection.CreateCommand();
            exe.CommandText = "PRAGMA synchronous = OFF;";
            exe.ExecuteNonQuery();
        }
        #endregion

        /// <summary>
        /// The path is wrapped in double quotes so spaces and semicolons in it do not split the
        /// connection string. Example: config.db gives Data Source="config.db".
        /// </summary>
        private string getConnectionString(string filename)
		{
			string connectionString = @"Data Source=""" + filename + @"""";
            return connectionString;
		}

        /// <summary>
        /// Runs one SQL text inside the shared transaction. Nothing is committed here; changes
        /// become durable only when CommitChanges runs.
        /// </summary>
        public void ExecuteSQL(string sql)
        {
            // The mutex must be released on every exit path below. Each early return and the
            // rethrow release it explicitly.
            _exeMutex.WaitOne();
            try
            {
                // A new transaction is begun when none is held or the held one no longer reports a
                // connection, which is checked after a commit or close.
                if(_transaction == null || _transaction.Connection == null){
                	_transaction = _connection.BeginTransaction();
                }
            }
            catch(Exception e)
            {
                //The connection may be closed so let it be.
                _exeMutex.ReleaseMutex();
                // If no transaction could be started, the statement is dropped silently and
                // OnWrite is not raised.
                return;
            }

            using (SQLiteCommand exe = _connection.CreateCommand())
			{
                exe.CommandText = sql;

                try
                {
                    exe.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    _exeMutex.ReleaseMutex();
                    // Rethrows after releasing the mutex. The transaction stays open, so earlier
                    // statements in it remain uncommitted rather than rolled back.
                    throw ex;
                }
			}//using
            // Released before OnWrite fires, so a handler may call back into ExecuteSQL or
            // readData without waiting on this mutex.
            _exeMutex.ReleaseMutex();

            if (WriteEvent != null)
            {
                WriteEvent();
            }
		}

		/// <summary>
		/// Commits the shared transaction if the connection is open and a live transaction is held.
		/// Otherwise it does nothing.
		/// </summary>
		public void CommitChanges()
		{
			if ((null != this._connection) && (ConnectionState.Open == this._connection.State))
			{
                // _transaction is not nulled after the commit. ExecuteSQL detects the finished
                // transaction through its Connection and begins a fresh one.
                if ( _transaction != null && _transaction.Connection != null)
                {
                    try
                    {
                        _transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        Logger.log(new ElsalixException(ElsalixException.Severity.MINOR, COMPONENT, CLASSNAME, "CommitChanges", e));
                        // The failure is logged and then rethrown with its original stack.
                        throw;
                    }
                }
			}//if
		}//CommitChanges

        /// <summary>
        /// Runs a query and returns the first result table's rows. On any failure it logs the SQL
        /// and the error and returns null, so callers that index rows[0] then fail on their own.
        /// </summary>
        private DataRowCollection readData(string sql)
        {
            _exeMutex.WaitOne();
            DataRowCollection rows = null;

            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sql, _connection);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                DataSet ds = new DataSet();
                
                adapter.Fill(ds);
                rows = ds.Tables[0].Rows;
            }
            catch (Exception e)
            {
                // The full SQL text is logged to make a failing query reproducible.
                Logger.log(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "readData", "", "Error executing sql:\n" + sql + "\n" + e.Message + "\n" + e.StackTrace);
            }

            // Reached on both success and failure, because the catch does not rethrow.
            _exeMutex.ReleaseMutex();

            return rows;
        }//readData

        /// <summary>
        /// Returns the first column of the first row, or null after logging when the query throws.
        /// </summary>
        private object readScalar(string sql)
        {
            _exeMutex.WaitOne();
            Object retval = null;

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, _connection))
                {
                    retval = cmd.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "readScalar", e));
            }
            _exeMutex.ReleaseMutex();

            return retval;
        }

        #region read config
        /// <summary>
        /// Reads notes, host device ID and the two settings from the first Configuration row, then
        /// reports them through OnReadConfig. The host ID decides whether startReading continues to
        /// the device reads.
        /// </summary>
        private uint ReadConfiguration()
        {
            string sql = @"
                SELECT Notes, HostDeviceID, MaintainWorkingValues, MeterPeakHold
                FROM Configuration;
            ";
            DataRowCollection rows = this.readData(sql);
            string notes = Convert.ToString(rows[0]["Notes"]);
            uint hostDeviceID = Convert.ToUInt32(rows[0]["HostDeviceID"]);
            uint maintainWorkingValues = Convert.ToUInt32(rows[0]["MaintainWorkingValues"]);
            uint meterPeakHold = Convert.ToUInt32(rows[0]["MeterPeakHold"]);

            if (ReadConfigEvent != null)
            {
                ReadConfigEvent(notes, maintainWorkingValues, meterPeakHold);
            }
            // Zero tells startReading that no host is stored.
            return hostDeviceID;
        }
        #endregion

        /// <summary>
        /// No WHERE clause, so every Configuration row gets the notes. Returns the SQL that was
        /// run.
        /// </summary>
        public string UpdateNotes(string notes)
        {
            // Single quotes are doubled for the SQL literal. Example: it's becomes 'it''s'.
            string sql = "UPDATE Configuration SET Notes = '" + notes.Replace("'", "''") + "';";

            this.ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Generic rename for any table with a Name column. A null Name is stored as an empty
        /// string. Tablename and IdFieldName are placed in the SQL unquoted, so callers pass real
        /// table and column names.
        /// </summary>
        public string UpdateName(string Tablename, string Name, string IdFieldName, uint Id)
        {
            // Example: UpdateName("Device", "Mic", "DeviceID", 7) runs UPDATE Device SET Name =
            // 'Mic' WHERE DeviceID = 7;
            string sql = "UPDATE " + Tablename + " SET Name = '" + (Name ?? string.Empty).Replace("'", "''") + @"' WHERE " + IdFieldName + " = " + Id.ToString() + ";";
            
            this.ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Stores the boot-behaviour flag that ReadConfiguration later reports as
        /// maintainWorkingValues.
        /// </summary>
        public string UpdateBootBehavior(uint MaintainWorkingValues)
        {
            string sql = "UPDATE Configuration SET MaintainWorkingValues = " + MaintainWorkingValues.ToString() + ";";

            this.ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Stores the value that ReadConfiguration reports as meterPeakHold.
        /// </summary>
        public string UpdateMeterPeakHold(uint MeterPeakHold)
        {
            string sql = "UPDATE Configuration SET MeterPeakHold = " + MeterPeakHold.ToString() + ";";

            this.ExecuteSQL(sql);
            return sql;
        }

        #region Create Host
        /// <summary>
        /// Builds and runs the inserts for the host device of a new empty configuration. Unlike
        /// CreateDevice, it runs the command directly on the connection, so it skips the mutex and
        /// the shared transaction and does not raise OnWrite.
        /// </summary>
        public void CreateHost(uint model)
        {
            Device message = new Device();
            message.action = Device.DeviceAction.INSERT;
            message.isHost = true;
            message.portId = 0;//device has no parent because it is system
            message.model = model; // get the model from the DeviceProperty table for this host
            // The same index set is handed to every Populate step so the rows they build refer to
            // one another consistently.
            DBManager.DeviceIndexes indices = this.GetNextDeviceIndexes();

            // Create Device.
            this.PopulateCreateDeviceMessage(message, indices);

            // Create DevicePort with net=2, node=0.
            this.PopulateCreatePortMessages(message, indices, 2, 0);

            // Create AudioPorts.
            this.PopulateCreateAudioPortMessages(message, indices);

            // Create Peripherals.
            this.PopulateCreatePeripheralMessages(message, indices, 0, 0);

            // Create DeviceControls.
            this.PopulateCreateDeviceControlMessages(message, ref indices);

            // Execute SQL.
            DbCommand cmd = _connection.CreateCommand();
            // The whole accumulated message text is sent as one command.
            cmd.CommandText = message.sql;
            cmd.ExecuteNonQuery();
        }
        #endregion

        #region Create Device
        /// <summary>
        /// Adds a device under the port DevicePortID, with ParentNet and ParentNode passed on to
        /// the port and peripheral rows. The returned message carries the new IDs, name and SQL for
        /// the caller.
        /// </summary>
        public Device CreateDevice(uint DevicePortID, uint model, uint ParentNet, uint ParentNode)
        {
            Device message = new Device();
            message.action = Device.DeviceAction.INSERT;
            message.isHost = false;
            message.model = model;
            message.portId = DevicePortID;
            // PopulateCreateDeviceControlMessages takes the indices by ref, so it can advance
            // them. The other steps get copies of the same starting values.
            DBManager.DeviceIndexes indices = this.GetNextDeviceIndexes();

            // Create Device.
            this.PopulateCreateDeviceMessage(message, indices);

            // Create DevicePort for each port.
            this.PopulateCreatePortMessages(message, indices, ParentNet, ParentNode);

            // Create AudioPorts.
            this.PopulateCreateAudioPortMessages(message, indices);

            // Create Peripherals.
            this.PopulateCreatePeripheralMessages(message, indices, ParentNet, ParentNode);

            // Create DeviceControls.
            this.PopulateCreateDeviceControlMessages(message, ref indices);

            // Execute SQL,
            this.ExecuteSQL(message.sql);

            // By now the SQL has run through ExecuteSQL, inside the shared transaction, but it is
            // not committed yet.
            return message;
        }
        #endregion

        /// <summary>
        /// Looks up the type, family and default name for message.model in DeviceType and builds
        /// the Device row insert. It assigns message.sql instead of appending, so it has to run
        /// before any step that adds to it, as both callers do.
        /// </summary>
        private void PopulateCreateDeviceMessage(Device message, DBManager.DeviceIndexes indices)
        {
            string sql = @"
                SELECT DeviceTypeID, DeviceFamilyID, Name
                FROM DeviceType
                WHERE Model = " + message.model.ToString() + ";";
            DataRowCollection rows = this.readData(sql);
            message.deviceTypeId = Convert.ToUInt32(rows[0]["DeviceTypeID"]);
            message.familyId = Convert.ToUInt32(rows[0]["DeviceFamilyID"]);
            string name = Convert.ToString(rows[0]["Name"]);

			// Passes the type's default name through UniquifyDeviceName before it is stored and
			// put into the SQL.
			name = this.UniquifyDeviceName(message.deviceTypeId, name, true);

            message.deviceId = indices.Device;
            message.name = name;

            // ParentPortID is message.portId, which CreateHost sets to 0. The name's quotes are
            // doubled, and the trailing newline separates this statement from any that follow.
            message.sql = "INSERT INTO Device(DeviceID, DeviceTypeID, ParentPortID, Name) VALUES(" +
                message.deviceId.ToString() + ", " +
                message.deviceTypeId.ToString() + ", " +
                message.portId.ToString() + ", '" +
                (name ?? string.Empty).Replace("'", "''") + "');\n";
        }
    }
}
