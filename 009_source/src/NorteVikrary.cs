using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Elsalix.common.messages.discovery;
using System.Threading;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;


namespace Elsalix.NorteVik
{
   

    /// <summary>
    /// Ties the detectors to the disco server. A host announced by a detector needs a link-local
    /// address on our side and a host route before it is stored and passed to clients. Hosts are
    /// keyed by MAC in a static dictionary shared by all instances.
    /// </summary>
    public class NorteVikrary
    {
        public enum State { Stopped, Starting, Running, Stopping };
        // Log files are cycled so they can't grow without limit.  Both files are protected by a mutex
        private class filelogger
        {
            /// <summary>
            /// Static and unnamed, so it serializes writes across every filelogger in this process
            /// only.
            /// </summary>
            private static Mutex _mutex = new Mutex();
            private string _basefilename;
            private StreamWriter _sw1, _sw2;
            private int _lineCount;
            private int _maxWriteCount;
            private int _cycleLineCount;

            internal filelogger(string BaseFileNname, int MaxWriteCount)
            {
                _basefilename = BaseFileNname;
                _maxWriteCount = MaxWriteCount;
                _cycleLineCount = _maxWriteCount / 2;
                try
                {
                    _sw1 = new StreamWriter(_basefilename, false);
                }
                catch (Exception e)
                {
                    // Just log to a file with the datetime as part of the file name.  This way we'll at least see the problem in the log file.
                    _basefilename = _basefilename.Replace(".log", "." + DateTime.Now.Ticks.ToString() + ".log");
                    // Only ".log" is replaced, so a base name without it is left unchanged.
                    _sw1 = new StreamWriter(_basefilename, false);
                }
                _sw1.AutoFlush = true;
                // The .bak file is always opened fresh, so it starts empty on every run.
                _sw2 = new StreamWriter(_basefilename + ".bak", false);
                _sw2.AutoFlush = true;
            }
 
            /// <summary>
            /// Releases the file handles if closeFiles was never called.
            /// </summary>
            ~filelogger()
            {
                closeFiles();
            }

            internal void closeFiles()
            {
                try
                {
                    _sw1.Close();
                }
                catch
                {
                }
                try
                {
                    _sw2.Close();
                }
                catch
                {
                }
            }

            private void cycleFiles()
            {
                // Both writers must be closed before the base file can be deleted and replaced by
                // the .bak.
                closeFiles();
                deleteBaseFile(0);
                // After this the base file holds the previous half-cycle, and the writer below
                // appends new lines after it.
                moveToBaseFile(0);
                _sw1 = new StreamWriter(_basefilename, true);
                _sw2 = new StreamWriter(_basefilename + ".bak");
            }

            /// <summary>
            /// Tries at most 10 times with 50 ms pauses, about half a second in all, then gives up
            /// without an error.
            /// </summary>
            private void deleteBaseFile(int level)
            { 
                // Level limits the number of retries in case we can't delete the file.

                if (level < 10)
                {
                    try
                    {
                        File.Delete(_basefilename);
                    }
                    catch 
                    {
                        // Give it a little more time...
                        Thread.Sleep(50);
                        deleteBaseFile(level + 1);
                    }
                }
            }

            private void moveToBaseFile(int level)
            {
                // Level limits the number of retries in case we can't move the file.
                if (level < 10)
                {
                    try
                    {
                        // The move cannot succeed while a base file still exists, so a failed
                        // delete also uses up these retries.
                        File.Move(_basefilename + ".bak", _basefilename);
                    }
                    catch 
                    {
                        Thread.Sleep(50);
                        moveToBaseFile(level + 1);
                    }
                }
            }

            internal void WriteLine(string stuff)
            {
                _mutex.WaitOne();
                try
                {
                _lineCount++;
                if (_lineCount > _cycleLineCount)
                {
                    cycleFiles();
                    // Set to 1 because the line being written is the first of the new cycle.
                    _lineCount = 1;
                }
                try
                {

                    // Write errors are swallowed so a logging problem never reaches the caller.
                    _sw1.WriteLine(stuff);
                    _sw2.WriteLine(stuff);

                }
                catch
                {
                }
                }
                finally
                {
                _mutex.ReleaseMutex();
                }

            }

            internal int MaxWriteCount
            {
                set
                {
                    _maxWriteCount = value;
                    // Recomputes the cycle point; the current line count is kept.
                    _cycleLineCount = _maxWriteCount / 2;
                }
            }

            internal string LogFilePath
            {
                get { return _basefilename; }
            
            }
        }

        private const int _maxDepth = 5;  // when setting up an address, stop this many times before giving up

        private string _logfilePath = ""; // path of the log file

        public delegate void StateChangeEventHandler(State state);
        public event StateChangeEventHandler OnStateChange;

        private static filelogger _logger;
        private ArrayList _myLLAddresses = new ArrayList();  // A list of the IP Address and interface index that this computer has selected as the link local address  
        List<LLAddress> _pendingLLAddresses = new List<LLAddress>();  // A list of LL Addresses that are being set up.  We add them before sending the ARP request and remove them if
        // we detect a conflict.  If we check for conflicts too soon (before it gets added to the list of IP Addresses), we may miss it

        string _configFileName = ""; // Link local address configuration file
        XmlDocument _configDoc = new XmlDocument(); // Link local address configuration file is an XML document.
        State _state = State.Starting;
        private MasterMongooseDetector _mmd;
        private MasterRoosterDetector _mrd;
        private static EventLog _eventLog;
        private static object _lockObject = new object();
        private static DiscoServer _discoServer = null;
        private static Dictionary<string, StoredHost> _storedHosts = new Dictionary<string, StoredHost>(); // List of hosts I have already said hello to, by MAC Address 
        private static bool _verbose = false;

        private static object _addLLIPLock = new object(); // Make sure only one thread is setting up an IP Address at a time.

        public NorteVikrary(string configFileName, EventLog eventLog)
        {
            _configFileName = configFileName;
            _eventLog = eventLog;

            // If there is no config file, create it
            if (!File.Exists(configFileName))                
            {        
                // A newly created config turns verbose logging on.
                createConfig();
            }

            // Read the config file for info about whether the address for each NIC, needs to be preserved between reboots or not.  
            readConfig();
            
            // The config must be read first because it decides whether a file logger is created at
            // all; log touches the file logger only while _verbose is true.
            if (_verbose)
            {
               
                // Log lives in the TEMP folder; a limit of 100000 lines means cycling every 50000.
                _logfilePath = System.Environment.GetEnvironmentVariable("TEMP") + "\\ElsalixLink.log";

                // Turn on the logger
                _logger = new filelogger(_logfilePath, 100000);

                // Who knows, the logger might have created a log file with timestamps in the path...
                _logfilePath = _logger.LogFilePath;
                log(true, "Verbose logging on.  Log File = {0}", _logfilePath);
            }

            // Set up a server for clients to ask questions
            _discoServer = new DiscoServer();

            // anytime a client removes a host, we will tell our detectors
            _discoServer.OnDiscoClientRemoveHost += new DiscoServer.DiscoClientRemoveHostHandler(_OnRemoveHost);

            // anytime a client asks us to do a manual add, we will tell our detectors
            _discoServer.OnDiscoClientManualAdd += new DiscoServer.DiscoClientManualAddHandler(_discoServer_OnDiscoClientManualAdd);

            // anytime a client asks us to change a name, we will tell our detectors
            _discoServer.OnDiscoClientChangeDisplayName += new DiscoServer.DiscoClientChangeDisplayNameHandler(_discoServer_OnDiscoClientChangeDisplayName);

            // Anytime a client asks us to turn on or off locate, we will tell the detectors
            _discoServer.OnDiscoClientLocate += new DiscoServer.DiscoClientLocateHandler(_discoServer_OnDiscoClientLocate);

            // Tell the server to start
            _discoServer.Start();
            
            // Create the mongoose listener
            _mmd = new MasterMongooseDetector();

            // Anytime we get a datagram from a mongoose, we will call our delegate
            _mmd.OnDetectMongoose += new MasterMongooseDetector.DetectMongooseEventHandler(_OnDetectHost);

            // After we verify we can send IP traffic to the new mongoose, we will call our delegate to add it to the list and send it out to clients
            _mmd.OnAddMongoose += new MasterMongooseDetector.AddMongooseEventHandler(_OnAddMongoose);

            // Remove the mongoose from our list and notify the clients if that delegate has been registered
            _mmd.OnRemoveMongoose += new MasterMongooseDetector.RemoveMongooseEventHandler(_OnRemoveHost);


            // Have the rooster detector do basically the same things.
            _mrd = new MasterRoosterDetector();

            // Anytime we get a message from a master rooster, we will call our delegate
            _mrd.OnDetectRooster += new MasterRoosterDetector.DetectRoosterEventHandler(_OnDetectHost);

            // After we verify we can send IP traffic to the new rooster, we will call our delegate to add it to the list and send it out to clients
            _mrd.OnAddRooster += new MasterRoosterDetector.AddRoosterEventHandler(_OnAddHost);

            // Remove the rooster from our list and notify the clients if that delegate has been registered
            _mrd.OnRemoveRooster += new MasterRoosterDetector.RemoveRoosterEventHandler(_OnRemoveHost);

            // Tell the master rooster detector about any locate events
            _mrd.OnLocateRooster += new MasterRoosterDetector.LocateRoosterEventHandler(_OnLocateRooster);
        }

        /// <summary>
        /// Tell all the detectors to start looking for hosts
        /// </summary>
        public void StartBrowsing()
        {
            log(false, "NorteVikrary.StartBrowsing");
            try
            {
                // A failure here is logged so roosters are still detected. A failure in
                // _mrd.StartDetecting propagates and OnStateChange is not raised.
                _mmd.StartDetecting();
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary.StartBrowsing: exception calling _mmd.StartDetecting: {0}\nStack Trace={1}", e.Message, e.StackTrace);
            }
            _mrd.StartDetecting();
            if (OnStateChange != null)
            {
                OnStateChange(State.Running);
            }
        }

        /// <summary>
        /// Clients call this function if they are having problems and they think the community might have a problem
        /// like duplicate IP addresses.  It is Very safe to stop detecting for everybody because it just starts again through
        /// the standard procedure.  i.e. Mongooses will stop sending hellos for 45 seconds after a restart and a typical rooster
        /// will wait 3 times as long as it normally does for the next hello message to arrive.
        /// </summary>
        public void Restart()
        {
            log(true, "NorteVikrary.Restart");
            // Clear out the list of stored hosts so any new events will re-trigger the OnAdd events
            try
            {
                lock (_lockObject)
                {
                    _storedHosts.Clear();
                }
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary.Restart: exception clearing stored hosts: {0}\nStack Trace={1}", e.Message, e.StackTrace);
            }
            try
            {
                // Each step has its own try so one failing detector does not stop the other from
                // restarting.
                _mmd.Restart();
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary.Restart: exception calling _mmd.Restart: {0}\nStack Trace={1}", e.Message, e.StackTrace);
            }
            try
            {
                _mrd.Restart();
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary.Restart: exception calling _mrd.Restart: {0}\nStack Trace={1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// For debugging only.  Clear out the bad routes caused by bad addresses so we can reinitialize.
        /// </summary>
        public void DeleteMyLLAddresses()
        {
            log(false, "NorteVikrary.DeleteMyLLAddresses");
            foreach (LLAddress address in _myLLAddresses)
            {
                try
                {
                    byte[] addressBytes;
                    addressBytes = BitConverter.GetBytes(address.IPAddress);
                    string addressString = addressBytes[0].ToString() + "." + addressBytes[1].ToString() + "." + addressBytes[2].ToString() + "." + addressBytes[3].ToString();
                    // A zero context means the address is not currently assigned, so there is
                    // nothing to delete.
                    int context = ManageIPAddresses.getContextForIPAddress(addressString);
                    if (context != 0)
                    {
                        ManageIPAddresses.deleteIPAddress(context);
                    }
                }
                catch (Exception e)
                {
                    log(true, "NorteVikrary.DeleteMyLLAddresses: exception deleting address={0} {1}\nStack Trace={2}", address.IPAddress.ToString(), e.Message, e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Rename a rooster
        /// </summary>
        /// <param name="mac">Rooster MAC</param>
        /// <param name="name"></param>
        public void Rename(string mac, string name)
        {
            log(false, "NorteVikrary.Rename: mac={0}, name={1}", mac, name);
            // Only a stored master rooster can be renamed here; anything else, including an
            // unknown MAC, throws.
            if (_storedHosts.ContainsKey(mac) && _storedHosts[mac].hostRecord.hostModel == (int)Elsalix.common.messages.discovery.HostModel.master_rooster)
            {
                _mrd.Rename(mac, name);
            }
            else
            {
                throw new Exception("Rooster not found");
            }
        }


        /// <summary>
        /// This function allows Service to tell us when it enters various states.
        /// </summary>
        public State ElsalixLinkState
        {
            set
            {
                _state = value;
                if (OnStateChange != null)
                {
                    OnStateChange(_state);
                }
            }
        }

        /// <summary>
        /// Return the list of stored hosts to other classes in the library
        /// </summary>
        internal static Dictionary<string, StoredHost> StoredHosts
        {
            get { return NorteVikrary._storedHosts; }
        }

        /// <summary>
        /// Indicate if we are logging or not to other classes in the library
        /// </summary>
        internal static bool Verbose
        {
            get { return NorteVikrary._verbose; }
        }

        /// <summary>
        /// A Client told us to remove a host, so remove it from our list and update the client list too
        /// </summary>
        /// <param name="macAddress"></param>
        internal void ClientRemovedHost(string macAddress)
        {
            if (_storedHosts.ContainsKey(macAddress))
            {
                StoredHost hostRecord = _storedHosts[macAddress];
                _storedHosts.Remove(macAddress);
                // Only mongooses are forwarded, so the mongoose detector stops that MAC's timeout.
                if (hostRecord.hostRecord.hostModel == (int)HostModel.eto_mongoose)
                {
                    _mmd.ClientRemovedMongoose(macAddress);
                }
            }
        }

        /// <summary>
        /// A client is asking us to tell one or all of the boxes to Locate
        /// </summary>
        /// <param name="mac">if null or empty string, it means turn on locate for all boxes</param>
        /// <param name="locateOn">true to locate, false to stop</param>
        void _discoServer_OnDiscoClientLocate(string mac, bool locateOn)
        {
            log(false, "NorteVikrary._discoServer_OnDiscoClientLocate: mac={0}, locateOn={1}", mac,  locateOn.ToString());
            try 
            { 
                _mrd.Locate(mac, locateOn); 
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._discoServer_OnDiscoClientLocate: Exception caught: mac={0}, locateOn={1}, e.Message={2}\nStackTrace:{3}", mac, locateOn.ToString(), e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// A client is asking us to change the display name of a rooster
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="name"></param>
        void _discoServer_OnDiscoClientChangeDisplayName(string mac, string name)
        {
            log(false, "NorteVikrary._discoServer_OnDiscoClientChangeDisplayName: mac={0}, name={1}", mac, name);
            try
            {
                _mrd.Rename(mac, name);
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._discoServer_OnDiscoClientChangeDisplayName: Exception caught: mac={0}, name={1}, e.Message={2}\nStackTrace:{3}", mac, name, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// A client is asking us to do a manual add to a specified address
        /// </summary>
        /// <param name="address"></param>
        /// <param name="mar">a delegate they are listening for the manual add completion</param>
        void _discoServer_OnDiscoClientManualAdd(string address, DiscoServerInstance.ManualAddReturn mar)
        {
            log(false, "NorteVikrary._discoServer_OnDiscoClientManualAdd: address={0}", address);
            try
            {
                _mrd.ManualAdd(address, mar);
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._discoServer_OnDiscoClientManualAdd: address={0}, Exception caught: {1}\nStack Trace: {2}", address, e.Message, e.StackTrace);
                // The caller is told of the failure here because the detector never got to answer.
                mar(address, DiscoClientMessages.ManualAddComplete.Result.Failed, 0);
            }
        }

        // Here are the callbacks for when we receive network messages and figure if and when it is proper to send a message to the client
        // so they can add a rooster to their display.
        // Called when the host sends us a hello message
        private bool _OnDetectHost(string mac, string address, NetworkInterface NIC)
        {
            bool returnValue = true;
            try
            {
                // Scope the lock so we only lock while we are checking the stored hosts.  Any revival happens on another thread.
                lock (_lockObject)
                {
                    // if there is an existing hostRecord, it is possible that the host is using multiple NICs so we will just treat it like a new packet
                    if (!_storedHosts.ContainsKey(mac) || _storedHosts[mac].nic.Id != NIC.Id)
                    {

                        // See if we can make sure that we can communicate with the guy at his address on this NIC.
                        int ifIndex = Convert.ToInt32(NIC.GetIPProperties().GetIPv4Properties().Index);
                        // A link-local address on this NIC must exist before a route to the host
                        // through it is useful. On failure clients never hear of this host from
                        // this hello.
                        if (SetupMyLLAddress(ifIndex, 0))
                        {
                            // Now set up the route
                            LLAddress route = new LLAddress();
                            route.InterfaceIndex = ifIndex;

                            // Get this address as a uint to pass to the routing function.
                            byte[] routeAddressBytes = IPAddress.Parse(address).GetAddressBytes();
                            route.IPAddress = BitConverter.ToUInt32(routeAddressBytes, 0);

                            if (SetupLLRoute(route))
                            {

                                // Removing the entry makes the following add treat the host on its
                                // new NIC as new.
                                if (_storedHosts.ContainsKey(mac))
                                {
                                    // This is a new NIC, so delete the old one temporarily
                                    _storedHosts.Remove(mac);
                                }
                            }
                            else  // There was a problem setting up the route.  Don't advertise this to the clients, act as if we never got the hello msg
                            {
                                log(true, "_OnDetectHost: Error setting up route for mac: {0}, address: {1}, NIC: {2}", mac, address, NIC.Name);
                                returnValue = false;
                            }

                        }
                        else // Can't setup the link local address on this NIC so don't say hello to the connected apps
                        {
                            returnValue = false;
                        }
                    }
                }  // End of Lock
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._OnDetectHost: Exception Caught: mac={0}, address={1}, NIC={2}, message={3}\nStackTrace:{4}", mac, address, NIC.Name, e.Message, e.StackTrace);
                returnValue = false;
            }
            // False when the address or route could not be set up, or on any exception.
            return returnValue;
        }

        // Called when a rooster which we haven't seen before has started
        private void _OnAddHost(HostRecord host, NetworkInterface NIC)
        {
            log(false, "NorteVikrary._OnAddHost: {0}, NIC={1}", hostRecordToString(host), NIC.Name);
            // hostRecordToString already handles null, which is why the log above can run before
            // this check.
            if (host == null)
            {
                return;
            }
            try
            {
                // Scope the lock so we only lock while we are checking the stored hosts.  Any revival happens on another thread.
                lock (_lockObject)
                {
                    if(_storedHosts.ContainsKey(host.mac))
                    {
                        StoredHost sh = _storedHosts[host.mac];
                        sh.hostRecord = host;
                        sh.nic = NIC;
                        // A re-announced rooster starts unlocated again, and clients get an update
                        // rather than a second add.
                        sh.located = false;
                        _storedHosts[host.mac] = sh;
                        foreach (DiscoServerInstance dsi in _discoServer.Instances)
                        {
                            dsi.UpdateHost(host);
                        }

                        if (Verbose)
                        {
                            log(false, "NorteVikrary._OnAddHost: Updated: {0}, NIC={1}", hostRecordToString(host), NIC.Name);
                        }

                    }
                    else
                    {
                        StoredHost storedHost = new StoredHost();
                        storedHost.hostRecord = host;
                        storedHost.nic = NIC;
                        storedHost.located = false;
                        _storedHosts.Add(host.mac, storedHost);
                        foreach (DiscoServerInstance dsi in _discoServer.Instances)
                        {
                            dsi.AddHost(host);
                        }

                        if (Verbose)
                        {
                            log(false, "NorteVikrary._OnAddHost: Added: {0}, NIC={1}", hostRecordToString(host), NIC.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._OnAddHost: Exception Caught: mac={0}, message={1}\nStackTrace: {2}", host.mac, e.Message, e.StackTrace);
            }
        }

        // Called when a mongoose which we haven't seen before has started
        private void _OnAddMongoose(HostRecord host, NetworkInterface NIC)
        {
            if (host == null)
            {
                log(true, "NorteVikrary._OnAddMongoose: host record is null!");
                return;
            }
            try
            {
                // Scope the lock so we only lock while we are checking the stored hosts.  Any revival happens on another thread.
                lock (_lockObject)
                {
                    // An already-known MAC keeps its stored record and NIC; only the clients are
                    // told again.
                    if (!_storedHosts.ContainsKey(host.mac))
                    {
                        StoredHost storedHost = new StoredHost();
                        storedHost.hostRecord = host;
                        storedHost.nic = NIC;
                        _storedHosts.Add(host.mac, storedHost);
                        foreach (DiscoServerInstance dsi in _discoServer.Instances)
                        {
                            dsi.AddHost(host);
                        }
                        if (Verbose)
                        {
                            log(false, "NorteVikrary._OnAddMongoose: Added Mongoose: NIC.Id={0}, llAddress={1}, mac={2}", NIC.Id.ToString(), host.llAddress, host.mac);
                        }
                    }
                    else
                    {
                        // Issue #3853: Even though we now keep track of the time mac addresses change on mongooses, make sure
                        // everybody knows the name of the mac address in case they missed the OnAdd message.
                        foreach (DiscoServerInstance dsi in _discoServer.Instances)
                        {
                            dsi.AddHost(host);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._OnAddMongoose: Exception Caught: NIC.Id={0}, llAddress={1}, mac={2}, Message={3}\nStackTrace:{4}", NIC.Id.ToString(), host.llAddress, host.mac, e.Message, e.StackTrace);
            }
        }


        // called when we aren't getting triggers (announce messages) from one of the masters (mongoose or master rooster) for a few seconds, or when DiscoServerInstances ask for a manual remove.
        private void _OnRemoveHost(string MAC)
        {
            log(false, "NorteVikrary._OnRemoveHost: mac={0}", MAC);


            // Scope the lock to removing the host from the stored host list, not for doing other stuff 
            lock(_lockObject)
            {
                try
                {
 
                    if (_storedHosts.ContainsKey(MAC))
                    {
                        foreach (DiscoServerInstance dsi in _discoServer.Instances)
                        {
                            // Clients are told before the entry is removed, while the record is
                            // still in the dictionary.
                            dsi.RemoveHost(_storedHosts[MAC].hostRecord);
                        }
                        _storedHosts.Remove(MAC);
                    }
                }
                catch (Exception e)
                {
                    log(true, "NorteVikrary._OnRemoveHost: Exception Caught: {0}\nStackTrace: {1}", e.Message, e.StackTrace);
                }
            } // End of Lock
        }

        /// <summary>
        /// Someone asks the rooster to turn on/off its locate lights
        /// </summary>
        /// <param name="MAC">A specific MAC address, or null or empty string for all roosters</param>
        /// <param name="locateOn">true to turn on, false to turn off</param>
        void _OnLocateRooster(string MAC, bool locateOn)
        {
            log(false, "NorteVikrary._OnLocateRooster: mac={0}, locateOn={1}", MAC, locateOn.ToString());
            try
            {
                foreach (DiscoServerInstance dsi in _discoServer.Instances)
                {
                    lock (_lockObject)
                    {
                        if (_storedHosts.ContainsKey(MAC))
                        {
                            StoredHost sh = _storedHosts[MAC];
                            // The flag is kept per stored MAC; a MAC that is not stored is still
                            // passed to every instance.
                            sh.located = locateOn;
                            _storedHosts[MAC] = sh;
                        }
                    }
                    dsi.SetLocate(MAC, locateOn);
                }
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary._OnLocateRooster: Exception Caught: mac={0}, locateOn={1}, message={2}\nStackTrace: {3}", MAC, locateOn.ToString(), e.Message, e.StackTrace);
            }
        }
        /// <summary>
        /// The host sent us a hello message, but we can't talk to it over TCP/IP yet.
        /// Make sure we have a Link Local Address assigned for this interface index, and if not assign one.
        /// </summary>
        /// <param name="interfaceIndex"></param>
        /// <param name="depth">number of attempts made so far</param>
        /// <returns></returns>
        private bool SetupMyLLAddress(int interfaceIndex, int depth)
        {
            log(false, "NorteVikrary.SetupMyLLAddress: interfaceIndex={0}, depth={1}", interfaceIndex.ToString(), depth.ToString());
            bool returnValue = false;
            // Called with depth 0, so at most six passes run; the call made with depth 6 logs and
            // gives up.
            if (depth > _maxDepth)
            {
                log(true, "NorteVikrary.SetupMyLLAddress: MaxDepth exceeded");
                return returnValue;
            }
            depth++;
            // Zero means no stored address for this interface, which leads to creating one.
            uint ipAddress = 0;
            IPAddr ipaddr;
            ipaddr.b1 = 0; 
            ipaddr.b2 = 0; 
            ipaddr.b3 = 0; 
            ipaddr.b4 = 0; 

            IPAddr netmask = new IPAddr();
            netmask.b1 = 255;
            netmask.b2 = 255;
            netmask.b3 = 0;
            netmask.b4 = 0;

            // Look at the list of stored addresses and see if there is an address assigned to this adapter
            foreach (LLAddress mia in _myLLAddresses)
            {
                if (mia.InterfaceIndex == interfaceIndex)
                {
                    ipAddress = mia.IPAddress;
                    break;
                }
            }
            // If there is a stored address, try to set it up, otherwise, create a new address

            if (ipAddress > 0)
            {
                log(false, "NorteVikrary.SetupMyLLAddress: I have an address to try: {0}", ipAddress.ToString());
                // Check to see if it is already there first - our prior run might not have gotten shut down cleanly.

                // Remove pending addresses that already show up in the IP address table.
                MIB_IPADDRROW[] ipaddressTable = ManageIPAddresses.getIPAddressTable();
                // Pending entries that now appear in the OS table have finished being added. The
                // inner loop runs backwards so RemoveAt does not skip entries.
                if (_pendingLLAddresses.Count > 0)
                {
                    for (int i = 0; i < ipaddressTable.Length; i++)
                    {
                        for (int j = _pendingLLAddresses.Count - 1; j >= 0; j--)
                        {
                            LLAddress ll = _pendingLLAddresses[j];
                            if(ll.InterfaceIndex == interfaceIndex && ll.IPAddress == ipaddressTable[i].dwAddr)
                            {
                                _pendingLLAddresses.RemoveAt(j);
                                continue;
                            }
                        }
                    }
                }

                // See if the address is already set up on this adapter
                for (int i = 0; i < ipaddressTable.Length; i++)
                {
                    // Addresses are compared as raw uints, so the stored value must use the same
                    // byte layout as dwAddr.
                    if (ipaddressTable[i].dwIndex == interfaceIndex && ipaddressTable[i].dwAddr == ipAddress)
                    {
                        log(false, "NorteVikrary.SetupMyLLAddress: My address ({0}) is already set up", ipAddress.ToString());
                        return true;
                    }
                }

                // Copy the values to an IP Address struct so we can print the address in a nice human readable way 
                byte[] b = BitConverter.GetBytes(ipAddress);
                ipaddr.b1 = b[0];
                ipaddr.b2 = b[1];
                ipaddr.b3 = b[2];
                ipaddr.b4 = b[3];
                string requestedAddress = ipaddr.b1.ToString() + "." + ipaddr.b2.ToString() + "." + ipaddr.b3.ToString() + "." + ipaddr.b4.ToString();

                // Print out the whole table for debugging purposes
                string table = "NorteVikrary.SetupMyLLAddress: Stored address=" + requestedAddress + " not found on adapter=" + interfaceIndex + Environment.NewLine + "IP Address Table:" + Environment.NewLine;

                for (int i = 0; i < ipaddressTable.Length; i++)
                {
                    b = BitConverter.GetBytes(ipaddressTable[i].dwAddr);
                    string address = b[0].ToString() + "." + b[1].ToString() + "." + b[2].ToString() + "." + b[3].ToString();
                    table += ipaddressTable[i].dwIndex + ", " + address + Environment.NewLine;
                }
                log(false, table);

                try
                {
                    // Ensures a route to the whole link-local subnet on this interface before
                    // probing.
                    createLLBaseRoute(interfaceIndex);
                }
                catch (Exception e)
                {
                    log(true, "NorteVikrary.SetupMyLLAddress: error creating base route: {0}\n{1}", e.Message, e.StackTrace);
                    return false;
                }

                string mac = "";
                try
                {

                    // A non-empty MAC means some other device answered for this address.
                    mac = ARP.sendArp(ipaddr);
                    log(false, "NorteVikrary.SetupMyLLAddress: mac from arp: {0}", mac);
                }
                catch (Exception e)
                {
                    log(true, "NorteVikrary.SetupMyLLAddress: error sending ARP: {0}\n{1}", e.Message, e.StackTrace);
                    return false;
                }

                int context = 0;
                if (mac.Length > 0)
                {
                    // The address is already being used on another segment, so I can't use it, so delete it and start the procedure over.
                    log(false, "NorteVikrary.SetupMyLLAddress: the stored address is in use somewhere else, so delete the stored address and start over");

                    context = ManageIPAddresses.getContextForIPAddress(requestedAddress);
                    if (context != 0)
                    {
                        ManageIPAddresses.deleteIPAddress(context);
                    }
                    // Dropping the stored address leaves none for this interface, so the recursive
                    // call takes the other branch and creates a fresh random one.
                    removeAddress(interfaceIndex);
                    returnValue = SetupMyLLAddress(interfaceIndex, depth);
                }
                else
                {
                    // There is no conflict, so I can use it.
                    log(false, "NorteVikrary.SetupMyLLAddress: the stored address is not used somewhere else, so set it now");
                    LLAddress options = new LLAddress();
                    try
                    {
                        // Make sure we don't already have this address
                        if (_pendingLLAddresses.Count > 0)
                        {
                            // An address already pending on this interface counts as set up, so it
                            // is not added twice.
                            foreach (LLAddress i in _pendingLLAddresses)
                            {
                                if (i.InterfaceIndex == interfaceIndex && i.IPAddress == ipAddress)
                                {
                                    return true;
                                }
                            }
                        }

                        // Ok, remember we are trying to add it and try to add it
                        options.InterfaceIndex = interfaceIndex;
                        byte[] ipb = b;
                        options.IPAddress = BitConverter.ToUInt32(ipb, 0);

                        // Added to the pending list before the OS call, so a conflict check that
                        // runs before the address shows up in the table still sees it.
                        _pendingLLAddresses.Add(options);
                        ManageIPAddresses.addIPAddress(ipaddr, netmask, interfaceIndex);
                        returnValue = true;
                    }
                    catch (Exception e)
                    {
                        log(true, "NorteVikrary.SetupMyLLAddress: Exception Adding IP Address ({0}.{1}.{2}.{3})\nMessage: {4}\nStack Trace: {5}", ipaddr.b1.ToString(), ipaddr.b2.ToString(), ipaddr.b3.ToString(), ipaddr.b4.ToString(), e.Message, e.StackTrace);
                        // Can't add it, so delete the stored address and try again.
                        removeAddress(interfaceIndex);
                        // A failed add forgets the stored address and restarts detection;
                        // returnValue stays false.
                        _pendingLLAddresses.Remove(options);
                        Restart();
                    }
                }
            }
            else  // create a new LL address
            {
                if (_verbose)
                {
                    log(false, "NorteVikrary.SetupMyLLAddress: create a new llAddress");
                }

                System.Random r = new Random(DateTime.Now.Millisecond);
                ipaddr.b1 = 169;
                ipaddr.b2 = 254;
                ipaddr.b3 = Convert.ToByte(r.Next(1, 254));
                ipaddr.b4 = Convert.ToByte(r.Next(1, 254));
                byte[] ipb = new byte[4];
                ipb[0] = ipaddr.b1;
                ipb[1] = ipaddr.b2;
                ipb[2] = ipaddr.b3;
                ipb[3] = ipaddr.b4;
                uint address = BitConverter.ToUInt32(ipb, 0);
                // The new address is saved to the config first; the recursive call then takes the
                // stored-address path and probes it with ARP before assigning it.
                addAddress(address, interfaceIndex);
                returnValue = SetupMyLLAddress(interfaceIndex, depth); // start over - by running this function again
            }
            return returnValue;
        }
        
        /// <summary>
        /// Set up a route to the client box that said hello over multicast.
        /// </summary>
        /// <param name="route"></param>
        /// <returns></returns>
        private bool SetupLLRoute(LLAddress route)
        {
            uint ipAddress = route.IPAddress;
            int interfaceIndex = route.InterfaceIndex;
            log(false, "NorteVikrary.SetupLLRoute: {0}, {1}", ipAddress.ToString(), interfaceIndex.ToString());
            uint gateway = ManageRouting.getGateway(interfaceIndex);
            // A zero gateway means no route can be built on this interface.
            if (gateway == 0)
            {
                log(true, "NorteVikrary.SetupLLRoute: getGateway returned 0 getting gateway for Address: {0} on Interface Index: {1}", ipAddress.ToString(), interfaceIndex.ToString());
                return false;
            }
            // Any existing route to this host is removed first so the new one goes through this
            // interface.
            ManageRouting.deleteRoute(ipAddress);
            // 0xFFFFFFFF limits the route to this single host address.
            int retCode = ManageRouting.createRoute(ipAddress, gateway, interfaceIndex, 0xFFFFFFFF);
            if (retCode != 0 && retCode != 5010)  // 5010 = route already exists
            {
                log(true, "NorteVikrary.SetupLLRoute: Error creating route: {0}, for address: {1} on Interface Index: {2}", retCode.ToString(), ipAddress.ToString(), interfaceIndex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create a route to the link local sub net - so we are sure there is one.
        /// </summary>
        /// <param name="interfaceIndex">the interface index (NIC) for the route.</param>
        /// <returns></returns>
        private bool createLLBaseRoute(int interfaceIndex)
        {
            log(false, "NorteVikrary.createLLBaseRoute for interface: {0}", interfaceIndex.ToString());
            try
            {
                byte[] baseAddress = new byte[4];
                baseAddress[0] = 169;
                baseAddress[1] = 254;
                baseAddress[2] = 0;
                baseAddress[3] = 0;
                uint iBaseAddress = BitConverter.ToUInt32(baseAddress, 0);

                uint gateway = ManageRouting.getGateway(interfaceIndex);
                if (gateway == 0)
                {
                    log(true, "NorteVikrary.createLLBaseRoute: Error getting gateway: {0}", (gateway).ToString());
                    return false;
                }
                ManageRouting.deleteRoute(iBaseAddress);
                int retVal = ManageRouting.createRoute(iBaseAddress, gateway, interfaceIndex, 0xFFFF);
                if (retVal != 0 && retVal != 5010)
                {
                    if (_verbose)
                    {
                        log(true, "NorteVikrary.createLLBaseRoute, error creating route: {0}", retVal.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary.createLLBaseRoute: Exception caught: {0}\n{1}", e.Message, e.StackTrace);
            }
            // Route errors other than an existing route are only logged, and only when verbose;
            // the method still returns true.
            return true;
        }
        
        /// <summary>
        /// Open up the XML file with the IP addresses in it so we can fetch the address for each adapter.
        /// </summary>
        private void readConfig()
        {
            log(false, "NorteVikrary.readConfig");
            try
            {
                log(false, "NorteVikrary.readConfig: Loading Config File: {0}", _configFileName);
                // With no resolver, loading does not fetch DTDs or other external resources.
                _configDoc.XmlResolver = null;
                _configDoc.Load(_configFileName);
                log(true, "NorteVikrary.readConfig: Config File Contents\n{0}", _configDoc.OuterXml);
                XmlNode vnode = _configDoc.SelectSingleNode("//Verbose");
                // Only the exact text "1" turns verbose on.
                if ( vnode != null && vnode.InnerText == "1") // 1 = true
                {
                    _verbose = true;
                }
                XmlNodeList addresses = _configDoc.SelectNodes("//Address");
                foreach (XmlNode address in addresses)
                {
                    // Each Address element needs InterfaceIndex and IPAddress children; a missing
                    // or non-numeric one throws and the remaining addresses are not read.
                    string InterfaceIndexString = address.SelectSingleNode("InterfaceIndex").InnerText;
                    int InterfaceIndex = Convert.ToInt32(InterfaceIndexString);
                    string IPAddressString = address.SelectSingleNode("IPAddress").InnerText;
                    // Stored as the decimal form of that uint, e.g. 336264873 for 169.254.10.20.
                    uint IPAddress = Convert.ToUInt32(IPAddressString);
                    LLAddress laddr = new LLAddress();
                    laddr.InterfaceIndex = InterfaceIndex;
                    laddr.IPAddress = IPAddress;
                    _myLLAddresses.Add(laddr);
                }
            }
            catch (Exception e)
            {
                log(true, "NorteVikrary.readConfig: Error reading config file: {0}\n{1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// create a link local configuration file to store IP Addresses assigned to NICs 
        /// </summary>
        private void createConfig()
        {
            log(false, "NorteVikrary.createConfig");

            // Turn verbose on by default
            string str = "<ElsalixLinkServiceConfig><Verbose>1</Verbose></ElsalixLinkServiceConfig>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(str);
            doc.Save(_configFileName);
        }
       
        /// <summary>
        /// Add a newly assigned address to the config file.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="interfaceIndex"></param>
        private void addAddress(uint address, int interfaceIndex)
        {
            log(false, "NorteVikrary.addAddress: address={0}, interfaceIndex={1}", address.ToString(), interfaceIndex.ToString());
            LLAddress llAddress = new LLAddress();
            llAddress.IPAddress = address;
            llAddress.InterfaceIndex = interfaceIndex;

            _myLLAddresses.Add(llAddress);

            XmlElement Address = _configDoc.CreateElement("Address");
            XmlElement ip = _configDoc.CreateElement("IPAddress");
            ip.InnerText = address.ToString();
            Address.AppendChild(ip);
            XmlElement ii = _configDoc.CreateElement("InterfaceIndex");
            ii.InnerText = interfaceIndex.ToString();
            Address.AppendChild(ii);
            _configDoc.DocumentElement.AppendChild(Address);
            // Saved right away so the address is reused for this interface after a restart.
            _configDoc.Save(_configFileName);
        }

        /// <summary>
        /// Delete a node indexed by its InterfaceIndex
        /// </summary>
        /// <param name="interfaceIndex"></param>
        private void removeAddress(int interfaceIndex)
        {
            log(false, "NorteVikrary.removeAddress: interfaceIndex={0}", interfaceIndex.ToString());
            // The XPath matches the first Address element with this interface index.
            XmlNode address = _configDoc.SelectSingleNode("//Address[InterfaceIndex='" + interfaceIndex.ToString() + "']");
            _configDoc.DocumentElement.RemoveChild(address);
            _configDoc.Save(_configFileName);
            // remove it from our array as well.
            for (int i = _myLLAddresses.Count - 1; i >= 0; i--)
            {
                // Runs backwards so RemoveAt does not skip entries; every entry for the index is
                // dropped from the list.
                LLAddress llAddress = (LLAddress)_myLLAddresses[i];
                if (llAddress.InterfaceIndex == interfaceIndex)
                {
                    _myLLAddresses.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Placeholders are replaced textually rather than with string.Format, so stray braces do
        /// not throw. Replacement goes in index order, so a value containing "{1}" is itself
        /// replaced by the second value.
        /// </summary>
        internal static void log(bool logToEventLog, string message, params string[] values)
        {
            try
            {
                StringBuilder actualMessage = new StringBuilder(DateTime.Now.ToLongTimeString());
                actualMessage.Append(" ");
                actualMessage.Append(message);
                for(int i = 0; i < values.Length; i ++)
                {
                    actualMessage = actualMessage.Replace("{" + (i).ToString() + "}", values[i]);
                }
                // The file logger exists only when verbose was on at construction.
                if (_verbose)
                {
                    _logger.WriteLine(actualMessage.ToString());
                }
                if (logToEventLog)
                {
                    _eventLog.WriteEntry(actualMessage.ToString());
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing logger or event log, ends up in a separate
                // error file.
                loggerError("Error Writing to Log File: " + e.Message + "\nStackTrace: " + e.StackTrace);
            }
        }

        static internal string hostRecordToString(HostRecord hostRecord)
        {
            if (hostRecord == null)
            {
                return "host record is null!";
            }
            string mac = "null";
            string llAddress = "null";
            string name = "null";
            string version = "null";

            if (hostRecord.mac != null)
            {
                mac = hostRecord.mac;
            }

            if (hostRecord.llAddress != null)
            {
                llAddress = hostRecord.llAddress;
            }

            if (hostRecord.displayName != null)
            {
                name = hostRecord.displayName;
            }

            if (hostRecord.version != null)
            {
                version = hostRecord.version.major.ToString() + "." + hostRecord.version.minor.ToString() + "." + hostRecord.version.revision.ToString();
            }

            return "mac=" + mac + ", llAddress=" + llAddress + ", displayName=" + name + ", model=" + hostRecord.hostModel.ToString() + ", version=" + version + ", healthStatus=" + hostRecord.healthStatus.ToString();
        }

        /// <summary>
        /// In case we can't write to the logfile - write out an error log and pray it gets there
        /// </summary>
        /// <param name="message"></param>
        private static void loggerError(string message)
        {
            try
            {
                // The ticks give each error file its own name.
                string errorLogFile = System.Environment.GetEnvironmentVariable("TEMP") + "\\ElsalixLinkLogErrorFile." + DateTime.Now.Ticks.ToString() + ".log";
                StreamWriter sw = new StreamWriter(errorLogFile);
                sw.WriteLine(message);
                sw.Close();
            }
            catch
            {
                // if this doesn't work too, there isn't much left we can do
            }
        }
        

        /// <summary>
        /// A simple struct to hold the LL Address
        /// </summary>
        private struct LLAddress
        {
            public uint IPAddress;
            public int InterfaceIndex;
        }
    }
}
