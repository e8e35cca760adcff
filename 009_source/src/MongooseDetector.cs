/*
 * Listens on one network interface for multicast DNS responses and reports hosts that advertise a
 * PTR name containing both "_mongoose" and "_tcp". startReceiving keeps a single BeginReceive
 * pending and passes each datagram to processResponse, which builds a HostRecord from the PTR, TXT
 * and SRV answers and queues processMongoose on another thread when the PTR matches.
 * processMongoose keeps a five-minute one-shot Timer for each MAC in _macsFound and resets it on
 * every sighting; when a timer fires, TimeoutExpired drops the MAC and raises OnMongooseLost.
 * Receive failures queue StartDetectingNoThrow on the Dispatcher captured at construction, and
 * that method rebinds to the interface's current IPv4 address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using Elsalix.common.messages.discovery;
using System.Threading;

namespace Elsalix.NorteVik
{
    internal class MongooseDetector
    {
        /// <summary>
        /// Raised synchronously inside the lock on every sighting of a complete record, not only
        /// the first; this class ignores the bool result.
        /// </summary>
        internal delegate bool MongooseDetectedHandler(string mac, string address, NetworkInterface NIC);
        internal event MongooseDetectedHandler OnMongooseDetected;
        /// <summary>
        /// Raised through BeginInvoke right after OnMongooseDetected, again on every sighting.
        /// </summary>
        internal delegate void MongooseAddedHandler(HostRecord mongoose, NetworkInterface NIC);
        internal event MongooseAddedHandler OnMongooseAdded;
        /// <summary>
        /// Raised with the MAC when its timer expires, and once for each tracked MAC during
        /// Shutdown.
        /// </summary>
        internal delegate void MongooseLostHandler(string MAC);
        internal event MongooseLostHandler OnMongooseLost;
        /// <summary>
        /// Static, so detectors on every interface share this one lock for _macsFound work and
        /// event raising.
        /// </summary>
        private static object _lockObject = new object();

        // General members
        private UdpClient _udpClient = new UdpClient();
        /// <summary>
        /// The standard mDNS IPv4 group and port; only its address is used, to join the group.
        /// </summary>
        private IPEndPoint _multicastEP = new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353);
        /// <summary>
        /// Always uses port 5353; RestartDetector and StartDetectingNoThrow replace the address
        /// before they rebind.
        /// </summary>
        private IPEndPoint _localEP;
        private NetworkInterface _networkInterface;
        private ProcessResponse _processResponse;
        /// <summary>
        /// Maps a MAC string taken from a TXT record to the one-shot Timer that will report it
        /// lost.
        /// </summary>
        private Dictionary<string, Timer> _macsFound = new Dictionary<string, Timer>();
        /// <summary>
        /// Cleared before any deliberate Close, so the ObjectDisposedException that the pending
        /// receive then gets does not schedule a restart.
        /// </summary>
        private bool _active = false; // is the detector running?
        /// <summary>
        /// Restarts are queued here so they run on the constructing thread's dispatcher and not on
        /// the socket callback thread.
        /// </summary>
        private Dispatcher _restartDispatcher;
        private RestartHandler _restartHandler;
        /// <summary>
        /// Holds the latest pending receive; startReceiving only logs when a callback arrives with
        /// a different one.
        /// </summary>
        private IAsyncResult _asyncResult;

        /// <summary>
        /// Lets processMongoose run asynchronously through the delegate's BeginInvoke.
        /// </summary>
        delegate void ProcessMongoose(HostRecord mr);
        delegate void ProcessResponse(byte[] response, IPEndPoint source);
        delegate void RestartHandler();

        /// <summary>
        /// Only records the interface and endpoint; no socket is bound until StartDetecting is
        /// called.
        /// </summary>
        internal MongooseDetector(NetworkInterface netInterface, IPAddress address)
        {
            if (NorteVikrary.Verbose) NorteVikrary.log(false, "MongooseDetector created on {0}, {1}", netInterface.GetIPProperties().GetIPv4Properties().Index.ToString(), address.ToString());
            _processResponse = new ProcessResponse(processResponse);
            _networkInterface = netInterface;
            _localEP = new IPEndPoint(address, 5353);

            _restartDispatcher = Dispatcher.CurrentDispatcher;
            _restartHandler = new RestartHandler(StartDetectingNoThrow);
        }

        /// <summary>
        /// Sets _active to false before Close, so the old socket's failing callback sees an
        /// inactive detector and does not queue a second restart.
        /// </summary>
        internal void RestartDetector(IPAddress address)
        {
            if (NorteVikrary.Verbose) NorteVikrary.log(false, "MongooseDetector.RestartDetector on {0}", address.ToString());
            _active = false;
            if (_udpClient != null) _udpClient.Close();
            _localEP = new IPEndPoint(address, 5353);
            StartDetecting();
        }

        /// <summary>
        /// Makes a new UdpClient on each call. ReuseAddress has to be set before Bind so several
        /// sockets can share port 5353. Joining with the local address selects which interface
        /// receives the group traffic. _active becomes true only after the first receive is armed.
        /// </summary>
        internal void StartDetecting()
        {
            if (NorteVikrary.Verbose) NorteVikrary.log(false, "MongooseDetector.StartDetecting on {0}, {1}", _networkInterface.GetIPProperties().GetIPv4Properties().Index.ToString(), _localEP.Address.ToString());
            _udpClient = new UdpClient();
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            _udpClient.Client.Bind(_localEP);
            // Also delivers datagrams that this host sends to the group.
            _udpClient.MulticastLoopback = true;
            _udpClient.JoinMulticastGroup(_multicastEP.Address, _localEP.Address);
            _asyncResult = _udpClient.BeginReceive(new AsyncCallback(startReceiving), _udpClient);
            _active = true;
        }

        /// <summary>
        /// Stops the MAC's timer and forgets the MAC, so no OnMongooseLost follows for it later; an
        /// unknown MAC is ignored.
        /// </summary>
        internal void ClientRemovedMongoose(string mac)
        {
            if (NorteVikrary.Verbose) NorteVikrary.log(false, "MongooseDetector.ClientRemovedMongoose {0} on {1}, {2}", mac, _networkInterface.GetIPProperties().GetIPv4Properties().Index.ToString(), _localEP.Address.ToString());

            lock (_lockObject)
            {
                if (_macsFound.ContainsKey(mac))
                {
                    // Change(-1, -1) disables both the due time and the period.
                    _macsFound[mac].Change(-1, -1);
                    _macsFound.Remove(mac);
                }
            }
        }

        /// <summary>
        /// Closes the socket while _active is false, so the pending receive ends without a restart,
        /// then reports each tracked MAC as lost. The timers keep running and the entries are kept.
        /// </summary>
        internal void Shutdown()
        {
            if (NorteVikrary.Verbose) NorteVikrary.log(false, "MongooseDetector.Shutdown on {0}, {1}", _networkInterface.GetIPProperties().GetIPv4Properties().Index.ToString(), _localEP.Address.ToString());
            _active = false;
            _udpClient.Close();
            if (OnMongooseLost != null)
                foreach (KeyValuePair<string, Timer> pair in _macsFound)
                    if (OnMongooseLost != null)
                        OnMongooseLost(pair.Key);
        }

        /// <summary>
        /// Ends the receive on the client carried in AsyncState, processes the datagram, then
        /// rearms on the current _udpClient. A dispose restarts the detector only if the closed
        /// client is still current and the detector is still active; any other exception always
        /// restarts it. In both cases this receive loop stops, and StartDetecting starts a new one.
        /// </summary>
        private void startReceiving(IAsyncResult result)
        {
            try
            {
                if (result != _asyncResult)
                    NorteVikrary.log(false, "MongooseDetector.startReceiving: IASyncResult expected={0} received={1}", _asyncResult.GetHashCode().ToString(), result.GetHashCode().ToString());
                // Placeholder that EndReceive overwrites with the sender's endpoint.
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                byte[] result_bytes = ((UdpClient)result.AsyncState).EndReceive(result, ref ep);
                _processResponse(result_bytes, ep);
                // Rearmed only after processing, so each detector handles one datagram at a time.
                _asyncResult = _udpClient.BeginReceive(new AsyncCallback(startReceiving), _udpClient);
            }
            catch(ObjectDisposedException oe)
            {
                NorteVikrary.log(false, "MongooseDetector.startReceiving: UDP socket closed {0}, {1}, {2}, {3}", InterfaceIndex.ToString(), IPAddress.ToString(), oe.Message, oe.StackTrace);
                if (result.AsyncState == _udpClient && _active)
                {
                    _active = false;
                    _restartDispatcher.BeginInvoke(_restartHandler);
                }
            }
            catch (Exception e)
            {
                NorteVikrary.log(true, "MongooseDetector.startReceiving: Exception occurred {0}, {1}, {2}, {3}", InterfaceIndex.ToString(), IPAddress.ToString(), e.Message, e.StackTrace);

                _active = false;
                _restartDispatcher.BeginInvoke(_restartHandler);            
            }
        }

        /// <summary>
        /// Flags and fields add up over all the answers, so the order of PTR, TXT and SRV inside a
        /// packet does not matter; if a type repeats, its last answer wins. The sender's IP address
        /// becomes llAddress. Any exception, such as a malformed packet or a failed cast, drops the
        /// packet silently.
        /// </summary>
        private void processResponse(byte[] response, IPEndPoint source)
        {
            HostRecord hRecord;
            bool MongeeseFound = false;

            try
            {
                lock (_lockObject)
                {
                    hRecord = new HostRecord();
                    hRecord.llAddress = source.Address.ToString();


                    Elsalix.common.messages.discovery.Message m = Elsalix.common.messages.discovery.Message.FromBytes(response);
                    if (m.AnswerEntries > 0)
                    {
                        foreach (Answer answer in m.Answers)
                        {
                            ResponseData rd = answer.ResponseData;
                            switch (answer.Type)
                            {
                                case Elsalix.NorteVik.Type.PTR:
                                    // For example "x._mongoose._tcp.local" matches, while
                                    // "x._mongoose._udp.local" does not.
                                    if (((Ptr)rd).DomainName.Contains("_mongoose") && ((Ptr)rd).DomainName.Contains("_tcp") == true)
                                        MongeeseFound = true;
                                    break;
                                case Elsalix.NorteVik.Type.TXT:
                                    if (((Txt)rd).Properties.Count > 0 && ((Txt)rd).Properties.ContainsKey("MAC")) hRecord.mac = ((Txt)rd).Properties["MAC"];
                                    break;
                                case Elsalix.NorteVik.Type.SRV:
                                    // Takes index 0 of the SRV Target as displayName.
                                    hRecord.displayName = ((Srv)rd).Target[0];
                                    break;
                            }
                        }
                    }
                    // Queued even when the MAC or the name is missing; processMongoose discards
                    // such records.
                    if (MongeeseFound)
                    {
                        // Run on another thread so the receive callback can rearm without waiting
                        // for the event handlers.
                        ProcessMongoose asyncMethod = new ProcessMongoose(processMongoose);
                        asyncMethod.BeginInvoke(hRecord, null, null);
                    }
                }
            }
            catch (Exception)
            {
                // Eat the exception
            }
        }

        /// <summary>
        /// Skips records that lack a name, address or MAC. A first sighting creates a 300000 ms
        /// (five-minute) one-shot timer, and later sightings push it back. For example, sightings
        /// at 0 and 4 minutes mean the host is reported lost at 9 minutes unless it is seen again.
        /// </summary>
        private void processMongoose(HostRecord mr)
        {
            try
            {
                lock (_lockObject)
                {
                    if (mr.displayName != null &&
                        mr.llAddress != null &&
                        mr.mac != null)
                    {
                        if (_macsFound.ContainsKey(mr.mac))
                        {
                            Timer timer = _macsFound[mr.mac];
                            // Timeout.Infinite as the period keeps the timer one-shot.
                            timer.Change(300000, Timeout.Infinite);
                        }
                        else
                        {
                            // The MAC is the timer's state, so TimeoutExpired knows which key to
                            // remove.
                            Timer timer = new Timer(new TimerCallback(TimeoutExpired), mr.mac, 300000, Timeout.Infinite);                        
                            _macsFound.Add(mr.mac, timer);
                        }

                        mr.hostModel = 101;    // network audio host

                        // Notify the layer above us that we've found a new host
                        if (OnMongooseDetected != null)
                            OnMongooseDetected(mr.mac, mr.llAddress, _networkInterface);

                        // Notify the layer above us that we've added a new host

                        if (OnMongooseAdded != null)
                            OnMongooseAdded.BeginInvoke(mr, _networkInterface, null, null);
                    }
                }
            }
            catch (Exception e)
            {
                NorteVikrary.log(true, "MongooseDetector.processMongoose: Exception occured\n{0}\n{1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. OnMongooseLost is queued with BeginInvoke, so
        /// its handlers run on another thread and not inside the lock.
        /// </summary>
        private void TimeoutExpired(object state)
        {
            try
            {
                lock (_lockObject)
                {
                    string mac = (string) state;
                    NorteVikrary.log(false, "MongooseDetector.TimeoutExpired: Removing {0}", mac);
                    _macsFound[mac] = null;
                    _macsFound.Remove(mac);
                    if (OnMongooseLost != null)
                        OnMongooseLost.BeginInvoke(mac, null, null);
                }
            }
            catch(Exception e)
            {
                NorteVikrary.log(true, "MongooseDetector.TimeoutExpired: Exception occured\n{0}\n{1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Finds this detector's interface by Id among the current interfaces, skipping loopback,
        /// tunnel, down and non-multicast ones. It takes the first IPv4 unicast address and
        /// restarts on it. If none is found it only logs and leaves the detector inactive; this
        /// method does not retry. Exceptions, including bind failures, are logged and not thrown.
        /// </summary>
        internal void StartDetectingNoThrow()
        {
            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

                bool niFound = false;
                foreach (NetworkInterface ni in networkInterfaces)
                {
                    if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                        ni.OperationalStatus == OperationalStatus.Up &&
                        ni.SupportsMulticast == true &&
                        this.networkInterface.Id == ni.Id)
                    {
                        IPInterfaceProperties properties = ni.GetIPProperties();
                        foreach (UnicastIPAddressInformation unicast in properties.UnicastAddresses)
                            if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                niFound = true;
                                this._localEP = new IPEndPoint(unicast.Address, 5353);
                                break;
                            }
                        // Stops at the matching interface whether or not it had an IPv4 address.
                        break;
                    }
                }
                if (niFound)
                {
                    // Cleared before Close so the old socket's callback does not queue yet another
                    // restart.
                    _active = false;
                    _udpClient.Close();
                    StartDetecting();
                }
                else
                    NorteVikrary.log(true, "MongooseDetector.StartDetectingNoThrow: NIC index={0} not found!", this.networkInterface.GetIPProperties().GetIPv4Properties().Index.ToString());
            }
            catch (Exception e)
            {
                NorteVikrary.log(true, "MongooseDetector.StartDetectingNoThrow: Exception occured\n{0}\nStackTrace={1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// IPv4 interface index, used in log messages.
        /// </summary>
        internal int InterfaceIndex
        {
            get { return _networkInterface.GetIPProperties().GetIPv4Properties().Index; }
        }

        internal NetworkInterface networkInterface
        {
            get { return _networkInterface; }
        }

        /// <summary>
        /// True from a successful StartDetecting until a shutdown, a restart or a receive failure.
        /// </summary>
        internal bool Active
        {
            get { return _active; }
        }

        internal IPAddress IPAddress
        {
            get { return _localEP.Address; }
        }
    }
}
