/*
 * Keeps one RoosterDetector for each usable network interface and passes their events out through
 * its own events. An interface is usable when it is up, supports multicast, is neither loopback
 * nor tunnel, and has an IPv4 unicast address; the detector is bound to the first such address.
 * The constructor builds the detectors and StartDetecting starts them. Address-change
 * notifications from the OS are debounced by a five-second one-shot timer. Its callback reconciles
 * the list: it restarts detectors whose address changed, creates and starts detectors for new
 * interfaces, and shuts down those whose interface is gone or down. The detector list is also the
 * lock object for every pass over it.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Elsalix.common.messages.discovery;
namespace Elsalix.NorteVik
{
    /// <summary>
    /// Handles the detection of roosters.  It manages the
    /// creation of RoosterDetectors for the available NICs
    /// on the system.
    /// </summary>
    internal class MasterRoosterDetector
    {
        /// <summary>
        /// A handler to which the detection of a rooster is passed.
        /// </summary>
        /// <returns>false if the rooster is no logner in use and
        /// can be deleted.  Otherwise return true.</returns>
        internal delegate bool DetectRoosterEventHandler(String mac, String address, NetworkInterface NIC);
        /// <summary>
        /// Raised for each detection a detector forwards. With several subscribers, only the last
        /// one's return value reaches the detector, as with any multicast delegate that returns a
        /// value.
        /// </summary>
        internal event DetectRoosterEventHandler OnDetectRooster;

        /// <summary>
        /// A handler to which the addition of a rooster is passed.
        /// </summary>
        internal delegate void AddRoosterEventHandler(HostRecord rooster, NetworkInterface NIC);
        internal event AddRoosterEventHandler OnAddRooster;

        /// <summary>
        /// A handler to which the loss of a rooster is passed.
        /// </summary>
        internal delegate void RemoveRoosterEventHandler(String MAC);
        internal event RemoveRoosterEventHandler OnRemoveRooster;

        /// <summary>
        /// A handler to which the locate of a rooster is passed.
        /// </summary>
        internal delegate void LocateRoosterEventHandler(String MAC, Boolean locateOn);
        internal event LocateRoosterEventHandler OnLocateRooster;

        internal enum MasterRoosterDetectorState
        {
            Stopped,
            Starting,
            Running,
            Stopping,
            Broken
        }

        /// <summary>
        /// One entry per usable interface; every read or change happens under a lock on this list
        /// itself. Entries that a rescan shuts down stay here, so later scans can match them by
        /// interface Id.
        /// </summary>
        private List<RoosterDetector> _roosterDetectors = new List<RoosterDetector>();

        private MasterRoosterDetectorState _state;

        /// <summary>
        /// Non-null from the first address-change notification until its callback runs; while it is
        /// set, further notifications start no new timer.
        /// </summary>
        private System.Threading.Timer _netChangeTimer;

        internal MasterRoosterDetector()
        {
            // Detectors are built but not started here; a caller must call StartDetecting
            // afterwards.
            CreateRoosterDetectors();

            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);

        }

        /// <summary>
        /// manually add a host that did not respond without 
        /// needing to find it already on the network
        /// </summary>
        internal void ManualAdd(String address, DiscoServerInstance.ManualAddReturn mar)
        {
            NorteVikrary.log(false, "MasterRoosterDetector.ManualAdd: address = {0}", new string[] { address });

            // The route lookup yields an interface index, which is matched below against each
            // detector's InterfaceIndex; 0 is taken to mean no route.
            int index = ManageRouting.GetBestRoute(address);

            // If the route can't be determined, then throw an exception
            if (index == 0)
                throw new Exception("Error determining route to host");

            bool found = false;
            // The lock covers the whole loop, including the detector's ManualAdd call, so the list
            // cannot change mid-scan.
            lock (_roosterDetectors)
            foreach (RoosterDetector rd in _roosterDetectors)
            {
                if (rd.InterfaceIndex == index)
                {
                    found = true;
                    rd.ManualAdd(address, mar);
                    break;
                }
            }

            // When no detector sits on the routed interface, for example because that interface
            // failed the eligibility tests at creation, the caller's callback gets Failed with 0
            // instead of an exception, unlike the no-route case above.
            if (!found)
            {
                NorteVikrary.log(true, "MasterRoosterDetector.ManualAdd: Interface ({0}) not found for address ({1})",
                    new string[] { index.ToString(), address });
                mar(address, DiscoClientMessages.ManualAddComplete.Result.Failed, 0);

            }
        }


        /// <summary>
        /// Used to restart the detector mechanism.
        /// </summary>
        internal void Restart()
        {
            // Runs entirely on the calling thread and blocks it for at least twenty seconds: ten
            // after the old detectors are shut down and ten after the new ones are built, before
            // they are started.
            NorteVikrary.log(false, "MasterRoosterDetector.Restart", new string[] { });
            // shutdown and destroy current detectors, if any
            ClearRoosterDetectors();
            Thread.Sleep(10 * 1000);

            // The new set is rebuilt from the current interfaces, so its count can differ from
            // that of the cleared set.
            CreateRoosterDetectors();
            Thread.Sleep(10 * 1000);

            StartDetecting();
        }
        /// <summary>
        /// Start listening, sending, and waiting.
        /// </summary>
        internal void StartDetecting()
        {
            // Starts only the detectors in the list at call time; detectors that the timer rescan
            // adds later are started there instead.
            NorteVikrary.log(false, "MasterRoosterDetector.StartDetecting: {0} detectors", new string[] { _roosterDetectors.Count.ToString() });
            lock (_roosterDetectors)
            foreach (RoosterDetector rd in _roosterDetectors)
            {
                rd.StartDetecting();
            }
        }

        internal void Rename(string mac, string name)
        {
            NorteVikrary.log(false, "MasterRoosterDetector.Rename: mac={0}, name={1}", new string[] { mac, name });
            // Sent to every detector in the list, including any a rescan has shut down; no
            // filtering by MAC happens here. Locate and Disconnect below work the same way.
            lock (_roosterDetectors)
            foreach (RoosterDetector rd in _roosterDetectors)
            {
                rd.Rename(mac, name);
            }
        }

        internal void Locate(string mac, bool locateOn)
        {
            NorteVikrary.log(false, "MasterRoosterDetector.Locate: mac={0}, locateOn={1}", new string[] { mac, locateOn.ToString() });
            lock (_roosterDetectors)
            foreach (RoosterDetector rd in _roosterDetectors)
            {
                rd.Locate(mac, locateOn);
            }
        }

        internal void Disconnect()
        {
            NorteVikrary.log(false, "MasterRoosterDetector.Disconnect", new string[] { });
            lock (_roosterDetectors)
            foreach (RoosterDetector rd in _roosterDetectors)
            {
                rd.Disconnect();
            }
        }


        /// <summary>
        /// Shutdown and clear roosterDetector list.
        /// </summary>
        private void ClearRoosterDetectors()
        {
            NorteVikrary.log(false, "MasterRoosterDetector.ClearRoosterDetectors", new string[] { });
            lock (_roosterDetectors)
            {
            foreach (RoosterDetector rd in _roosterDetectors)
            {
                // Each detector is shut down and then unsubscribed. Removing a freshly created
                // delegate works because delegates for the same method on the same instance
                // compare equal.
                rd.Shutdown();
                rd.OnRoosterDetected -= new RoosterDetector.RoosterDetectedHandler(rd_OnRoosterDetected);
                rd.OnRoosterAdded -= new RoosterDetector.RoosterAddedHandler(rd_OnRoosterAdded);
                rd.OnRoosterLost -= new RoosterDetector.RoosterLostHandler(rd_OnRoosterLost);
                rd.OnRoosterLocate -= new RoosterDetector.RoosterLocateHandler(rd_OnRoosterLocate);
            }

            // Clearing happens under the same lock, so StartDetecting or a rescan waits instead of
            // seeing detectors mid-teardown.
            _roosterDetectors.Clear();
            }
        }

        /// <summary>
        /// Create a new list of roosterdetectors
        /// </summary>
        private void CreateRoosterDetectors()
        {
            NorteVikrary.log(false, "MasterRoosterDetector.CreateRoosterDetectors", new string[] { });
            // Detectors are created in the order the OS lists its interfaces.
            NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface ni in nis)
            {
                // Loopback and tunnel interfaces, and those not up or without multicast, get no
                // detector; the same four tests recur in RestartDetector and the rescan.
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                    ni.OperationalStatus == OperationalStatus.Up &&
                    ni.SupportsMulticast)
                {

                    IPInterfaceProperties ipip = ni.GetIPProperties();

                    foreach (UnicastIPAddressInformation uipai in ipip.UnicastAddresses)
                    {
                        // Only the first IPv4 address is used, so an interface with two IPv4
                        // addresses gets one detector and one with only IPv6 addresses gets none.
                        if (uipai.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            CreateDetector(ni, uipai);
                            break;
                        }
                    }
                }
            }


        }

        private RoosterDetector CreateDetector(NetworkInterface ni, UnicastIPAddressInformation uipi)
        {
            RoosterDetector rd;

            // The interface index is looked up only for this verbose log line.
            if (NorteVikrary.Verbose)
            {
                NorteVikrary.log(false, "MasterRoosterDetector: creating detector on {0}, {1}", new String[] {
                ni.GetIPProperties().GetIPv4Properties().Index.ToString(), 
                uipi.Address.ToString()});
            }
            rd = new RoosterDetector(ni, uipi.Address);
            // Handlers are attached before the detector is listed, so anything that reaches it
            // through the list finds its forwarders already in place.
            rd.OnRoosterDetected += new RoosterDetector.RoosterDetectedHandler(rd_OnRoosterDetected);
            rd.OnRoosterAdded += new RoosterDetector.RoosterAddedHandler(rd_OnRoosterAdded);
            rd.OnRoosterLost += new RoosterDetector.RoosterLostHandler(rd_OnRoosterLost);
            rd.OnRoosterLocate += new RoosterDetector.RoosterLocateHandler(rd_OnRoosterLocate);
            // The rescan calls this while already holding the same lock; Monitor locks can be
            // re-entered on the same thread.
            lock (_roosterDetectors)
            _roosterDetectors.Add(rd);
            // Returned so the rescan can start the new detector at once.
            return rd;

        }

        private void RestartDetector(RoosterDetector rd, NetworkInterface ni)
        {
            // Re-checks eligibility, so a detector whose interface fails the tests here is left as
            // it is rather than restarted.
            if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                    ni.OperationalStatus == OperationalStatus.Up &&
                    ni.SupportsMulticast)
            {

                IPInterfaceProperties ipip = ni.GetIPProperties();

                foreach (UnicastIPAddressInformation uipai in ipip.UnicastAddresses)
                {
                    if (uipai.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        NorteVikrary.log(false, "MasterRoosterDetector: restarting detector on {0} {1}", new String[] {
                        ipip.GetIPv4Properties().Index.ToString(), 
                        uipai.Address.ToString()});

                        // Rebinds the existing detector to the interface's first IPv4 address, the
                        // same address the rescan compared against.
                        rd.RestartDetector(uipai.Address);
                        break;
                    }
                }
            }
        }

        private Boolean rd_OnRoosterDetected(String mac, String address, NetworkInterface NIC)
        {
            // The initial true is always overwritten. False comes back when nobody subscribes or
            // the subscriber throws, which by the delegate's contract tells the detector the
            // rooster can be deleted.
            Boolean found = true;
            try
            {
                NorteVikrary.log(false, "MasterRoosterDetector.rd_OnRoosterDetected: {0}, {1}", new string[] { address, NIC.Name });
                if (OnDetectRooster != null)
                {
                    found = OnDetectRooster(mac, address, NIC);
                }
                else
                {
                    found = false;
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "MasterRoosterDetector.rd_OnRoosterDetected Exception Caught: {0}\nStack Trace: {1}",
                    new string[] { ex.Message, ex.StackTrace });
                found = false;
            }

            return found;
        }

        private void rd_OnRoosterAdded(HostRecord rooster, NetworkInterface NIC)
        {
            // Subscriber exceptions are logged and swallowed here and in the other forwarders, so
            // they never reach the detector that raised the event.
            try
            {
                NorteVikrary.log(false, "MasterRoosterDetector.rd_OnRoosterAdded: {0}", new String[] { rooster.mac });
                if (OnAddRooster != null)
                {
                    OnAddRooster(rooster, NIC);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "MasterRoosterDetector.rd_OnRoosterAdded Exception Caught: {0}\nStack Trace: {1}",
                    new string[] { ex.Message, ex.StackTrace });
            }
        }

        private void rd_OnRoosterLost(String MAC)
        {
            try
            {

                NorteVikrary.log(false, "MasterRoosterDetector.rd_OnRoosterLost: {0}", new String[] { MAC });
                if (OnRemoveRooster != null)
                {
                    OnRemoveRooster(MAC);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "MasterRoosterDetector.rd_OnRoosterLost Exception Caught: {0}\nStack Trace: {1}",
                    new string[] { ex.Message, ex.StackTrace });
            }
        }

        private void rd_OnRoosterLocate(String MAC, Boolean locateOn)
        {
            try
            {
                NorteVikrary.log(false, "MasterRoosterDetector.rd_OnRoosterLocate: {0}", new String[] { MAC });
                if (OnLocateRooster != null)
                {
                    OnLocateRooster(MAC, locateOn);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "MasterRoosterDetector.rd_OnRoosterLocate Exception Caught: {0}\nStack Trace: {1}",
                    new string[] { ex.Message, ex.StackTrace });
            }
        }

        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            try
            {
                NorteVikrary.log(false, "MasterRoosterDetector.NetworkChange_NetworkAddressChanged", new string[] { });

                // Example: address changes at 0, 1 and 3 seconds create one timer at 0 that fires
                // at 5; a change at 6 seconds starts a fresh timer.
                if (_netChangeTimer == null)
                {
                    NorteVikrary.log(false, "MasterRoosterDetector:NetworkChange_NetworkAddressChanged - starting timer", new string[] { });
                    // One-shot: due in 5000 ms with an infinite period, so it fires once.
                    _netChangeTimer = new Timer(NetChangeTimeoutExpired, null, 5000, Timeout.Infinite);
                }
            }
            catch (Exception ex)
            {
                NorteVikrary.log(true, "MasterRoosterDetector.NetworkChange_NetworkAddressChanged Exception Caught: {0}\nStack Trace: {1}",
                    new string[] { ex.Message, ex.StackTrace });
            }

        }

        private void NetChangeTimeoutExpired(object state)
        {
            try
            {
                NorteVikrary.log(false, "MasterRoosterDetector.NetChangeTimeoutExpired", new string[] { });

                // Cleared first so that a change arriving during this rescan schedules another
                // pass instead of being dropped.
                _netChangeTimer = null;

                NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();

                // Both passes run under one lock, so calls such as Rename or ManualAdd wait until
                // the list is reconciled.
                lock (_roosterDetectors)
                {
                // look for changed or new nics
                foreach (NetworkInterface ni in nis)
                {
                    if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                        ni.OperationalStatus == OperationalStatus.Up &&
                        ni.SupportsMulticast)
                    {

                        IPInterfaceProperties ipip = ni.GetIPProperties();

                        foreach (UnicastIPAddressInformation uipai in ipip.UnicastAddresses)
                        {
                            if (uipai.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // found working nic

                                bool found = false;
                                foreach (RoosterDetector rd in _roosterDetectors)
                                {
                                    // Detectors are matched to interfaces by Id, not by address,
                                    // so an address change on the same NIC restarts the existing
                                    // detector.
                                    if (rd.networkInterface.Id == ni.Id)
                                    {
                                        // changed address?
                                        if (!rd.Active || !uipai.Address.Equals(rd.IPAddress))
                                        {
                                            RestartDetector(rd, ni);
                                        }
                                        found = true;
                                        break;
                                    }
                                }

                                // Only the first IPv4 address counts either way, so the address
                                // loop ends here; only an interface with no detector falls through
                                // to creation.
                                if (found)
                                    break;

                                // Each new interface gets a detector that is started at once,
                                // unlike those built by the constructor.
                                RoosterDetector rd2 = CreateDetector(ni, uipai);
                                rd2.StartDetecting();
                                break;

                            }
                        }
                    }


                }

                bool connected;
                // look for anything we had that no longer is.
                foreach (RoosterDetector rd in _roosterDetectors)
                {
                    connected = false;
                    foreach (NetworkInterface ni in nis)
                    {
                        // This pass tests only presence and Up status, so an interface that stays
                        // up but loses multicast or its IPv4 address keeps its detector.
                        if (rd.networkInterface.Id == ni.Id && ni.OperationalStatus == OperationalStatus.Up)
                        {
                            connected = true;
                            break;
                        }
                    }

                    if (!connected)
                    {
                        NorteVikrary.log(false, "MasterRoosterDetector.NetChangeTimeoutExpired: shutting down detector", new string[] { });
                        // Shut down but left in the list, so a later rescan that finds the
                        // interface up again matches it by Id instead of creating a second
                        // detector.
                        rd.Shutdown();
                    }
                }
                }


            }
            catch (Exception ex)
            {
                // An exception here ends the rescan part way; the timer field was already cleared,
                // so the next address change schedules a new pass.
                NorteVikrary.log(true, "MasterRoosterDetector.NetChangeTimeoutExpired: Exception Caught: {0}\nStack Trace: {1}",
                    new string[] { ex.Message, ex.StackTrace });
            }
        }


    }
}
