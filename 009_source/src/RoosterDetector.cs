/*
 * Listens for UDP datagrams on port 4994 at one IPv4 address of a single network interface and
 * decodes each one as a protobuf HostDiscoveryMessage. For each broadcast announcement from a MAC
 * that has neither a finished connection nor one in progress, it asks the OnRoosterDetected
 * subscriber whether to connect. Devices are tracked by MAC in three collections: attempts in
 * progress, finished connections, and MACs ever found. RoosterConnection events move a MAC from
 * attempt to connection or drop it, and are relayed to this class's own events. Receiving runs as
 * a chain of BeginReceive callbacks. If the socket fails unexpectedly, a restart is posted to the
 * constructing thread's dispatcher, which finds the interface's IPv4 address again and rebinds.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Threading;

using ProtoBuf;

using Elsalix.common.messages.discovery;
    
namespace Elsalix.NorteVik
{
    internal class RoosterDetector
    {
        /// <summary>
        /// This first client is never bound; StartDetecting replaces it. The receive callback
        /// compares the client it finished on against this field to tell a replaced socket from the
        /// live one.
        /// </summary>
        private UdpClient _udpClient = new UdpClient();
        /// <summary>
        /// The address and port 4994 that the socket binds to. RestartDetector replaces it, and so
        /// does StartDetectingNoThrow, which uses the interface's first IPv4 unicast address.
        /// </summary>
        private IPEndPoint _localEP;
        private IPEndPoint _multicastEP = new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353);
        private NetworkInterface _networkInterface = null;
        /// <summary>
        /// Set by StartDetecting and ManualAdd. It is cleared by Shutdown, and by the receive error
        /// path before a restart is posted, so a socket closed by Shutdown does not trigger a
        /// restart.
        /// </summary>
        private bool _active = false;
        /// <summary>
        /// MACs whose connection completed at least once. Losing a connection does not remove a MAC
        /// from here; only Shutdown clears the list, raising OnRoosterLost for each entry first.
        /// </summary>
        private List<string> _macsFound = new List<string>();
        /// <summary>
        /// MACs with a broadcast-started connection underway, so repeated announcements from one
        /// device do not start parallel connections. A MAC is removed on completion, on loss, or
        /// when Connect throws.
        /// </summary>
        private List<string> _activeConnAttempts = new List<string>();
        /// <summary>
        /// The dispatcher of the thread that built the detector. Restarts are queued here so they
        /// run on that thread rather than on the socket callback thread.
        /// </summary>
        private Dispatcher _restartDispatcher;
        private RestartHandler _restartHandler;
        /// <summary>
        /// Finished connections keyed by MAC. Rename and Locate look up entries here, and a MAC
        /// present here makes processResponse ignore that device's announcements.
        /// </summary>
        private Dictionary<string, RoosterConnection> _roosterConnections = new Dictionary<string, RoosterConnection>();

        private IAsyncResult _asyncResult;

        /// <summary>
        /// The returned bool decides whether the detector connects to the announcing device; with
        /// no subscriber, nothing connects.
        /// </summary>
        internal delegate bool RoosterDetectedHandler(string mac, string address, NetworkInterface NIC);
        internal event RoosterDetectedHandler OnRoosterDetected = null;

        internal delegate void RoosterAddedHandler(HostRecord rooster, NetworkInterface NIC);
        internal event RoosterAddedHandler OnRoosterAdded = null;

        internal delegate void RoosterLostHandler(string MAC);
        internal event RoosterLostHandler OnRoosterLost = null;

        internal delegate void RoosterLocateHandler(string MAC, bool locateOn);
        internal event RoosterLocateHandler OnRoosterLocate = null;

        private delegate void RestartHandler();

        internal delegate void ErrorHandler();

        /// <summary>
        /// No socket is opened here; StartDetecting must be called to begin receiving.
        /// </summary>
        internal RoosterDetector(NetworkInterface netInterface, IPAddress address)
        {
            if (NorteVikrary.Verbose)
            {
                NorteVikrary.log(false, "RoosterDetector created on {0}, {1}", netInterface.GetIPProperties().GetIPv4Properties().Index.ToString(), address.ToString());
            }
            _networkInterface = netInterface;
            _localEP = new IPEndPoint(address, 4994);
            _restartDispatcher = Dispatcher.CurrentDispatcher;
            _restartHandler = StartDetectingNoThrow;
        }

        /// <summary>
        /// Connects straight to the given address, skipping the broadcast path and
        /// _activeConnAttempts. Completion goes to rc_OnManualConnectionComplete, which stores the
        /// connection under its MAC. _active becomes true even when no socket is receiving.
        /// </summary>
        internal void ManualAdd(string address, DiscoServerInstance.ManualAddReturn mar)
        {
            NorteVikrary.log(false, "RoosterDetector.ManualAdd: address={0}", address);
 
            RoosterConnection rc = new RoosterConnection(IPAddress.Parse(address));

            rc.OnConnectionComplete += rc_OnManualConnectionComplete;
            rc.OnConnectionLost += rc_OnConnectionLost;
            rc.OnConnectionLocate += rc_OnConnectionLocate;
            
            rc.Connect(mar);
            _active = true;
        }

        /// <summary>
        /// Closes the current socket, then rebinds on the new address. Once _udpClient has been
        /// replaced, the closed socket's pending receive reaches its callback with a different
        /// client and returns without restarting.
        /// </summary>
        internal void RestartDetector(IPAddress address)
        {
            NorteVikrary.log(false, "RoosterDetector.RestartDetector: address={0}", address.ToString());
            
            if (_udpClient != null)
            {
                _udpClient.Close();
            }

            _localEP = new IPEndPoint(address, 4994);
            StartDetecting();
        }

        /// <summary>
        /// ReuseAddress lets this bind share address and port with other sockets bound with that
        /// option. The receive chain starts here, and each completed receive in startReceiving
        /// issues the next one.
        /// </summary>
        internal void StartDetecting()
        {
            if (NorteVikrary.Verbose)
            {
                NorteVikrary.log(false, "RoosterDetector.StartDetecting on {0}, {1}", InterfaceIndex.ToString(), _localEP.Address.ToString());
            }

            _udpClient = new UdpClient();
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            _udpClient.Client.Bind(_localEP);

            _asyncResult = _udpClient.BeginReceive(new AsyncCallback(startReceiving), _udpClient);

            _active = true;
        }

        /// <summary>
        /// Shuts down every stored connection, then empties the map. It leaves the socket,
        /// _macsFound and _activeConnAttempts untouched.
        /// </summary>
        internal void Disconnect()
        {
            // Values are copied out first, so the dictionary is not being enumerated if a Shutdown
            // call raises rc_OnConnectionLost, which removes entries.
            List<RoosterConnection> rcToRemove = new List<RoosterConnection>();

            foreach( KeyValuePair<string, RoosterConnection> keyValue in _roosterConnections)
            {
                rcToRemove.Add(keyValue.Value);
            }

            foreach (RoosterConnection rc in rcToRemove)
            {
                rc.Shutdown();
            }
            
            _roosterConnections.Clear();
        }

        internal void Shutdown()
        {
            if (NorteVikrary.Verbose)
            {
                NorteVikrary.log(false, "RoosterDetector.Shutdown on {0}, {1}", InterfaceIndex.ToString(), _localEP.Address.ToString());
            }
            else
            {
                NorteVikrary.log(false, "RoosterDetector.Shutdown");
            }

            // _active is cleared before Close so that the receive callback's
            // ObjectDisposedException path returns instead of posting a restart.
            _active = false;
            _udpClient.Close();

            // Every MAC ever found is reported lost, even one already reported by
            // rc_OnConnectionLost. Connections themselves are not shut down here; Disconnect does
            // that.
            if (OnRoosterLost != null)
            {
                foreach (string mac in _macsFound)
                {
                    OnRoosterLost(mac);
                }
            }

            _macsFound.Clear();
            _activeConnAttempts.Clear();
        }

        internal void Rename(string mac, string name)
        {
            NorteVikrary.log(false, "RoosterDetector.Rename: mac={0}, name={1}", mac, name);

            // Unknown MACs, including those still only in _activeConnAttempts, are ignored.
            if (_roosterConnections.ContainsKey(mac))
            {
                _roosterConnections[mac].Rename(name);
            }
        }

        internal void Locate(string mac, bool locateOn)
        {
            NorteVikrary.log(false, "RoosterDetector.Locate: mac={0}, name={1}", mac, locateOn.ToString());

            if (_roosterConnections.ContainsKey(mac))
            {
                _roosterConnections[mac].Locate(locateOn);
            }
        }

        internal NetworkInterface networkInterface
        {
            get
            {
                return _networkInterface;
            }
        }

        /// <summary>
        /// The interface's IPv4 index, used only in log messages here.
        /// </summary>
        internal int InterfaceIndex
        {
            get
            {
                return _networkInterface.GetIPProperties().GetIPv4Properties().Index;
            }
        }
        
        internal bool Active
        {
            get
            {
                return _active;
            }
        }

        internal IPAddress IPAddress
        {
            get
            {
                return _localEP.Address;
            }
        }

        /// <summary>
        /// This callback runs on a worker thread. The client is taken from AsyncState rather than
        /// from the field, so a callback from a replaced socket can be recognised.
        /// </summary>
        private void startReceiving(IAsyncResult result)
        {
            UdpClient client = (UdpClient)result.AsyncState;
            try
            {
                IPEndPoint source = new IPEndPoint(IPAddress.Any, 0);

                // EndReceive overwrites source with the sender's endpoint.
                byte[] response = client.EndReceive(result, ref source);

                // processResponse catches its own exceptions, so one bad datagram does not end the
                // receive chain.
                processResponse(response, source);

                _asyncResult = client.BeginReceive(new AsyncCallback(startReceiving), client);
            }
            catch (System.ObjectDisposedException ode)
            {
                NorteVikrary.log(false, "RoosterDetector.startReceiving: UDP socket closed {0}, {1}, {2}, {3}", InterfaceIndex.ToString(), IPAddress.ToString(), ode.Message, ode.StackTrace);
                // A closed socket is expected after Shutdown (_active false) or after replacement
                // by a newer client; in both cases the chain just ends. Otherwise the socket
                // closed unexpectedly, so it is marked inactive and a restart is queued.
                if (!_active || client != _udpClient)
                {
                    return;
                }
                _active = false;
                _restartDispatcher.BeginInvoke(_restartHandler, new object[0]);
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "RoosterDetector.startReceiving: Exception occurred {0}, {1}, {2}, {3}", InterfaceIndex.ToString(), IPAddress.ToString(), ex.Message, ex.StackTrace);
                // For any other error a restart is queued whenever this is still the current
                // client, even if _active is already false. For example, a SocketException from
                // EndReceive on the live client posts StartDetectingNoThrow. On every error path
                // the chain stops, because BeginReceive is not reissued.
                if (client != _udpClient)
                {
                    return;
                }
                _active = false;
                _restartDispatcher.BeginInvoke(_restartHandler, new object[0]);
            }
        }

        private void processResponse(byte[] response, IPEndPoint source)
        {
            try
            {
                MemoryStream m = new MemoryStream(response);

                // The whole datagram is parsed as one protobuf message. A malformed one throws and
                // is logged by the outer catch.
                HostDiscoveryMessage dMessage = Serializer.Deserialize<HostDiscoveryMessage>(m);

                if (dMessage.messageType != HostDiscoveryMessage.MessageType.BroadcastAnnouncement)
                {
                    NorteVikrary.log(false, "RoosterDetector.processResponse: Something other than a HAL Broadcast received from {0} on UDP Port 4994.", source.Address.ToString());
                    return;
                }


                string mac = dMessage.broadcastAnnouncement.mac;

                // An announcement from an already connected MAC is dropped silently; one from a
                // MAC with an attempt underway is only logged.
                if (!_roosterConnections.ContainsKey(mac))
                {
                    if (!_activeConnAttempts.Contains(mac))
                    {
                        if (NorteVikrary.Verbose)
                        {
                            NorteVikrary.log(false, "RoosterDetector.processResponse: Broadcast Received (Initial): mac={0}, address={1}", mac, source.Address.ToString());
                        }

                        // Tell the Server object about the received Broadcast
                        bool addRooster = false;
                        if (OnRoosterDetected != null)
                        {
                            addRooster = OnRoosterDetected(mac, source.Address.ToString(), _networkInterface);
                        }

                        if (addRooster)
                        {
                            // The MAC is recorded before Connect. If Connect raises completion or
                            // loss synchronously, those handlers remove it, and repeat broadcasts
                            // meanwhile see the attempt.
                            _activeConnAttempts.Add(mac);

                            RoosterConnection rc = new RoosterConnection(source.Address, mac);

                            rc.OnConnectionComplete += rc_OnConnectionComplete;
                            rc.OnConnectionLost += rc_OnConnectionLost;
                            rc.OnConnectionLocate += rc_OnConnectionLocate;
                            try
                            {
                                rc.Connect();
                            }
                            catch(Exception)
                            {
                                NorteVikrary.log(false, "RoosterDetector.processResponse: Exception connecting to HAL at {0}",source.Address.ToString() );

                                // Handlers are detached and the MAC is dropped from attempts, so
                                // that MAC's next announcement can try again.
                                rc.OnConnectionComplete -= rc_OnConnectionComplete;
                                rc.OnConnectionLost -= rc_OnConnectionLost;
                                rc.OnConnectionLocate -= rc_OnConnectionLocate;
                                if (_activeConnAttempts.Contains(mac))
                                {
                                    _activeConnAttempts.Remove(mac);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (NorteVikrary.Verbose)
                        {
                            NorteVikrary.log(false, "RoosterDetector.processResponse: Already attempting to connect to mac={0}, address={1}", mac, source.Address.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "RoosterDetector.processResponse: Exception Occured: {0}\nStackTrace={1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Relays a locate change from a connection to OnRoosterLocate. Subscriber exceptions are
        /// logged, not propagated.
        /// </summary>
        private void rc_OnConnectionLocate(string mac, bool locateOn)
        {
            try
            {
                NorteVikrary.log(false, "RoosterDetector.rc_OnConnectionLocate: mac={0}, locateOn={1}", mac, locateOn.ToString());

                if (OnRoosterLocate != null)
                {
                    OnRoosterLocate(mac, locateOn);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "RoosterDetector.rc_OnConnectionLocate: Exception Occured: {0}\nStackTrace={1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes the MAC from both attempts and connections, so its next broadcast triggers a
        /// fresh connect. OnRoosterLost is raised even when the MAC was not being tracked.
        /// </summary>
        private void rc_OnConnectionLost(string mac)
        {
            try
            {
                NorteVikrary.log(false, "RoosterDetector.rc_OnConnectionLost: mac={0}", mac);

                if (_activeConnAttempts.Contains(mac))
                {
                    _activeConnAttempts.Remove(mac);
                }

                if (_roosterConnections.ContainsKey(mac))
                {
                    _roosterConnections.Remove(mac);
                    NorteVikrary.log(false, "RoosterDetector.rc_OnConnectionLost: Rooster Lost: {0}", mac);
                }
                else
                {
                    NorteVikrary.log(false, "RoosterDetector.rc_OnConnectionLost: Rooster Lost, MAC not found: {0}", mac);
                }

                if (OnRoosterLost != null)
                {
                    OnRoosterLost(mac);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "RoosterDetector.rc_OnConnectionLost: : Exception Occured: {0}\nStackTrace={1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles completion of a broadcast-started connection by moving its MAC from attempts to
        /// connections.
        /// </summary>
        private void rc_OnConnectionComplete(RoosterConnection connection)
        {
            try
            {
                string mac = connection.Record.mac;

                if (!_macsFound.Contains(mac))
                {
                    _macsFound.Add(mac);
                }

                if (_activeConnAttempts.Contains(mac))
                {
                    _activeConnAttempts.Remove(mac);
                }

                // If the MAC already has a stored connection, that entry is kept and this one is
                // not stored, but OnRoosterAdded still fires with this connection's record.
                if (!_roosterConnections.ContainsKey(mac))
                {
                    _roosterConnections.Add(mac, connection);

                    NorteVikrary.log(false, "RoosterDetector.rc_OnConnectionComplete: connection.ConnectionAddress={0}, HostRecord {1}", connection.ConnectionAddress, NorteVikrary.hostRecordToString(connection.Record));
                }

                if (OnRoosterAdded != null)
                {
                    OnRoosterAdded(connection.Record, _networkInterface);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "RoosterDetector.rc_OnConnectionLocate: Exception Occured: {0}\nStackTrace={1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// The same as rc_OnConnectionComplete, except that for a new MAC the record's
        /// manualAddress is set to the address actually connected.
        /// </summary>
        private void rc_OnManualConnectionComplete(RoosterConnection connection)
        {
            try
            {
                NorteVikrary.log(false, "RoosterDetector.rc_OnManualConnectionComplete: connection.ConnectionAddress={0}", connection.ConnectionAddress);

                string mac = connection.Record.mac;

                if (!_macsFound.Contains(mac))
                {
                    _macsFound.Add(mac);
                }

                if (_activeConnAttempts.Contains(mac))
                {
                    _activeConnAttempts.Remove(mac);
                }

                if (!_roosterConnections.ContainsKey(mac))
                {
                    _roosterConnections.Add(mac, connection);
                    HostRecord hostRec = connection.Record;
                    // This only happens when the MAC is new. For an already stored MAC,
                    // OnRoosterAdded receives the record without manualAddress being set here.
                    hostRec.manualAddress = connection.ConnectionAddress;

                    NorteVikrary.log(false, "RoosterDetector.rc_OnManualConnectionComplete: mac={0}, version={1}.{2}.{3}.{4}",
                                        hostRec.mac, hostRec.version.major.ToString(), hostRec.version.minor.ToString(), hostRec.version.revision.ToString(), hostRec.version.build.ToString());
                    NorteVikrary.log(false, "RoosterDetector.rc_OnManualConnectionComplete: displayName={0}, manualAddress={1}, llAddress={2}, dhcpAddress={3}, healthStatus={4}",
                                        hostRec.displayName, hostRec.manualAddress, hostRec.llAddress, hostRec.dhcpAddress, hostRec.healthStatus.ToString());
                }

                if (OnRoosterAdded != null)
                {
                    OnRoosterAdded(connection.Record, _networkInterface);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "RoosterDetector.rc_OnManualConnectionComplete: Exception Occured: {0}\nStackTrace={1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Queued on the dispatcher after a receive failure. It finds this detector's interface by
        /// Id among interfaces that are up, support multicast, and are neither loopback nor tunnel.
        /// It then takes the first IPv4 unicast address.
        /// </summary>
        private void StartDetectingNoThrow()
        {
            try
            {
                NetworkInterface[] allInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                bool found = false;

                foreach (NetworkInterface eth in allInterfaces)
                {
                    if ((eth.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        && (eth.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                        && (eth.OperationalStatus == OperationalStatus.Up)
                        && (eth.SupportsMulticast)
                        && (networkInterface.Id == eth.Id))
                    {
                        IPInterfaceProperties ip = eth.GetIPProperties();
                        foreach (UnicastIPAddressInformation ipi in ip.UnicastAddresses)
                        {
                            if (ipi.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                found = true;
                                _localEP = new IPEndPoint(ipi.Address, 4994);
                                // This break leaves only the address loop; the outer break below
                                // stops the interface scan once the matching interface was
                                // examined.
                                break;
                            }

                        }
                        break;
                    }
                }
                if (found)
                {
                    // The failed client is closed before StartDetecting replaces it.
                    _udpClient.Close();
                    StartDetecting();
                }
                else
                {
                    // Reached when the interface is down, filtered out, or has no IPv4 address.
                    // Nothing is rescheduled, so the detector stays inactive until RestartDetector
                    // or StartDetecting is called.
                    NorteVikrary.log(true, "RoosterDetector.StartDetectingNoThrow: NIC index={0} not found!", InterfaceIndex.ToString());
                }
            }
            catch (Exception ex)
            {
                // Failures, including a bind error inside StartDetecting, are logged and
                // swallowed, because this runs from the dispatcher with no caller to report to.
                NorteVikrary.log(true, "RoosterDetector.StartDetectingNoThrow: Exception occured\n{0}\nStackTrace={1}", ex.Message, ex.StackTrace);
            }
        }
    }
}
