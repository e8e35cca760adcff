using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;
using Elsalix.common.messages.hostcontrol;
using ConnectState = Elsalix.common.messages.discovery.ConnectState;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A HAL on the network: its name, identity and addresses as the ElsalixLink service reports them, its state as seen
    /// from this program, and the operations made on it (locate, addresses, firmware, reboot, reading its configuration)
    /// </summary>
    public class Host : ObservableRenamable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "Host";

        /// <summary>
        /// Health flag of a HAL installing firmware (HOST_STATUS.HostFirmwareUpdate)
        /// </summary>
        private const uint HEALTH_FIRMWARE_UPDATE = 0x01;

        private const int FIRMWARE_PIECE = 32768;
        private const int FIRMWARE_POLL = 100;
        private const int FIRMWARE_TIMEOUT = 120000;

        #endregion

        #region Public Delegates

        public delegate void HostIPErrorHandler(HostIPError hostIPError, string ipAddress);
        public event HostIPErrorHandler OnHostIPError;

        #endregion

        #region Private Members

        private string _hostName = string.Empty;
        private string _mac = string.Empty;
        private string _serialNumber = string.Empty;
        private ElsalixVersion _version;
        private string _notes = string.Empty;
        private bool _locate;
        private HardwareStatusID _hardwareStatus;
        private ConnectionStatusID _connectionStatus = ConnectionStatusID.None;
        private bool _dhcpEnabled;
        private string _dhcpAddress = string.Empty;
        private string _linkLocalAddress = string.Empty;
        private string _manualAddress = string.Empty;
        private double _updateProgress;
        private string _updateAction = string.Empty;
        private string _updatePackage = string.Empty;

        /* The parts of ConnectionStatus. */
        private bool _lockedRemote;
        private bool _heldHere;
        private bool _versionMismatch;
        private bool _updating;
        private bool _rebooting;
        private bool _connectionError;
        private ElsalixVersion _applicationVersion;
        private readonly object _refreshLock = new object();

        #endregion

        public Host()
            : base(false)
        {
            Addresses = new ObservableCollection<string>();
            StaticAddresses = new ObservableCollection<string>();
        }

        #region Public Properties

        /// <summary>
        /// The HAL's display name; renaming it renames the HAL through the ElsalixLink service
        /// </summary>
        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name == value)
                    return;
                base.Name = value;
                HostList list = List;
                if (list != null)
                    list.SendDisplayName(_mac, value);
            }
        }

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; RaisePropertyChanged("HostName"); }
        }

        public string MAC
        {
            get { return _mac; }
            set { _mac = value; RaisePropertyChanged("MAC"); }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; RaisePropertyChanged("SerialNumber"); }
        }

        public ElsalixVersion Version
        {
            get { return _version; }
            set { _version = value; RaisePropertyChanged("Version"); }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; RaisePropertyChanged("Notes"); }
        }

        /// <summary>
        /// The HAL's locate LED; set, it is sent to the HAL through the ElsalixLink service (or, without the service, on the
        /// connection to the HAL), and the HAL's answer comes back here
        /// </summary>
        public bool Locate
        {
            get { return _locate; }
            set
            {
                if (_locate == value)
                    return;
                _locate = value;
                RaisePropertyChanged("Locate");
                sendLocate(value);
            }
        }

        /// <summary>
        /// The HAL's hardware state: RemoteFWUpdateActive while it installs firmware
        /// </summary>
        public HardwareStatusID HardwareStatus
        {
            get { return _hardwareStatus; }
            internal set
            {
                if (_hardwareStatus != value)
                {
                    _hardwareStatus = value;
                    RaisePropertyChanged("HardwareStatus");
                }
            }
        }

        public ConnectionStatusID ConnectionStatus
        {
            get { return _connectionStatus; }
            private set
            {
                if (_connectionStatus != value)
                {
                    _connectionStatus = value;
                    RaisePropertyChanged("ConnectionStatus");
                }
            }
        }

        /// <summary>
        /// The HAL takes an address from DHCP; set, the HAL is asked to switch (the value follows the HAL's answer), and
        /// OnHostIPError tells when it refuses
        /// </summary>
        public bool DHCPEnabled
        {
            get { return _dhcpEnabled; }
            set
            {
                if (_dhcpEnabled == value)
                    return;
                HostDiscoveryMessage request = new HostDiscoveryMessage();
                if (value)
                {
                    request.messageType = HostDiscoveryMessage.MessageType.EnableDHCP;
                    request.enableDHCP = new EnableDHCP();
                }
                else
                {
                    request.messageType = HostDiscoveryMessage.MessageType.DisableDHCP;
                    request.disableDHCP = new DisableDHCP();
                }
                if (!changeAddresses(request, value ? HostIPError.FailedToEnableDHCP : HostIPError.FailedToDisableDHCP, string.IsNullOrEmpty(_dhcpAddress) ? _linkLocalAddress : _dhcpAddress))
                    RaisePropertyChanged("DHCPEnabled");
            }
        }

        public string DHCPAddress
        {
            get { return _dhcpAddress; }
            internal set { setText(ref _dhcpAddress, value, "DHCPAddress"); }
        }

        public string LinkLocalAddress
        {
            get { return _linkLocalAddress; }
            internal set { setText(ref _linkLocalAddress, value, "LinkLocalAddress"); }
        }

        /// <summary>
        /// The address the HAL was found at by HostList.Find
        /// </summary>
        public string ManualAddress
        {
            get { return _manualAddress; }
            internal set { setText(ref _manualAddress, value, "ManualAddress"); }
        }

        /// <summary>
        /// Every address the HAL answers at
        /// </summary>
        public ObservableCollection<string> Addresses { get; private set; }

        public ObservableCollection<string> StaticAddresses { get; private set; }

        /// <summary>
        /// The progress of the step of a firmware update under way (UpdateAction), 0 to 100
        /// </summary>
        public double UpdateProgress
        {
            get { return _updateProgress; }
            private set { _updateProgress = value; RaisePropertyChanged("UpdateProgress"); }
        }

        public string UpdateAction
        {
            get { return _updateAction; }
            private set
            {
                if (_updateAction != value)
                {
                    _updateAction = value;
                    RaisePropertyChanged("UpdateAction");
                }
            }
        }

        public string UpdatePackage
        {
            get { return _updatePackage; }
            private set { setText(ref _updatePackage, value, "UpdatePackage"); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Installs a firmware package on the HAL (without one, the package that comes with this program): sends it, has
        /// the HAL install it while UpdateProgress follows, and returns when the HAL reboots with it
        /// </summary>
        public void Update(string package = null)
        {
            string path = package ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware", "HAL.pkg");
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Update", _mac, path);
            if (!File.Exists(path))
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Update", "No firmware package " + path, ElsalixException.Cause.FirmwareUpdateAborted);
            byte[] bytes = File.ReadAllBytes(path);
            string name = Path.GetFileName(path);

            UpdatePackage = name;
            UpdateAction = HalSession.FIRMWARE_UPLOADING;
            UpdateProgress = 0;
            _updating = true;
            refreshStatus();
            try
            {
                withSession(session => { updateFirmware(session, name, bytes); return true; });
            }
            catch (Exception e)
            {
                _updating = false;
                refreshStatus();
                if (e is ElsalixException)
                    throw;
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Update", e, ElsalixException.Cause.ResetHALFailed);
            }
            _rebooting = true;
            _updating = false;
            UpdateAction = HalSession.FIRMWARE_REBOOTING;
            refreshStatus();
        }

        /// <summary>
        /// Reboots the HAL; it leaves the network for a while and comes back
        /// </summary>
        public void Reboot()
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Reboot", _mac, "");
            /* Rebooting before the HAL answers: the host list keeps the HAL while it is away. */
            _rebooting = true;
            refreshStatus();
            Envelope reply = null;
            Exception failure = null;
            try
            {
                reply = withSession(session => session.HostControl(HostControlMessage.MessageType.Shutdown, null));
            }
            catch (Exception e)
            {
                failure = e;
            }
            if (failure == null && HalSession.IsReply(reply, HostControlMessage.MessageType.Shutdown) && reply.exceptionMessage == null)
                return;
            _rebooting = false;
            refreshStatus();
            if (failure != null)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Reboot", failure, ElsalixException.Cause.RebootHALFailed);
            throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Reboot", "The HAL did not reboot: " + HalSession.ErrorText(reply), ElsalixException.Cause.RebootHALFailed);
        }

        /// <summary>
        /// Saves the configuration the HAL holds to a configuration file
        /// </summary>
        public void GetConfig(string filename)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "GetConfig", _mac, filename);
            List<string> statements = withSession(session => session.Download());
            ConfigDump.Restore(statements, filename);
        }

        public void addStaticIP(string address)
        {
            HostDiscoveryMessage request = new HostDiscoveryMessage();
            request.messageType = HostDiscoveryMessage.MessageType.AddStaticIP;
            request.addStaticIP = new AddStaticIP();
            request.addStaticIP.ip = address;
            changeAddresses(request, HostIPError.FailedToAddStaticIP, address);
        }

        public void deleteStaticIP(string address)
        {
            HostDiscoveryMessage request = new HostDiscoveryMessage();
            request.messageType = HostDiscoveryMessage.MessageType.DeleteStaticIP;
            request.deleteStaticIP = new DeleteStaticIP();
            request.deleteStaticIP.ip = address;
            changeAddresses(request, HostIPError.FailedToRemoveStaticIP, address);
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// The host list the HAL was found by
        /// </summary>
        internal HostList List { get; set; }

        /// <summary>
        /// The configuration manager connected to the HAL through this object
        /// </summary>
        internal ConfigManager Owner { get; set; }

        /// <summary>
        /// Where to reach the HAL, the most likely first
        /// </summary>
        internal IEnumerable<string> ConnectAddresses
        {
            get
            {
                List<string> addresses = new List<string> { _manualAddress, _linkLocalAddress, _dhcpAddress };
                addresses.AddRange(StaticAddresses);
                addresses.AddRange(Addresses);
                return addresses.Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList();
            }
        }

        /// <summary>
        /// Off the network while it reboots or installs firmware: the host list keeps it until it comes back
        /// </summary>
        internal bool Busy
        {
            get { return _rebooting || _updating; }
        }

        /// <summary>
        /// Takes what the HAL reports about itself; heldHere tells that this program holds its exclusive connection
        /// </summary>
        internal void Refresh(HostRecord record, bool heldHere, ElsalixVersion applicationVersion)
        {
            lock (_refreshLock)
                refresh(record, heldHere, applicationVersion);
        }

        private void refresh(HostRecord record, bool heldHere, ElsalixVersion applicationVersion)
        {
            if (record.mac != _mac)
                MAC = record.mac;
            if (base.Name != record.displayName)
                base.Name = record.displayName;
            if (_hostName != record.hostName)
                HostName = record.hostName;
            if (record.version != null)
            {
                ElsalixVersion version = new ElsalixVersion((int)record.version.major, (int)record.version.minor, (int)record.version.revision, (int)record.version.build);
                if (version != _version)
                    Version = version;
                if (applicationVersion != null)
                    _applicationVersion = applicationVersion;
                _versionMismatch = _applicationVersion != null &&
                    (version.Major != _applicationVersion.Major || version.Minor != _applicationVersion.Minor || version.Revision != _applicationVersion.Revision);
            }
            LinkLocalAddress = record.llAddress;
            DHCPAddress = record.dhcpAddress;
            if (record.manualAddressSpecified && !string.IsNullOrEmpty(record.manualAddress))
                ManualAddress = record.manualAddress;
            if (_dhcpEnabled != record.dhcpEnabled)
            {
                _dhcpEnabled = record.dhcpEnabled;
                RaisePropertyChanged("DHCPEnabled");
            }
            sync(StaticAddresses, record.staticAddresses);
            sync(Addresses, new[] { record.llAddress, record.dhcpAddress, record.manualAddress }.Concat(record.staticAddresses).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList());

            /* Nothing to report is the enum's zero value. */
            HardwareStatus = (record.healthStatus & HEALTH_FIRMWARE_UPDATE) != 0 ? HardwareStatusID.RemoteFWUpdateActive : default(HardwareStatusID);
            _heldHere = heldHere || Owner != null;
            _lockedRemote = record.connectState == ConnectState.Exclusive && !_heldHere;
            _connectionError = record.connectState == ConnectState.Unavailable;
            refreshStatus();
        }

        /// <summary>
        /// The HAL is back on the network after a reboot
        /// </summary>
        internal void Returned()
        {
            if (_rebooting)
            {
                _rebooting = false;
                UpdateAction = string.Empty;
                refreshStatus();
            }
        }

        /// <summary>
        /// This program took or left the HAL's exclusive connection
        /// </summary>
        internal void SetHeldHere(ConfigManager owner)
        {
            Owner = owner;
            _heldHere = owner != null;
            if (_heldHere)
            {
                _lockedRemote = false;
                _connectionError = false;
            }
            refreshStatus();
        }

        /// <summary>
        /// The HAL refused the exclusive connection: another PC holds it
        /// </summary>
        internal void SetLockedRemote()
        {
            _lockedRemote = true;
            refreshStatus();
        }

        internal void SetConnectionError(bool error)
        {
            _connectionError = error;
            refreshStatus();
        }

        /// <summary>
        /// The HAL's locate LED as the HAL reports it
        /// </summary>
        internal void SetLocate(bool on)
        {
            if (_locate != on)
            {
                _locate = on;
                RaisePropertyChanged("Locate");
            }
        }

        #endregion

        #region Private Methods

        private void refreshStatus()
        {
            ConnectionStatusID status = ConnectionStatusID.None;
            if (_lockedRemote)
                status |= ConnectionStatusID.LockedRemote;
            if (_heldHere)
                status |= ConnectionStatusID.LockedLocal;
            if (_versionMismatch)
                status |= ConnectionStatusID.VersionMismatch;
            if (_updating)
                status |= ConnectionStatusID.UpdatingSoftware;
            if (_rebooting)
                status |= ConnectionStatusID.Rebooting;
            if (_connectionError)
                status |= ConnectionStatusID.ConnectionError;
            ConnectionStatus = status;
        }

        private void setText(ref string field, string value, string propertyName)
        {
            value = value ?? string.Empty;
            if (field != value)
            {
                field = value;
                RaisePropertyChanged(propertyName);
            }
        }

        private static void sync(ObservableCollection<string> list, IList<string> values)
        {
            foreach (string gone in list.Where(a => !values.Contains(a)).ToList())
                list.Remove(gone);
            foreach (string added in values.Where(a => !list.Contains(a)).ToList())
                list.Add(added);
        }

        /// <summary>
        /// Runs a job on the connection of the configuration manager connected to the HAL, or on a connection of its own
        /// </summary>
        private T withSession<T>(Func<HalSession, T> job)
        {
            ConfigManager owner = Owner;
            HalSession session = owner == null ? null : owner.Session;
            if (session != null && !session.Lost)
                return job(session);
            HalSession own = HalSession.Open(this);
            try
            {
                return job(own);
            }
            finally
            {
                own.Dispose();
            }
        }

        private void sendLocate(bool on)
        {
            HostList list = List;
            if (list != null && list.SendLocate(_mac, on))
                return;
            try
            {
                withSession(session => session.HostControl(on ? HostControlMessage.MessageType.Locate : HostControlMessage.MessageType.Delocate, null));
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "Locate", e));
            }
        }

        /// <summary>
        /// Asks the HAL for an address change; it answers with its HostRecord (the change shows when the host list gets
        /// the record), or refuses (OnHostIPError)
        /// </summary>
        private bool changeAddresses(HostDiscoveryMessage request, HostIPError error, string address)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, request.messageType.ToString(), _mac, address);
            Envelope reply = null;
            try
            {
                reply = withSession(session => session.Discovery(request));
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, request.messageType.ToString(), e));
            }
            if (reply != null && reply.messageType == Envelope.MessageType.Discovery && reply.discoveryMessage != null && reply.discoveryMessage.hostRecord != null)
            {
                /* The HAL sends its new HostRecord through the service too, in order with the ones before: the host list
                 * takes it from there; without a host list the answer tells. */
                if (List == null)
                    Refresh(reply.discoveryMessage.hostRecord, _heldHere, null);
                return true;
            }
            Logger.log(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, request.messageType.ToString(), _mac, "Refused: " + HalSession.ErrorText(reply));
            HostIPErrorHandler handler = OnHostIPError;
            if (handler != null)
                handler(error, address);
            return false;
        }

        private void updateFirmware(HalSession session, string name, byte[] bytes)
        {
            checkFirmware(session.Firmware(HalSession.FIRMWARE_UPLOAD, name, 0));
            for (int offset = 0; offset < bytes.Length; offset += FIRMWARE_PIECE)
            {
                int count = Math.Min(FIRMWARE_PIECE, bytes.Length - offset);
                float progress = 100f * (offset + count) / bytes.Length;
                checkFirmware(session.Firmware(HalSession.FIRMWARE_DATA, Convert.ToBase64String(bytes, offset, count), progress));
                UpdateProgress = progress;
            }
            HostFirmwareUpdate status = checkFirmware(session.Firmware(HalSession.FIRMWARE_INSTALL, name, 0));
            UpdateAction = status.action;
            UpdateProgress = status.progress;

            DateTime end = DateTime.Now.AddMilliseconds(FIRMWARE_TIMEOUT);
            while (DateTime.Now < end)
            {
                Thread.Sleep(FIRMWARE_POLL);
                Envelope reply = session.Firmware(HalSession.FIRMWARE_STATUS, name, 0);
                if (!HalSession.IsReply(reply, HostControlMessage.MessageType.HostFirmwareUpdate) && _updateProgress >= 100)
                    return; /* the HAL went to reboot before it answered */
                status = checkFirmware(reply);
                UpdateAction = status.action;
                UpdateProgress = status.progress;
                if (status.action == HalSession.FIRMWARE_REBOOTING || (status.progress >= 100 && status.action != HalSession.FIRMWARE_INSTALLING))
                    return;
            }
            throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Update", "The HAL did not finish the firmware update", ElsalixException.Cause.ResetHALFailed);
        }

        private static HostFirmwareUpdate checkFirmware(Envelope reply)
        {
            if (!HalSession.IsReply(reply, HostControlMessage.MessageType.HostFirmwareUpdate) || reply.exceptionMessage != null || reply.hostControlMessage.hostFirmwareUpdate == null)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Update", "The HAL refused the firmware update: " + HalSession.ErrorText(reply), ElsalixException.Cause.ResetHALFailed);
            return reply.hostControlMessage.hostFirmwareUpdate;
        }

        #endregion
    }
}
