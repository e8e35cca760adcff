/*
 * Keeps an observable collection of Host objects in step with the discovery callbacks of an
 * ElsalixLinkClient, matching hosts by MAC under a shared lock so the handlers never add a second
 * entry for a MAC already listed. StartListening must run first: without a connected client, Find
 * reports ServiceUnavailable at once and SendLocate and SendDisplayName do nothing. Find raises
 * FindOperationsInProgress before each request, and each ManualAddComplete message lowers it and
 * raises OnFindComplete. Dispose and a service disconnect both clear each host's List
 * back-reference, and a disconnect also empties the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using DiscoClientMessages;
using Elsalix.common.messages.discovery;
using Elsalix.VelveTia.Network;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The HALs the ElsalixLink service finds on the network (through the ElsalixLink pipe client), kept up to date from
    /// its addHost, updateHost and removeHost messages; Find asks the service to look for a HAL at an address
    /// </summary>
    public class HostList : ObservableCollection<Host>, IDisposable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "HostList";

        /// <summary>
        /// The HAL models this program works with: HAL1, HAL2, HAL3
        /// </summary>
        private static readonly int[] HOST_MODELS = { 301, 302, 303 };

        /// <summary>
        /// The address the pipe client reports a Find with when it loses the service
        /// </summary>
        private const string DISCONNECTED = "disconnected";

        #endregion

        #region Public Delegates

        /// <summary>
        /// Raised on the caller's thread when Find fails at once; otherwise it is raised on the
        /// thread that runs the client's ManualAddComplete callback.
        /// </summary>
        public delegate void FindCompleteEventHandler(ManualAddResult result, string address);
        public event FindCompleteEventHandler OnFindComplete;

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        /// <summary>
        /// Guards the collection in the client callbacks and in Dispose; Connected and the find
        /// counter are not under it.
        /// </summary>
        private readonly object _lock = new object();
        private ElsalixLinkClient _client;
        private bool _connected;
        /// <summary>
        /// Changed only through Interlocked, and set back to zero when the service disconnects or a
        /// completion would take it below zero.
        /// </summary>
        private int _findOperationsInProgress;

        #endregion

        public HostList(ConfigManager configManager)
        {
            _configManager = configManager;
        }

        #region Public Properties

        /// <summary>
        /// The service is connected
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            private set
            {
                // PropertyChanged fires only on a real change, so repeated reports of the same
                // state raise nothing.
                if (_connected != value)
                {
                    _connected = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Connected"));
                }
            }
        }

        /// <summary>
        /// Finds that have not ended yet
        /// </summary>
        public int FindOperationsInProgress
        {
            get { return _findOperationsInProgress; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Connects to the service and subscribes to the HALs it finds; false when the service does not answer (the client
        /// tries again every 10 s, and Connected tells when it got through)
        /// </summary>
        public bool StartListening()
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "StartListening", "", "");
            // A second call reuses the existing client and only reports its state, so the handlers
            // are never subscribed twice.
            if (_client != null)
                return Connected;
            _client = new ElsalixLinkClient();
            // Handlers are attached before the client starts listening, so messages raised during
            // StartListening already reach them.
            _client.OnAddHost += client_OnAddHost;
            _client.OnUpdateHost += client_OnUpdateHost;
            _client.OnRemoveHost += client_OnRemoveHost;
            _client.OnManualAddComplete += client_OnManualAddComplete;
            _client.OnLocate += client_OnLocate;
            _client.OnDisconnect += client_OnDisconnect;
            _client.OnReconnect += client_OnReconnect;
            bool connected = _client.StartListening(HOST_MODELS);
            Connected = connected;
            return connected;
        }

        /// <summary>
        /// Asks the service to look for a HAL at an address for up to timeout seconds; OnFindComplete tells the result
        /// </summary>
        public void Find(string address, uint timeout)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Find", address, "timeout " + timeout);
            // Copied to a local so that a concurrent Dispose, which nulls _client, cannot leave a
            // null between the check and the call.
            ElsalixLinkClient client = _client;
            if (client == null || !Connected)
            {
                raiseFindComplete(ManualAddResult.ServiceUnavailable, address);
                return;
            }
            // Counted before the request is sent, so a completion that arrives at once decrements
            // a count that already includes it (0 to 1, then back to 0).
            Interlocked.Increment(ref _findOperationsInProgress);
            OnPropertyChanged(new PropertyChangedEventArgs("FindOperationsInProgress"));
            client.ManualAdd(address, timeout);
        }

        public void Dispose()
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Dispose", "", "");
            ElsalixLinkClient client = _client;
            // Cleared before the handlers are detached, so later calls to Find, SendLocate and
            // SendDisplayName already see no client.
            _client = null;
            if (client != null)
            {
                client.OnAddHost -= client_OnAddHost;
                client.OnUpdateHost -= client_OnUpdateHost;
                client.OnRemoveHost -= client_OnRemoveHost;
                client.OnManualAddComplete -= client_OnManualAddComplete;
                client.OnLocate -= client_OnLocate;
                client.OnDisconnect -= client_OnDisconnect;
                client.OnReconnect -= client_OnReconnect;
                client.Dispose();
            }
            // Hosts stay in the collection here but lose their back-reference to this list.
            lock (_lock)
            {
                foreach (Host host in this)
                    host.List = null;
            }
            Connected = false;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Sends a locate request to the HAL through the service; false without the service
        /// </summary>
        internal bool SendLocate(string mac, bool on)
        {
            ElsalixLinkClient client = _client;
            if (client == null || !Connected)
                return false;
            client.SendLocate(mac, on);
            return true;
        }

        internal void SendDisplayName(string mac, string name)
        {
            ElsalixLinkClient client = _client;
            if (client != null && Connected)
                client.SendDisplayName(mac, name);
        }

        #endregion

        #region Private Methods

        private Host find(string mac)
        {
            // Exact string comparison of MAC; returns null when none matches. Every caller holds
            // _lock.
            return this.FirstOrDefault(h => h.MAC == mac);
        }

        /// <summary>
        /// This program holds the HAL's exclusive connection
        /// </summary>
        private bool heldHere(string mac)
        {
            // True only when the config manager's current host has this MAC and its state is
            // Connected; a null config manager or host gives false.
            Host connected = _configManager == null ? null : _configManager.Host;
            return connected != null && connected.MAC == mac && _configManager.ConnectionState == ConnectionStatus.Connected;
        }

        private void client_OnAddHost(HostRecord record)
        {
            lock (_lock)
            {
                Host host = find(record.mac);
                // A known host, such as a Busy one kept after a removeHost, is refreshed and told
                // it is back through Returned instead of being added twice.
                if (host != null)
                {
                    host.Refresh(record, heldHere(record.mac), applicationVersion());
                    host.Returned();
                    return;
                }
                host = new Host();
                host.Refresh(record, heldHere(record.mac), applicationVersion());
                // The back-reference is set before Add, so collection observers already see a host
                // linked to this list.
                host.List = this;
                Add(host);
            }
        }

        private void client_OnUpdateHost(HostRecord record)
        {
            lock (_lock)
            {
                Host host = find(record.mac);
                if (host == null)
                {
                    // An update for an unknown MAC becomes an add; the nested lock on the same
                    // thread is allowed by Monitor.
                    client_OnAddHost(record);
                    return;
                }
                host.Refresh(record, heldHere(record.mac), applicationVersion());
            }
        }

        /// <summary>
        /// The service lost a HAL; one that reboots stays in the list until it comes back
        /// </summary>
        private void client_OnRemoveHost(string mac)
        {
            lock (_lock)
            {
                Host host = find(mac);
                // A Busy host stays listed and linked, so the addHost that follows finds it again
                // and calls Returned.
                if (host == null || host.Busy)
                    return;
                host.List = null;
                Remove(host);
            }
        }

        private void client_OnLocate(string mac, bool on)
        {
            Host host;
            // Only the lookup is under the lock; SetLocate runs outside it.
            lock (_lock)
            {
                host = find(mac);
            }
            if (host != null)
                host.SetLocate(on);
        }

        private void client_OnManualAddComplete(ManualAddComplete message)
        {
            if (message.address == DISCONNECTED)
            {
                /* The service is gone: every find ends. */
                if (Interlocked.Exchange(ref _findOperationsInProgress, 0) > 0)
                {
                    OnPropertyChanged(new PropertyChangedEventArgs("FindOperationsInProgress"));
                    raiseFindComplete(ManualAddResult.ServiceUnavailable, message.address);
                }
                return;
            }
            // A completion with no matching Find would give -1; the counter is clamped back to 0,
            // and PropertyChanged still fires.
            if (Interlocked.Decrement(ref _findOperationsInProgress) < 0)
                Interlocked.Exchange(ref _findOperationsInProgress, 0);
            OnPropertyChanged(new PropertyChangedEventArgs("FindOperationsInProgress"));
            ManualAddResult result;
            switch (message.result)
            {
                case ManualAddComplete.Result.Succeeded:
                    result = ManualAddResult.Success;
                    break;
                case ManualAddComplete.Result.UnsupportedModel:
                    result = ManualAddResult.UnsupportedModel;
                    break;
                case ManualAddComplete.Result.Duplicate:
                    result = ManualAddResult.Duplicate;
                    break;
                // Any result not listed above is reported as IPNoResponseError.
                default:
                    result = ManualAddResult.IPNoResponseError;
                    break;
            }
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Find", message.address, result.ToString());
            raiseFindComplete(result, message.address);
        }

        private void client_OnDisconnect()
        {
            Logger.log(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "OnDisconnect", "", "ElsalixLink service lost");
            // All hosts are detached and removed; they come back only through new addHost or
            // updateHost messages.
            Connected = false;
            lock (_lock)
            {
                foreach (Host host in this)
                    host.List = null;
                Clear();
            }
        }

        private void client_OnReconnect()
        {
            // Only Connected is restored; the collection stays empty until host messages arrive
            // again.
            Connected = true;
        }

        private ElsalixVersion applicationVersion()
        {
            // Null without a config manager; passed on to Host.Refresh.
            return _configManager == null ? null : _configManager.ApplicationVersion;
        }

        private void raiseFindComplete(ManualAddResult result, string address)
        {
            // Copied to a local so an unsubscribe on another thread between the check and the call
            // cannot leave it null.
            FindCompleteEventHandler handler = OnFindComplete;
            if (handler != null)
                handler(result, address);
        }

        #endregion
    }
}
