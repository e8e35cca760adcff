// The model's network jobs against the ElsalixLink service and the device stand-in: the service runs in one network
// namespace (the PC's side, 169.254.1.1), the device in another (169.254.1.2), joined by a veth pair; the model's own
// sockets are opened from a thread that joined the PC's namespace. The tests run alone: the service's pipe
// ("ElsalixPipe") is one for the whole machine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Elsalix.BridaNix.Prompts;
using Elsalix.common.messages.discovery;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// With DisableParallelization, xUnit runs this collection only while no other collection runs,
    /// and its tests one at a time.
    /// </summary>
    [CollectionDefinition("ElsalixLink service", DisableParallelization = true)]
    public class ElsalixLinkServiceCollection
    {
    }

    // Namespaces, veth pair and the service, for the tests of the class; each test starts its own device.
    public class ConnectionFixture : IDisposable
    {
        /// <summary>
        /// Every device started by StartDevice gets this MAC and address; tests find the device in
        /// host lists by this MAC, and the dropping-HAL test announces itself with the same MAC.
        /// </summary>
        public const string DEVICE_MAC = "00:11:22:33:44:21";
        public const string DEVICE_ADDRESS = "169.254.1.2";

        /// <summary>
        /// These names are built from the test process ID, so two runs on one machine get separate
        /// namespaces, interfaces and directories.
        /// </summary>
        public readonly string PcNs, DevNs, Dir;
        private readonly DiscoveryRun _service;

        public ConnectionFixture()
        {
            // For example, process 4321 gives namespaces elct4321p and elct4321d, veth ends
            // elct4321a and elct4321b, and a directory elct4321 under the temp path.
            string id = Process.GetCurrentProcess().Id.ToString();
            PcNs = "elct" + id + "p";
            DevNs = "elct" + id + "d";
            Dir = Path.Combine(Path.GetTempPath(), "elct" + id);
            Directory.CreateDirectory(Dir);
            DiscoveryRun.Ip("netns add " + PcNs);
            DiscoveryRun.Ip("netns add " + DevNs);
            DiscoveryRun.Ip("link add elct" + id + "a type veth peer name elct" + id + "b");
            DiscoveryRun.Ip("link set elct" + id + "a netns " + PcNs);
            DiscoveryRun.Ip("link set elct" + id + "b netns " + DevNs);
            DiscoveryRun.Ip("-n " + PcNs + " addr add 169.254.1.1/16 dev elct" + id + "a");
            DiscoveryRun.Ip("-n " + DevNs + " addr add " + DEVICE_ADDRESS + "/16 dev elct" + id + "b");
            // A new network namespace starts with its loopback down, so it is brought up in both
            // namespaces.
            DiscoveryRun.Ip("-n " + PcNs + " link set lo up");
            DiscoveryRun.Ip("-n " + DevNs + " link set lo up");
            DiscoveryRun.Ip("-n " + PcNs + " link set elct" + id + "a up");
            DiscoveryRun.Ip("-n " + DevNs + " link set elct" + id + "b up");
            // The service runs in the PC's namespace with its config.xml path as argument and Dir
            // as working directory, so files it writes are removed with the fixture.
            _service = new DiscoveryRun(PcNs, DiscoveryRun.ProjectOutput("011_ElsalixLinkService", "ElsalixLinkService.exe"), "\"" + Path.Combine(Dir, "config.xml") + "\"", Dir);
            // The output is read before Dispose deletes the namespaces and the directory, and is
            // put into the exception; xUnit does not dispose a fixture whose constructor throws,
            // so the cleanup happens here.
            if (!_service.WaitFor("running", 20))
            {
                string output = _service.Output;
                Dispose();
                throw new InvalidOperationException("The ElsalixLink service did not start: " + output);
            }
        }

        internal string ServiceOutput
        {
            get { return _service.Output; }
        }

        /// <summary>
        /// Each call starts a new device process in the device's namespace, announcing to the PC's
        /// address. The device program takes five arguments plus an optional firmware version, so
        /// the empty default keeps the device's own version. The caller disposes the returned run.
        /// </summary>
        internal DiscoveryRun StartDevice(string firmwareVersion = "")
        {
            DiscoveryRun device = new DiscoveryRun(DevNs, DiscoveryRun.ProjectOutput(Path.Combine("stubs", "RoosterDevice"), "RoosterDevice.exe"),
                DEVICE_MAC + " Hal1 301 " + DEVICE_ADDRESS + " 169.254.1.1 " + firmwareVersion, Dir);
            Assert.True(device.WaitFor("running", 20), device.Output);
            return device;
        }

        /// <summary>
        /// Deleting a namespace also removes the veth end inside it. An IOException while deleting
        /// Dir is swallowed, which leaves the directory behind instead of failing the run.
        /// </summary>
        public void Dispose()
        {
            if (_service != null)
            {
                _service.Dispose();
            }
            DiscoveryRun.Ip("netns delete " + PcNs);
            DiscoveryRun.Ip("netns delete " + DevNs);
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [Collection("ElsalixLink service")]
    public class ConnectionTests : IClassFixture<ConnectionFixture>
    {
        /// <summary>
        /// Model and type IDs passed to New, SetDeviceModel, CreateBlock and the port lookup; HAL1
        /// matches the model number that StartDevice gives the device.
        /// </summary>
        private const uint HAL1 = 301, RAD1 = 1, COMPRESSOR = 4, DELAY = 26, RAD_PORT = 1;
        private readonly ConnectionFixture _net;

        public ConnectionTests(ConnectionFixture net)
        {
            _net = net;
        }

        /// <summary>
        /// Polls until an entry with the device's MAC appears, keeping it in host through the
        /// lambda; ToList takes a fresh snapshot at each try, so enumeration never sees the list
        /// change underneath it.
        /// </summary>
        private static Host Listed(HostList list)
        {
            Host host = null;
            Assert.True(DiscoveryRun.Until(() => (host = list.ToList().FirstOrDefault(h => h.MAC == ConnectionFixture.DEVICE_MAC)) != null, 20), "The device is not listed");
            return host;
        }

        /// <summary>
        /// The device's "set" command needs the ID the HAL knows, so it is read from the HAL's
        /// saved SQLite file. The query joins the parameter to its group, which belongs to the
        /// block, and to its type, which is matched by the parameter's name. ExecuteScalar returns
        /// the first row's first column; when no row matches it returns null, which Convert turns
        /// into 0.
        /// </summary>
        private static uint ParameterID(string configFile, Block block, Parameter parameter)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=\"" + configFile + "\""))
            {
                connection.Open();
                SQLiteCommand command = new SQLiteCommand("SELECT p.ParameterID FROM Parameter p JOIN ParameterGroup g ON g.ParameterGroupID = p.ParameterGroupID " +
                    "JOIN ParameterType t ON t.ParameterTypeID = p.ParameterTypeID WHERE g.BlockID = " + block.BlockID + " AND t.Name = @name", connection);
                command.Parameters.AddWithValue("@name", parameter.Name);
                return Convert.ToUInt32(command.ExecuteScalar());
            }
        }

        // The ID of the row of a table (Link) by its name.
        private static uint IDByName(string configFile, string table, string name)
        {
            // The table name is written into the SQL text, so "Link" gives SELECT LinkID FROM Link
            // WHERE Name = @name, and "Control" works the same way; only the name is bound as a
            // parameter.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=\"" + configFile + "\""))
            {
                connection.Open();
                SQLiteCommand command = new SQLiteCommand("SELECT " + table + "ID FROM " + table + " WHERE Name = @name", connection);
                command.Parameters.AddWithValue("@name", name);
                return Convert.ToUInt32(command.ExecuteScalar());
            }
        }

        // The HostList finds the device; Find, Locate, static addresses and DHCP, Reboot and a firmware update.
        [Fact]
        public void FindsTheDeviceAndRunsTheHalsOwnOperations()
        {
            // The device is started outside the namespace body and disposed in the outer finally,
            // so it stops even when the body throws.
            DiscoveryRun device = _net.StartDevice();
            try
            {
                // HostList and ConfigManager are created inside the body, so the sockets they open
                // belong to the PC's namespace.
                NetworkNamespace.Run(_net.PcNs, 150, () =>
                {
                    ConfigManager cm = new ConfigManager();
                    HostList list = new HostList(cm);
                    // Find reports through OnFindComplete, possibly on another thread, so each
                    // result goes into a blocking collection that the test takes from with a
                    // 20-second timeout.
                    BlockingCollection<Tuple<ManualAddResult, string>> finds = new BlockingCollection<Tuple<ManualAddResult, string>>();
                    list.OnFindComplete += (result, address) => finds.Add(Tuple.Create(result, address));
                    try
                    {
                        Assert.True(list.StartListening());
                        Assert.True(list.Connected);
                        Host host = Listed(list);
                        Assert.Equal("Hal1", host.Name);
                        Assert.Equal(ConnectionFixture.DEVICE_ADDRESS, host.LinkLocalAddress);
                        Assert.Contains(ConnectionFixture.DEVICE_ADDRESS, host.Addresses);
                        Assert.Equal(ConnectionStatusID.None, host.ConnectionStatus);

                        Tuple<ManualAddResult, string> found;
                        list.Find(ConnectionFixture.DEVICE_ADDRESS, 5);
                        Assert.True(finds.TryTake(out found, 20000));
                        Assert.Equal(ConnectionFixture.DEVICE_ADDRESS, found.Item2);
                        Assert.NotEqual(ManualAddResult.IPNoResponseError, found.Item1);
                        list.Find("169.254.1.99", 3);
                        Assert.True(finds.TryTake(out found, 20000));
                        Assert.Equal(Tuple.Create(ManualAddResult.IPNoResponseError, "169.254.1.99"), found);
                        Assert.Equal(0, list.FindOperationsInProgress);

                        // Each Locate change is confirmed in the device's output, which prints
                        // what it received.
                        host.Locate = true;
                        Assert.True(device.WaitFor("received Locate", 10), device.Output);
                        host.Locate = false;
                        Assert.True(device.WaitFor("received Delocate", 10), device.Output);
                        // the HAL's echo of the first request may come back after the second was sent
                        Assert.True(DiscoveryRun.Until(() => !host.Locate, 10));

                        // A valid static address is confirmed by the host's lists once the new
                        // record arrives. The broadcast address is refused at once with one error.
                        // Removing the already removed address gives a second error, and turning
                        // DHCP on and off adds none, which is why exactly two errors are expected.
                        List<Tuple<HostIPError, string>> refused = new List<Tuple<HostIPError, string>>();
                        host.OnHostIPError += (error, address) => refused.Add(Tuple.Create(error, address));
                        // the HAL's new HostRecord comes through the service
                        host.addStaticIP("169.254.7.7");
                        Assert.True(DiscoveryRun.Until(() => host.StaticAddresses.Contains("169.254.7.7") && host.Addresses.Contains("169.254.7.7"), 10));
                        host.addStaticIP("255.255.255.255");
                        Assert.Equal(new[] { Tuple.Create(HostIPError.FailedToAddStaticIP, "255.255.255.255") }, refused);
                        Assert.DoesNotContain("255.255.255.255", host.StaticAddresses);
                        host.deleteStaticIP("169.254.7.7");
                        Assert.True(DiscoveryRun.Until(() => !host.StaticAddresses.Contains("169.254.7.7"), 10));
                        host.deleteStaticIP("169.254.7.7");
                        Assert.Equal(HostIPError.FailedToRemoveStaticIP, refused.Last().Item1);
                        host.DHCPEnabled = true;
                        Assert.True(DiscoveryRun.Until(() => host.DHCPEnabled, 10));
                        host.DHCPEnabled = false;
                        Assert.True(DiscoveryRun.Until(() => !host.DHCPEnabled, 10));
                        Assert.Equal(2, refused.Count);

                        // Reboot sets Rebooting on the host at once. The device prints
                        // "rebooting", stops serving for a second and serves again, after which
                        // the host is back at None and is still the same object in the list.
                        host.Reboot();
                        Assert.Equal(ConnectionStatusID.Rebooting, host.ConnectionStatus);
                        Assert.True(device.WaitFor("rebooting", 10), device.Output);
                        Assert.True(DiscoveryRun.Until(() => host.ConnectionStatus == ConnectionStatusID.None, 30), "The device did not come back: " + host.ConnectionStatus + "\n" + device.Output + "\n" + _net.ServiceOutput);
                        Assert.Contains(host, list);

                        // The package holds 100000 bytes counting 0 to 255 over and over. Update
                        // returns only when it has finished, since the assertions right after it
                        // read the whole action sequence and a final progress of 100.
                        string package = Path.Combine(_net.Dir, "HAL-1.0.0.2.pkg");
                        File.WriteAllBytes(package, Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray());
                        int build = host.Version.Build;
                        List<double> progress = new List<double>();
                        List<string> actions = new List<string>();
                        host.PropertyChanged += (sender, e) =>
                        {
                            if (e.PropertyName == "UpdateProgress")
                            {
                                progress.Add(host.UpdateProgress);
                            }
                            else if (e.PropertyName == "UpdateAction")
                            {
                                actions.Add(host.UpdateAction);
                            }
                        };
                        host.Update(package);
                        Assert.Equal("HAL-1.0.0.2.pkg", host.UpdatePackage);
                        // Distinct keeps first occurrences in order, so repeated events collapse:
                        // Uploading, Uploading, Installing, Rebooting gives exactly the three
                        // names in order.
                        Assert.Equal(new[] { "Uploading", "Installing", "Rebooting" }, actions.Distinct().Take(3));
                        Assert.Equal(100, progress.Last());
                        // At least three values strictly between 0 and 100 show that progress was
                        // reported in steps, not only at its ends; the values are joined into the
                        // failure message.
                        Assert.True(progress.Count(p => p > 0 && p < 100) >= 3, string.Join(" ", progress));
                        Assert.True(host.ConnectionStatus.HasFlag(ConnectionStatusID.Rebooting));
                        Assert.True(device.WaitFor("firmware installed", 10), device.Output);
                        Assert.True(DiscoveryRun.Until(() => host.ConnectionStatus == ConnectionStatusID.None, 30), "The device did not come back: " + host.ConnectionStatus + "\n" + device.Output + "\n" + _net.ServiceOutput);
                        // After an update the device comes back with the next build number, so
                        // Build rises by exactly one.
                        Assert.Equal(build + 1, host.Version.Build);
                    }
                    finally
                    {
                        list.Dispose();
                        cm.Dispose();
                    }
                });
            }
            finally
            {
                device.Dispose();
            }
        }

        // A HAL that drops the service's connection before it sends its host record (as one going down does) is tried again
        // on its next announcement, and listed once it answers.
        [Fact]
        public void AHalThatDropsTheServicesFirstConnectionIsListedOnceItAnswers()
        {
            // Before any device runs, a bare listener on 4994 in the device's namespace acts as
            // the HAL's discovery TCP port. Announcements with the device's MAC are sent until the
            // service connects, and the connection is then closed without an answer.
            NetworkNamespace.Run(_net.DevNs, 30, () =>
            {
                HostDiscoveryMessage announcement = new HostDiscoveryMessage();
                announcement.messageType = HostDiscoveryMessage.MessageType.BroadcastAnnouncement;
                announcement.broadcastAnnouncement = new BroadcastAnnouncement();
                announcement.broadcastAnnouncement.mac = ConnectionFixture.DEVICE_MAC;
                byte[] bytes = BroadcastReceiverTests.message(announcement);
                TcpListener listener = new TcpListener(IPAddress.Parse(ConnectionFixture.DEVICE_ADDRESS), 4994);
                listener.Start();
                using (UdpClient sender = new UdpClient())
                {
                    // Pending turns true once the service's connection is queued, so the
                    // announcements stop as soon as the service reacts to one.
                    while (!listener.Pending())
                    {
                        sender.Send(bytes, bytes.Length, "169.254.1.1", 4994);
                        Thread.Sleep(200);
                    }
                }
                // Disposing the client closes the connection with no host record sent; stopping
                // the listener then frees 4994 for the device started next.
                using (TcpClient connection = listener.AcceptTcpClient())
                {
                    // the service's connection request has arrived: the connection goes before the host record
                    connection.GetStream().ReadByte();
                }
                listener.Stop();
            });
            // The device then announces with the same MAC, and the test needs the service to
            // connect again and list it.
            DiscoveryRun device = _net.StartDevice();
            try
            {
                NetworkNamespace.Run(_net.PcNs, 30, () =>
                {
                    ConfigManager cm = new ConfigManager();
                    HostList list = new HostList(cm);
                    try
                    {
                        Assert.True(list.StartListening());
                        Listed(list);
                    }
                    finally
                    {
                        list.Dispose();
                        cm.Dispose();
                    }
                });
            }
            finally
            {
                device.Dispose();
            }
        }

        // Apply, GetConfig and Connect; live changes both ways, meters, port status; the lock against a second PC;
        // Disconnect; Load; and the device going away.
        [Fact]
        public void AppliesConnectsFollowsAndLosesTheHal()
        {
            DiscoveryRun device = _net.StartDevice();
            try
            {
                NetworkNamespace.Run(_net.PcNs, 180, () =>
                {
                    ConfigManager cm = new ConfigManager();
                    ConfigManager other = new ConfigManager();
                    HostList list = new HostList(cm);
                    HostList otherList = new HostList(other);
                    BlockingCollection<DisconnectCause> disconnects = new BlockingCollection<DisconnectCause>();
                    cm.OnDisconnect += cause => disconnects.Add(cause);
                    try
                    {
                        // The configuration is for the HAL model, with a RAD on the first port of
                        // type RAD_PORT, an input block on the RAD's first audio port, an output
                        // block on the HAL's first output and a compressor; the three block names
                        // are kept to compare the configurations read back later.
                        cm.New(HAL1);
                        DevicePort radPort = cm.ConfiguredHost.DevicePorts.First(p => p.DevicePortTypeID == RAD_PORT);
                        radPort.SetDeviceModel(RAD1);
                        Block input = Block.CreateIOBlock(cm, radPort.ConfiguredDevice.AudioPorts[0], 2, 2, "", 10);
                        Block output = Block.CreateIOBlock(cm, cm.ConfiguredHost.AudioPorts.First(a => a.Direction == AudioDirection.OUTPUT), 60, 2, "", 10);
                        Block compressor = Block.CreateBlock(cm, COMPRESSOR, 20, 2, "", 10);
                        string[] blocks = cm.Blocks.Select(b => b.Name).ToArray();
                        Assert.Equal(3, blocks.Length);
                        Assert.True(list.StartListening());
                        Host host = Listed(list);

                        // Apply: the HAL holds the configuration, this program its exclusive connection
                        cm.Apply(host);
                        // Apply has finished when it returns, since the connection state and the
                        // host status are checked right after it; the device's "configuration
                        // loaded" line confirms the HAL got the file.
                        Assert.True(device.WaitFor("configuration loaded", 10), device.Output);
                        Assert.Equal(ConnectionStatus.Connected, cm.ConnectionState);
                        Assert.Same(host, cm.Host);
                        Assert.Equal(ConnectionStatusID.LockedLocal, host.ConnectionStatus);
                        Assert.False(cm.IsTargetAddressDHCP);
                        // Once connected, the HAL reports the RAD it detects: its model, its
                        // health and a non-empty serial number.
                        Assert.Equal(RAD1, radPort.DetectedDevice.ModelID);
                        Assert.Equal(DeviceHealth.CONNECTED, radPort.DetectedDevice.Status);
                        Assert.NotEqual("", radPort.DetectedDevice.SerialNumber);
                        // The device prints the port ID with the locate request, so the request
                        // must carry radPort.PortID.
                        radPort.DetectedDevice.Locate = true;
                        Assert.True(device.WaitFor("locate port " + radPort.PortID + " on", 10), device.Output);
                        Assert.True(radPort.DetectedDevice.Locate);

                        // GetConfig: the HAL's configuration opens as the one applied
                        string fromHal = Path.Combine(_net.Dir, "fromhal.cfg");
                        // GetConfig writes the HAL's configuration to fromHal, and later calls
                        // overwrite the same path; each copy opened from it is disposed before the
                        // path is fetched again.
                        host.GetConfig(fromHal);
                        ConfigManager opened = new ConfigManager();
                        Assert.Equal(ConfigFileReturn.NoErrors, opened.Open(fromHal, false));
                        Assert.Equal(blocks, opened.Blocks.Select(b => b.Name));
                        Assert.Equal(RAD1, opened.ConfiguredHost.DevicePorts.First(p => p.PortID == radPort.PortID).ConfiguredDevice.ModelID);
                        opened.Dispose();

                        // a change reaches the HAL, a wire drawn with its Valid; one the HAL makes reaches the model
                        Parameter threshold = compressor.BlockECMParameters[1];
                        // The threshold is the compressor's parameter at index 1. Its ID in the
                        // HAL's file is looked up by type name for the device command, so the line
                        // reads, for example, "set 3 17 -30" for block 3 and parameter 17.
                        threshold.RealValue = -20f;
                        Node from = input.OutputNodeGroups[0][0], to = compressor.InputNodeGroups[0][0];
                        // The wire is drawn from the coordinates of the input's first output node
                        // to the compressor's first input node, so it joins the two blocks; its
                        // Valid is checked both in the model and in the HAL's copy.
                        Wire wire = new Wire(cm, from.X, from.Y, to.X, to.Y);
                        host.GetConfig(fromHal);
                        opened = new ConfigManager();
                        Assert.Equal(ConfigFileReturn.NoErrors, opened.Open(fromHal, false));
                        Assert.Equal(-20f, opened.Blocks.Single(b => b.BlockID == compressor.BlockID).BlockECMParameters[1].RealValue);
                        Assert.True(wire.Valid);
                        Assert.True(opened.Wires.Single().Valid);
                        opened.Dispose();
                        device.Send("set " + compressor.BlockID + " " + ParameterID(fromHal, compressor, threshold) + " -30");
                        // The device's change reaches the model asynchronously, so the test polls,
                        // and the failure message shows the value the model holds.
                        Assert.True(DiscoveryRun.Until(() => (float)threshold.RealValue == -30f, 10), "The model has " + threshold.RealValue);

                        // meters: the block window's meter shows the HAL's rising level (-60 to 0 dB, peak 3 dB above)
                        Meter meter = output.BlockMeters[0];
                        // The meter is enabled before its view model is made. RMSValue changes are
                        // collected under a lock, because both the handler and the polling lambda
                        // touch the list.
                        meter.Enabled = true;
                        StandardMeter_VM meterVM = new StandardMeter_VM(meter);
                        List<double> levels = new List<double>();
                        meterVM.PropertyChanged += (sender, e) =>
                        {
                            if (e.PropertyName == "RMSValue")
                            {
                                lock (levels)
                                {
                                    levels.Add(meterVM.RMSValue);
                                }
                            }
                        };
                        // Three distinct levels show that the level moves rather than staying at
                        // one value. The peak range is the level range moved up by 3 dB: -60+3 =
                        // -57 to 0+3 = 3, each end widened by 0.01.
                        Assert.True(DiscoveryRun.Until(() => { lock (levels) { return meter.Active && levels.Distinct().Count() >= 3; } }, 10), "The meter is not active");
                        lock (levels)
                        {
                            Assert.All(levels, level => Assert.InRange(level, -60.01, 0.01));
                        }
                        Assert.InRange(meterVM.PeakValue, -57.01, 3.01);
                        meter.Enabled = false;
                        Assert.False(meter.Active);
                        VMLocator.Dispose();

                        // a second PC finds the HAL locked, and gets it once it is free
                        Assert.True(otherList.StartListening());
                        // The second PC's list runs on its own ConfigManager but finds the same
                        // device, which is held by the first.
                        Host otherHost = Listed(otherList);
                        Assert.True(DiscoveryRun.Until(() => otherHost.ConnectionStatus == ConnectionStatusID.LockedRemote, 10), otherHost.ConnectionStatus.ToString());
                        ElsalixException locked = Assert.Throws<ElsalixException>(() => other.Connect(otherHost));
                        Assert.Equal(ElsalixException.Cause.CouldNotConnect, locked.cause);
                        Assert.Equal(ConnectionStatusID.LockedRemote, otherHost.ConnectionStatus);
                        // A refused Connect leaves the second model in DisconnectPressed, the same
                        // state a Disconnect gives, as is checked for cm below.
                        Assert.Equal(ConnectionStatus.DisconnectPressed, other.ConnectionState);

                        // Disconnect raises OnDisconnect with the given cause, taken here without
                        // a timeout; afterwards cm has no Host, and the RAD's detected status is
                        // cleared to null.
                        cm.Disconnect(DisconnectCause.UserRequested);
                        Assert.Equal(DisconnectCause.UserRequested, disconnects.Take());
                        Assert.Equal(ConnectionStatus.DisconnectPressed, cm.ConnectionState);
                        Assert.Null(cm.Host);
                        // records the HAL sent while it was held may still be on their way through the service
                        Assert.True(DiscoveryRun.Until(() => host.ConnectionStatus == ConnectionStatusID.None, 10), host.ConnectionStatus.ToString());
                        Assert.Null(radPort.DetectedDevice.Status);
                        Assert.True(DiscoveryRun.Until(() => otherHost.ConnectionStatus == ConnectionStatusID.None, 10), otherHost.ConnectionStatus.ToString());

                        // Once the HAL is free, the second PC's Connect takes the HAL's
                        // configuration into its own model: the same blocks, the -30 threshold the
                        // device set, and the RAD as detected device.
                        other.Connect(otherHost);
                        Assert.Equal(ConnectionStatus.Connected, other.ConnectionState);
                        Assert.Equal(blocks, other.Blocks.Select(b => b.Name));
                        Assert.Equal(-30f, other.Blocks.Single(b => b.BlockID == compressor.BlockID).BlockECMParameters[1].RealValue);
                        Assert.Equal(RAD1, other.ConfiguredHost.DevicePorts.First(p => p.PortID == radPort.PortID).DetectedDevice.ModelID);
                        other.Disconnect(DisconnectCause.UserRequested);

                        // Load a file onto the connected HAL
                        ConfigManager saved = new ConfigManager();
                        // The file to load is made by a separate model with a single named delay
                        // block, then saved and disposed before cm reconnects.
                        saved.New(HAL1);
                        Block.CreateBlock(saved, DELAY, 2, 2, "Loaded delay", 10);
                        string loadFile = Path.Combine(_net.Dir, "load.cfg");
                        saved.SaveAs(loadFile, true);
                        saved.Dispose();
                        // Reconnecting gives cm the HAL's three blocks again; Load then replaces
                        // them with the file's one block while the connection stays up, and the
                        // HAL's own copy shows the loaded block.
                        cm.Connect(host);
                        Assert.Equal(blocks, cm.Blocks.Select(b => b.Name));
                        Assert.Equal(ConfigFileReturn.NoErrors, cm.Load(loadFile, false));
                        Assert.Equal(new[] { "Loaded delay" }, cm.Blocks.Select(b => b.Name));
                        Assert.Equal(ConnectionStatus.Connected, cm.ConnectionState);
                        host.GetConfig(fromHal);
                        opened = new ConfigManager();
                        Assert.Equal(ConfigFileReturn.NoErrors, opened.Open(fromHal, false));
                        Assert.Equal(new[] { "Loaded delay" }, opened.Blocks.Select(b => b.Name));
                        opened.Dispose();

                        // the HAL goes away
                        device.Send("q");
                        // "q" ends the device's input loop, which stops its services; the model
                        // must then report ConnectionLost within 15 seconds.
                        DisconnectCause lost;
                        Assert.True(disconnects.TryTake(out lost, 15000), "No disconnect");
                        Assert.Equal(DisconnectCause.ConnectionLost, lost);
                        Assert.Equal(ConnectionStatus.DisconnectPressed, cm.ConnectionState);
                    }
                    finally
                    {
                        // Both models are disconnected again in finally, even when they are
                        // already disconnected in a passing run, so a failure at any step still
                        // leaves the HAL free and the lists closed.
                        cm.Disconnect(DisconnectCause.UserRequested);
                        other.Disconnect(DisconnectCause.UserRequested);
                        list.Dispose();
                        otherList.Dispose();
                        cm.Dispose();
                        other.Dispose();
                    }
                });
            }
            finally
            {
                device.Dispose();
            }
        }

        // A preset, a selector's choice, a link and a control the HAL changes by itself (a wall remote) reach the model and the
        // view models, and stay after Disconnect and Save.
        [Fact]
        public void TheHalsOwnPresetSelectorLinkAndControlChangesReachTheModel()
        {
            DiscoveryRun device = _net.StartDevice();
            try
            {
                NetworkNamespace.Run(_net.PcNs, 120, () =>
                {
                    ConfigManager cm = new ConfigManager();
                    HostList list = new HostList(cm);
                    try
                    {
                        // The two input blocks' Level parameters are ganged in an inactive link
                        // named "Gang". The test also makes a boolean preset, a selector with two
                        // presets, and picks the first HAL control that has a peripheral
                        // parameter.
                        cm.New(HAL1);
                        AudioPort[] inputs = cm.ConfiguredHost.AudioPorts.Where(a => a.Direction == AudioDirection.INPUT).ToArray();
                        Block in0 = Block.CreateIOBlock(cm, inputs[0], 2, 2, "", 10), in1 = Block.CreateIOBlock(cm, inputs[1], 2, 10, "", 10);
                        Parameter level0 = in0.BlockECMParameters.Single(p => p.Name == "Level"), level1 = in1.BlockECMParameters.Single(p => p.Name == "Level");
                        LevelLink link = (LevelLink)cm.LinkManager.CreateLink(new List<IControllable> { level0, level1 }, "Gang");
                        link.IsActive = false;
                        Preset preset = cm.PresetManager.CreatePreset(PresetType.Boolean, 0, false, false);
                        PresetSelector selector = cm.PresetManager.CreateSelector();
                        // Choosing index 1 on the device must activate chosen, the second preset
                        // created for the selector, so this first preset fills index 0.
                        cm.PresetManager.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
                        Preset chosen = cm.PresetManager.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
                        Control logic = cm.ConfiguredHost.DeviceControls.SelectMany(l => l).SelectMany(dc => dc.Controls).SelectMany(c => c).First(c => c.Value.PeripheralParameter != null);
                        Assert.True(list.StartListening());
                        Host host = Listed(list);
                        cm.Apply(host);
                        // The HAL's file is fetched once so the link's and the control's IDs can
                        // be looked up by name for the device commands.
                        string fromHal = Path.Combine(_net.Dir, "changes.cfg");
                        host.GetConfig(fromHal);

                        // The view models are built on the model's parameters before the commands
                        // are sent, so they must follow changes that arrive later.
                        PresetBoolControl_VM presetVM = new PresetBoolControl_VM(preset.ActiveParameter);
                        PresetSelectorControl_VM selectorVM = new PresetSelectorControl_VM(null, selector.Parameter);
                        LevelLink_VM linkVM = new LevelLink_VM(link, 1);
                        ControlItem_VM logicVM = new ControlItem_VM(logic, null);
                        // The four commands go out one after another, and the test waits for all
                        // four effects together; the failure message lists each value along with
                        // the device's output.
                        device.Send("preset " + preset.PresetID + " on");
                        device.Send("selector " + selector.PresetGroupID + " 1");
                        device.Send("link " + IDByName(fromHal, "Link", "Gang") + " 0.5");
                        device.Send("control " + cm.ConfiguredHost.DeviceID + " " + IDByName(fromHal, "Control", logic.Name) + " 1");
                        Assert.True(DiscoveryRun.Until(() => presetVM.Value && selectorVM.Value == 1 && linkVM.LinkValue == 0.5f && logicVM.BooleanValue, 10),
                            presetVM.Value + " " + selectorVM.Value + " " + linkVM.LinkValue + " " + logicVM.BooleanValue + "\n" + device.Output);
                        Assert.Contains(preset, cm.PresetManager.ActivePresets);
                        Assert.Contains(chosen, cm.PresetManager.ActivePresets);
                        Assert.True(link.IsActive);
                        // Moving the link to 0.5 also activates it and changes in1's Level, which
                        // is expected at -44 to one decimal place.
                        Assert.Equal(-44f, Convert.ToSingle(level1.RealValue), 1);

                        // After Disconnect the model keeps the HAL's changes; saving and reopening
                        // shows all of them in the file: the preset active, selector value 1, the
                        // link active, the control true and the level at -44.
                        cm.Disconnect(DisconnectCause.UserRequested);
                        string saved = Path.Combine(_net.Dir, "changes-saved.cfg");
                        cm.SaveAs(saved, true);
                        ConfigManager reopened = new ConfigManager();
                        Assert.Equal(ConfigFileReturn.NoErrors, reopened.Open(saved, false));
                        Assert.Contains(preset.PresetID, reopened.PresetManager.ActivePresets.Select(p => p.PresetID));
                        Assert.Equal(1, reopened.PresetManager.PresetSelectors[selector.PresetGroupID].Parameter.Value);
                        Assert.True(reopened.LinkManager.LevelLinks.Single().IsActive);
                        Assert.Equal(true, reopened.ConfiguredHost.DeviceControls.SelectMany(l => l).SelectMany(dc => dc.Controls).SelectMany(c => c).Single(c => c.Name == logic.Name).Value.Value);
                        Assert.Equal(-44f, Convert.ToSingle(reopened.Blocks.Single(b => b.BlockID == in1.BlockID).BlockECMParameters.Single(p => p.Name == "Level").RealValue), 1);
                        reopened.Dispose();
                    }
                    finally
                    {
                        cm.Disconnect(DisconnectCause.UserRequested);
                        list.Dispose();
                        cm.Dispose();
                        VMLocator.Dispose();
                    }
                });
            }
            finally
            {
                device.Dispose();
            }
        }

        // A HAL with older firmware: its entry in the connect window offers Update, which installs the program's package
        // (Firmware/HAL.pkg beside the program) and brings the HAL to the program's version.
        [Fact]
        public void OffersAndRunsTheUpdateOfAHalWithOlderFirmware()
        {
            DiscoveryRun device = _net.StartDevice("0.9.0.1");
            string package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware", "HAL.pkg");
            Directory.CreateDirectory(Path.GetDirectoryName(package));
            File.WriteAllBytes(package, Enumerable.Range(0, 50000).Select(i => (byte)i).ToArray());
            try
            {
                NetworkNamespace.Run(_net.PcNs, 120, () =>
                {
                    try
                    {
                        ConnectDevice_VM hal = null;
                        // The device is found through the application's static main view model,
                        // whose connect window lists found devices; each try searches a snapshot
                        // of the list by MAC.
                        Assert.True(DiscoveryRun.Until(() => (hal = VMLocator.MainStatic.ConnectWindowVM.FoundDevices.ToArray().FirstOrDefault(d => d.MACAddress == ConnectionFixture.DEVICE_MAC)) != null, 20),
                            "The device is not listed");
                        Assert.True(DiscoveryRun.Until(() => hal.FirmwareButtonState == FIRMWARE_BUTTON_STATE.Update, 10), hal.FirmwareButtonState.ToString());
                        Assert.True(hal.IsFirmwareOpEnabled);
                        Assert.Equal(new ElsalixVersion(0, 9, 0, 1), hal.HALVersion);

                        // The confirmation prompt is answered No by a registered handler, so no
                        // window waits for a user; the device's "firmware installed" line shows
                        // the update still runs.
                        VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "IsItOkToUpdateFirmware", payload => payload.Callback(PROMPT_RESULT.No));
                        // The command runs on a task scheduled by NetworkNamespace.Scheduler for
                        // the PC's namespace, and Wait holds the body until Execute returns.
                        Task.Factory.StartNew(() => hal.FirmwareChange.Execute(null), CancellationToken.None, TaskCreationOptions.None, new NetworkNamespace.Scheduler(_net.PcNs)).Wait();
                        Assert.True(device.WaitFor("firmware installed", 30), device.Output);
                        // the new version comes before the reboot; the HAL is back once the service has its record again
                        Assert.True(DiscoveryRun.Until(() => hal.HALVersion == new ElsalixVersion(1, 0, 0, 2) && hal.FirmwareButtonState == FIRMWARE_BUTTON_STATE.Reboot
                            && hal.ConnectionStatus == CONNECTION_STATUS.Available, 30), hal.HALVersion + " " + hal.FirmwareButtonState + " " + hal.ConnectionStatus + "\n" + device.Output);
                    }
                    finally
                    {
                        VMLocator.Dispose();
                    }
                });
            }
            finally
            {
                // The Firmware directory is removed before the device is disposed, and this
                // happens even when the body fails.
                Directory.Delete(Path.GetDirectoryName(package), true);
                device.Dispose();
            }
        }
    }
}
