/*
 * These tests build configuration files through DBManager in a temporary directory, then read them
 * back with a separate DBManager whose events fill a ReadBack record. Build creates a host and a
 * RAD device with two blocks, a wire, a link, a preset in a group and a paging station, zone and
 * scenario, then commits them. Read subscribes to every read event before Open and BeginRead, so
 * all results are captured by the time Close returns. The tests cover version validation, round
 * trips of creates, updates and deletes, loss of uncommitted changes, unique naming, preset
 * parameters, route and DSP storage, and a one-time upgrade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Elsalix.common.messages.model;
using Elsalix.Rooster.Data;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.Utilities;
using Xunit;

namespace Program.Tests
{
    public class DataTests : IDisposable
    {
        /// <summary>
        /// Passed to New as the host value; the host reads back named "HAL1 (1)".
        /// </summary>
        private const uint HAL1 = 301;
        private const uint RAD1 = 1;
        private static readonly ElsalixVersion CfgVersion = new ElsalixVersion(1, 0, 1, 0);
        private static readonly ElsalixVersion AppVersion = new ElsalixVersion(2, 0, 3, 0);
        /// <summary>
        /// The Guid in "N" format gives 32 hex digits without hyphens. xUnit creates a new instance
        /// for each test, so every test writes into its own directory.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "DataTests." + Guid.NewGuid().ToString("N"));

        public DataTests()
        {
            Directory.CreateDirectory(_dir);
        }

        /// <summary>
        /// xUnit calls this after each test; the recursive delete removes every file the test
        /// created.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Holds the objects Build returns, so tests can compare their ids with read-back data or
        /// change and pass them to the Update and Delete calls.
        /// </summary>
        private class Built
        {
            public Device Host, Rad;
            public Block Input, Output;
            public Wire Wire;
            public Link Link;
            public Preset Preset;
            public PresetGroup Group;
            public PagingSource Station;
            public PagingZone Zone;
            public PagingScenario Scenario;
        }

        /// <summary>
        /// Collects what the DBManager read events deliver. Links, presets, groups and paging data
        /// arrive as ArrayLists, so tests cast each element. Error is set only by OnError, and
        /// Complete only by OnReadComplete.
        /// </summary>
        private class ReadBack
        {
            public string Notes;
            public List<Device> Devices = new List<Device>();
            public List<Block> Blocks = new List<Block>();
            public List<Wire> Wires = new List<Wire>();
            public ArrayList Links, Presets, PresetGroups, Scenarios, StationScenarios;
            public ElsalixException Error;
            public bool Complete;
        }

        /// <summary>
        /// Returns the manager still open, so callers can add items and must commit and close it
        /// themselves.
        /// </summary>
        private DBManager NewConfig(string file)
        {
            DBManager db = new DBManager(CfgVersion, AppVersion, _dir);
            db.New("", file, HAL1, true);
            return db;
        }

        /// <summary>
        /// Each step uses ids from the previous ones: blocks need the devices' audio ports, the
        /// wire needs the blocks' nodes, the preset and paging items need block parameters.
        /// CommitChanges comes last because uncommitted work is lost on Close, as
        /// ChangeNotCommittedIsNotThereAfterReopening shows.
        /// </summary>
        private static Built Build(DBManager db)
        {
            Built b = new Built();
            b.Host = db.ReadDeviceData(1);
            // The RAD goes on the host's first port with portTypeId 1 and takes that port's
            // network and node address.
            Device.Port radPort = b.Host.ports.First(p => p.portTypeId == 1);
            b.Rad = db.CreateDevice(radPort.portId, RAD1, radPort.addressNet, radPort.addressNode);
            Device.AudioPort mic = b.Rad.audioPorts[0];
            Device.AudioPort halOut = b.Host.audioPorts.First(a => a.direction == 2);
            b.Input = db.CreateBlock(mic.blockTypeId, mic.audioPortId, 10, 10, "Mic Input", 8, 1);
            b.Output = db.CreateBlock(halOut.blockTypeId, halOut.audioPortId, 30, 10, "Analog Output", 8, 1);
            // Connects the Output block's first node to the Input block's first node; the trailing
            // numbers are drawing coordinates.
            b.Wire = db.CreateWire(b.Output.nodegroups[0].nodes[0].nodeId, b.Input.nodegroups[0].nodes[0].nodeId, 17, 11, 30, 11);

            Parameter gain = b.Input.parameterGroups[0].parameters[0];
            // Set before CreateParameterLink; the read-back test expects the link's single block
            // parameter to carry linkMaster true.
            gain.linkMaster = true;
            // Reads back as "Level Link (1)": links get a numbered suffix even when the name is
            // unused, unlike blocks.
            b.Link = db.CreateLink((int)Link.LinkType.Level, 1, "Level Link", true);
            db.CreateParameterLink(ref b.Link, gain);
            db.CreateControlLink(ref b.Link, b.Host.deviceControls[0].controls[0].controlParameters[2]);

            // The group reads back named "Preset Selector (1)".
            b.Group = db.CreatePresetGroup(0);
            b.Preset = db.CreatePreset(Preset.PresetType.Boolean, b.Group.presetGroupId);
            // Only the gain is added here; ParametersAddedBesideOneAlreadyInThePresetAreAllKept
            // builds on this by adding it again with a second parameter.
            db.AddParameterToPreset(b.Input.blockId, new uint[] { gain.parameterId }, b.Preset.presetId);
            db.AddLinkToPreset(b.Link, b.Preset.presetId);

            List<Parameter> outParams = b.Output.parameterGroups[0].parameters;
            // The station uses the Input block's first two parameters, and the zone below uses the
            // Output block's first two; each reads back attached to that block.
            b.Station = db.CreatePagingStation(new PagingSource { activatedParameterId = gain.parameterId, scenarioIndexParameterId = b.Input.parameterGroups[0].parameters[1].parameterId, pagingBusIndex = 1 });
            b.Zone = db.CreatePagingZone(new PagingZone { activeParameterId = outParams[0].parameterId, pageIndexParameterId = outParams[1].parameterId });
            b.Scenario = db.CreatePagingScenario(1);
            // Stored as a station and scenario pair, which reads back in StationScenarios as
            // uint[] { stationId, scenarioId }.
            db.AddScenarioToStation(b.Scenario.pagingScenarioId, b.Station.pagingStationId);
            db.AddZoneToScenario(b.Scenario.pagingScenarioId, b.Zone.pagingZoneId);
            db.CommitChanges();
            return b;
        }

        /// <summary>
        /// Uses the same versions as NewConfig, so files from NewConfig are read without a version
        /// mismatch. Handlers must be attached before BeginRead, because the events fire during the
        /// read.
        /// </summary>
        private ReadBack Read(string file)
        {
            ReadBack r = new ReadBack();
            DBManager db = new DBManager(CfgVersion, AppVersion, _dir);
            db.OnReadConfig += (notes, maintain, peakHold) => r.Notes = notes;
            db.OnReadDevice += device => r.Devices.Add(device);
            db.OnReadBlock += block => r.Blocks.Add(block);
            db.OnReadWire += wire => r.Wires.Add(wire);
            db.OnReadLinks += links => r.Links = links;
            db.OnReadPresets += presets => r.Presets = presets;
            db.OnReadPresetGroups += groups => r.PresetGroups = groups;
            db.OnReadPagingData += (scenarios, stationScenarios) => { r.Scenarios = scenarios; r.StationScenarios = stationScenarios; };
            db.OnReadComplete += () => r.Complete = true;
            db.OnError += e => r.Error = e;
            db.Open(file);
            db.BeginRead();
            db.Close();
            return r;
        }

        #region create, open, validate
        [Fact]
        public void NewHostConfigurationIsValidatedAgainstItsVersions()
        {
            string file = Path.Combine(_dir, "new.cfg");
            DBManager db = NewConfig(file);

            // A new file has no routing data until UpdateRout stores some; only then is it
            // File_Valid.
            Assert.Equal(ConfigFileReturn.No_Routing_Data, db.ValidateConfigFile(file));
            // Stores the file's current DSP properties along with a small byte array.
            db.UpdateRout(db.ReadDSPProperties(), new byte[] { 1, 2, 3 });
            Assert.Equal(ConfigFileReturn.File_Valid, db.ValidateConfigFile(file));
            Assert.Equal("1.0.1.0", db.ReadCfgVersion(file).ToString());
            Assert.Equal("2.0.3.0", db.ReadAppVersion(file).ToString());
            // Only the configuration version differs; the comparison is against the version stored
            // in the file.
            Assert.Equal(ConfigFileReturn.File_Old, new DBManager(new ElsalixVersion(1, 0, 2, 0), AppVersion, _dir).ValidateConfigFile(file));
            Assert.Equal(ConfigFileReturn.File_New, new DBManager(new ElsalixVersion(1, 0, 0, 0), AppVersion, _dir).ValidateConfigFile(file));
        }

        [Fact]
        public void FilesThatAreNotConfigurationsAreReported()
        {
            string text = Path.Combine(_dir, "notes.txt");
            File.WriteAllText(text, "not a configuration");
            DBManager db = new DBManager(CfgVersion, AppVersion, _dir);

            // A readable non-configuration file is File_Invalid, while a path in a directory that
            // does not exist is File_Open_Error.
            Assert.Equal(ConfigFileReturn.File_Invalid, db.ValidateConfigFile(text));
            Assert.Equal(ConfigFileReturn.File_Open_Error, db.ValidateConfigFile(Path.Combine(_dir, "missing", "x.cfg")));

            // Reading such a file raises OnError and never reaches OnReadComplete.
            ReadBack r = Read(text);
            Assert.NotNull(r.Error);
            Assert.False(r.Complete);
        }
        #endregion

        #region read back
        [Fact]
        public void BuiltConfigurationIsReadBackThroughTheEvents()
        {
            string file = Path.Combine(_dir, "built.cfg");
            DBManager db = NewConfig(file);
            Built b = Build(db);
            // Closed first so a separate manager reads the committed file.
            db.Close();

            ReadBack r = Read(file);
            Assert.Null(r.Error);
            Assert.True(r.Complete);
            Assert.Equal("", r.Notes);
            // Devices arrive host first, then RAD, and each name gets the suffix "(1)".
            Assert.Equal(new[] { "HAL1 (1)", "RAD1 (1)" }, r.Devices.Select(d => d.name));
            Assert.True(r.Devices[0].isHost);
            Assert.Equal(b.Rad.portId, r.Devices[1].portId);
            Assert.Equal(2, r.Devices[1].audioPorts[0].channels.Count);
            // the RAD's SBR has the address of the HAL's first RAD port
            Device.Peripheral sbr = r.Devices[1].peripherals.Single(p => p.addressRule == 4);
            Assert.Equal(new uint[] { 2, 1 }, new[] { sbr.address.network, sbr.address.node });

            Block input = r.Blocks.Single(x => x.blockId == b.Input.blockId);
            // The Input block's first node keeps the id of the RAD audio port it was created from.
            Assert.Equal(b.Rad.audioPorts[0].audioPortId, input.nodegroups[0].nodes[0].audioPortID);
            Assert.Equal(b.Station.pagingStationId, input.pagingSource.pagingStationId);
            Assert.Equal(b.Zone.pagingZoneId, r.Blocks.Single(x => x.blockId == b.Output.blockId).pagingZone.pagingZoneId);
            Assert.Equal(b.Wire.outputNodeID, r.Wires.Single().outputNodeID);

            Link link = (Link)r.Links[0];
            Assert.Equal("Level Link (1)", link.name);
            Assert.True(link.blockParameters.Single().linkMaster);
            Assert.Single(link.controlParameters);

            Preset preset = (Preset)r.Presets[0];
            Assert.Equal(b.Group.presetGroupId, preset.presetGroupId);
            Assert.Equal(b.Input.blockId, preset.presetBlocks.Single().blockId);
            Assert.Equal(b.Link.controlLinkId, preset.presetLinks.Single().linkId);
            Assert.Equal("Preset Selector (1)", ((PresetGroup)r.PresetGroups[0]).name);
            Assert.Equal(new[] { b.Zone.pagingZoneId }, ((PagingScenario)r.Scenarios[0]).pagingZoneIds);
            // Each StationScenarios entry is a uint array pairing a station id with a scenario id.
            Assert.Equal(new[] { b.Station.pagingStationId, b.Scenario.pagingScenarioId }, (uint[])r.StationScenarios[0]);
        }

        [Fact]
        public void UpdatesAreReadBackAfterReopening()
        {
            string file = Path.Combine(_dir, "updated.cfg");
            DBManager db = NewConfig(file);
            Built b = Build(db);

            // Names set by id are stored exactly, without a suffix, as the "Lobby" check shows.
            db.UpdateDeviceName(b.Rad.deviceId, "Lobby");
            db.UpdateBlockName(b.Input.blockId, "Lectern");
            // The object-based updates change the objects Build returned and pass them back to the
            // manager.
            b.Wire.X2 = 31;
            db.UpdateWire(b.Wire);
            b.Link.name = "Master";
            db.UpdateLink(b.Link);
            b.Preset.name = "Evening";
            db.UpdatePreset(b.Preset);
            b.Group.name = "Scenes";
            db.UpdatePresetSelector(b.Group);
            b.Station.name = "Desk";
            db.UpdateStation(b.Station);
            b.Zone.name = "Hall";
            db.UpdateZone(b.Zone);
            b.Scenario.priority = 5;
            db.UpdateScenario(b.Scenario);
            db.CommitChanges();
            db.Close();

            ReadBack r = Read(file);
            Assert.Equal("Lobby", r.Devices[1].name);
            Block input = r.Blocks.Single(x => x.blockId == b.Input.blockId);
            Assert.Equal("Lectern", input.name);
            Assert.Equal("Desk", input.pagingSource.name);
            Assert.Equal("Hall", r.Blocks.Single(x => x.blockId == b.Output.blockId).pagingZone.name);
            // Read back after the earlier UpdateWire call set X2 to 31.
            Assert.Equal(31, r.Wires.Single().X2);
            Assert.Equal("Master", ((Link)r.Links[0]).name);
            Assert.Equal("Evening", ((Preset)r.Presets[0]).name);
            Assert.Equal("Scenes", ((PresetGroup)r.PresetGroups[0]).name);
            Assert.Equal(5u, ((PagingScenario)r.Scenarios[0]).priority);
        }

        [Fact]
        public void DeletesAreGoneAfterReopening()
        {
            string file = Path.Combine(_dir, "deleted.cfg");
            DBManager db = NewConfig(file);
            Built b = Build(db);

            // After these deletes the Input block still reads back, although its node was tied to
            // the deleted RAD's audio port.
            db.DeleteWire(b.Wire);
            db.DeleteBlock(b.Output);
            db.DeleteDevice(b.Rad);
            db.DeleteLink(b.Link);
            db.DeletePreset(b.Preset);
            db.DeletePresetGroup(b.Group);
            db.DeletePagingStation(b.Station);
            db.DeletePagingZone(b.Zone);
            db.DeletePagingScenario(b.Scenario);
            db.CommitChanges();
            db.Close();

            ReadBack r = Read(file);
            Assert.Single(r.Devices);
            Assert.Equal(b.Input.blockId, r.Blocks.Single().blockId);
            // Deleting the station removes it from the Input block, which then reads back with no
            // paging source.
            Assert.Null(r.Blocks[0].pagingSource);
            Assert.Empty(r.Wires);
            Assert.Empty(r.Links);
            Assert.Empty(r.Presets);
            Assert.Empty(r.PresetGroups);
            Assert.Empty(r.Scenarios);
            Assert.Empty(r.StationScenarios);
        }

        [Fact]
        public void ChangeNotCommittedIsNotThereAfterReopening()
        {
            string file = Path.Combine(_dir, "uncommitted.cfg");
            DBManager db = NewConfig(file);
            Built b = Build(db);

            // No CommitChanges before Close, so the file keeps the name "RAD1 (1)".
            db.UpdateDeviceName(b.Rad.deviceId, "Lobby");
            db.Close();

            Assert.Equal("RAD1 (1)", Read(file).Devices[1].name);
        }
        #endregion

        #region rules
        [Fact]
        public void NamesThatAlreadyExistAreMadeUnique()
        {
            string file = Path.Combine(_dir, "names.cfg");
            DBManager db = NewConfig(file);
            Device host = db.ReadDeviceData(1);
            // The two RAD devices below go on the first two such ports, at addresses 2/1 and 2/2.
            Device.Port[] ports = host.ports.Where(p => p.portTypeId == 1).ToArray();

            // Device names are numbered from "(1)" every time, while a block keeps its name until
            // a second block uses it and then gets "(1)".
            Assert.Equal("RAD1 (1)", db.CreateDevice(ports[0].portId, RAD1, 2, 1).name);
            Assert.Equal("RAD1 (2)", db.CreateDevice(ports[1].portId, RAD1, 2, 2).name);
            Assert.Equal("Mic Input", db.CreateBlock(9, 0, 0, 0, "Mic Input", 8, 1).name);
            Assert.Equal("Mic Input (1)", db.CreateBlock(9, 0, 0, 0, "Mic Input", 8, 1).name);
        }

        [Fact]
        public void ParametersAddedBesideOneAlreadyInThePresetAreAllKept()
        {
            string file = Path.Combine(_dir, "preset.cfg");
            DBManager db = NewConfig(file);
            Built b = Build(db);
            List<Parameter> inParams = b.Input.parameterGroups[0].parameters;

            // The gain is already in the preset from Build; adding it again with the next
            // parameter keeps both, each with its current value.
            db.AddParameterToPreset(b.Input.blockId, new[] { inParams[0].parameterId, inParams[1].parameterId }, b.Preset.presetId);

            Assert.Equal(inParams[0].value, db.ReadParameterValueFromPreset(b.Preset.presetId, inParams[0].parameterId));
            Assert.Equal(inParams[1].value, db.ReadParameterValueFromPreset(b.Preset.presetId, inParams[1].parameterId));
        }

        [Fact]
        public void RouteTableAndDspResourcesAreStored()
        {
            string file = Path.Combine(_dir, "route.cfg");
            DBManager db = NewConfig(file);

            // A later call for the same key replaces the earlier value, so key 5 ends with 3 and
            // the changes are [5, 3] and [6, 2].
            db.UpdateRouteTable(5, 2);
            db.UpdateRouteTable(5, 3);
            db.UpdateRouteTable(6, 2);
            db.UpdateRout(new DSP { DSPPower = 42.5f, DelayMemoryUsed = 10, ExpOutputChannelCount = 4, maxClockExceeded = true }, new byte[] { 9 });
            db.CommitChanges();

            // KeyValuePair.ToString gives "[key, value]"; the strings are sorted so the check does
            // not depend on the order of the changes.
            Assert.Equal(new[] { "[5, 3]", "[6, 2]" }, db.ReadRouteTableChanges().Select(kv => kv.ToString()).OrderBy(s => s));
            db.Close();
            // Reads from the file by path after Close. maxDelayExceeded was never set, so it reads
            // back false.
            DSP dsp = db.CheckDspResources(file);
            Assert.Equal(42.5f, dsp.DSPPower);
            Assert.Equal(4, dsp.ExpOutputChannelCount);
            Assert.True(dsp.maxClockExceeded);
            Assert.False(dsp.maxDelayExceeded);
        }

        [Fact]
        public void UpdateConfigUpgradesANewFileOnce()
        {
            string file = Path.Combine(_dir, "upgrade.cfg");
            NewConfig(file).Close();
            DBManager db = new DBManager(new ElsalixVersion(1, 0, 2, 0), AppVersion, _dir);

            Assert.True(db.UpdateConfig(file));
            Assert.Equal("1.0.2.0", db.ReadCfgVersion(file).ToString());
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                // SQLite returns count(*) as a 64-bit integer, hence 1L; the upgrade adds exactly
                // one UpdateLog row.
                Assert.Equal(1L, new SQLiteCommand("SELECT count(*) FROM UpdateLog;", conn).ExecuteScalar());
            }
            Assert.False(db.UpdateConfig(file));
        }
        #endregion
    }
}
