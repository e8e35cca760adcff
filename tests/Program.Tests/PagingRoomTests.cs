/*
 * Tests paging, room combining and the distributed program bus on a configuration from the
 * ConfigTests base, whose _cm, Place and Reopen the tests use; Place is given a block-type ID and
 * two coordinates and returns the Block, and each test disposes the manager Reopen hands back.
 * Paging tests link stations and zones through scenarios in the PagingManager, drive block
 * parameters and watch the statuses follow. Room tests open and close walls and check which room
 * processors are active. The last test checks the parameter and meter indexes each block exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.Utilities;
using Xunit;

namespace Program.Tests
{
    public class PagingRoomTests : ConfigTests
    {
        /// <summary>
        /// Block-type IDs passed to Place and matched against BlockTypeID.
        /// </summary>
        private const uint STATION = 70, ZONE = 71, EMERGENCY_ZONE = 72, DPB = 73, ZONE_PROCESSOR = 74, ROOM_COMBINE = 75;

        /// <summary>
        /// Single fails the test if the "Page Active" parameter is missing or repeated; setting its
        /// RealValue to 1 or 0 is how the status tests make a zone active or idle.
        /// </summary>
        private static Parameter Active(Block zoneBlock)
        {
            return zoneBlock.BlockECMParameters.Single(p => p.Name == "Page Active");
        }

        #region paging
        [Fact]
        public void StationAndZoneBlocksRegisterAndScenariosJoinThem()
        {
            BlockPagingSource stationBlock = (BlockPagingSource)Place(STATION, 2, 2);
            BlockPagingZone zoneBlock = (BlockPagingZone)Place(ZONE, 20, 2);
            BlockPagingZone emergencyBlock = (BlockPagingZone)Place(EMERGENCY_ZONE, 40, 2);
            PagingManager paging = _cm.PagingManager;
            PagingStation station = stationBlock.Station;
            PagingZone zone = zoneBlock.Zones.Single(), emergency = emergencyBlock.Zones.Single();
            Assert.Same(station, paging.Stations.Single());
            Assert.Equal(new[] { zone, emergency }, paging.Zones);
            Assert.True(emergency.IsEmergency);
            Assert.False(zone.IsEmergency);
            Assert.Equal("Emergency", emergency.Name);
            // A station block brings three child blocks, the third a PEQ with three band groups;
            // after reopening the same count is read through BlockMultiBand.
            Assert.Equal(new uint[] { 76, 77, 78 }, stationBlock.ChildBlocks.Select(b => b.BlockTypeID));
            Assert.Equal(3, ((BlockPagingStationPEQ)stationBlock.ChildBlocks[2]).BandParameterGroups.Count);

            // Numbers and priorities are handed out in creation order, starting at 1.
            Scenario first = paging.CreateScenario(), second = paging.CreateScenario();
            Assert.Equal(new uint[] { 1, 2 }, paging.Scenarios.Select(s => s.Number));
            Assert.Equal(new uint[] { 1, 2 }, paging.Scenarios.Select(s => s.Priority));
            first.AddZone(zone);
            first.AddZone(emergency);
            second.AddZone(emergency);
            station.AddScenario(first);
            station.AddScenario(second);
            Assert.Equal(new[] { first, second }, station.Scenarios);
            Assert.True(station.CanRemoveScenario);

            // Priority trace: first goes from 1 to 2 and back to 1, and a second decrement leaves
            // it at 1. Number trace: IncrementNumber takes first from 1 to 3, skipping the 2 held
            // by second; second then drops to the free 1, so setting first to 1 leaves it at 3.
            first.IncrementPriority();
            Assert.Equal(2u, first.Priority);
            first.DecrementPriority();
            first.DecrementPriority();
            Assert.Equal(1u, first.Priority);
            first.IncrementNumber();
            Assert.Equal(3u, first.Number);
            second.DecrementNumber();
            Assert.Equal(1u, second.Number);
            first.Number = 1;
            Assert.Equal(3u, first.Number);
            station.Name = "Front Desk";
            zone.Name = "Lobby";
            first.Name = "Evacuate";

            // After reopening, names, numbers, priorities, scenario zones and the station's
            // scenario list come back, and the station held by the block is the same object as the
            // manager's station.
            ConfigManager reopened = Reopen();
            PagingManager read = reopened.PagingManager;
            PagingStation readStation = read.Stations.Single();
            Assert.Equal("Front Desk", readStation.Name);
            Assert.Same(readStation, ((BlockPagingSource)reopened.Blocks.Single(b => b.BlockTypeID == STATION)).Station);
            Assert.Equal(new[] { "Lobby", "Emergency" }, read.Zones.Select(z => z.Name));
            Assert.Equal(new[] { "Evacuate", second.Name }, read.Scenarios.Select(s => s.Name));
            Assert.Equal(new uint[] { 3, 1 }, read.Scenarios.Select(s => s.Number));
            Assert.Equal(new uint[] { 1, 2 }, read.Scenarios.Select(s => s.Priority));
            Assert.Equal(new[] { "Lobby", "Emergency" }, read.Scenarios[0].Zones.Select(z => z.Name));
            Assert.Equal(new[] { read.Zones[1] }, read.Scenarios[1].Zones);
            Assert.Equal(read.Scenarios, readStation.Scenarios);
            Assert.Equal(3, ((BlockMultiBand)reopened.Blocks.Single(b => b.BlockTypeID == STATION).ChildBlocks[2]).BandParameterGroups.Count);
            reopened.Dispose();
        }

        [Fact]
        public void ScenariosStationsAndZonesAreDeleted()
        {
            BlockPagingSource stationBlock = (BlockPagingSource)Place(STATION, 2, 2);
            Block zoneBlock = Place(ZONE, 20, 2), otherZoneBlock = Place(ZONE, 40, 2);
            PagingManager paging = _cm.PagingManager;
            Scenario first = paging.CreateScenario(), second = paging.CreateScenario();
            first.AddZone(paging.Zones[0]);
            first.AddZone(paging.Zones[1]);
            stationBlock.Station.AddScenario(first);
            stationBlock.Station.AddScenario(second);
            // Removing the first zone leaves only the second in the scenario.
            first.RemoveZone(paging.Zones[0]);
            Assert.Equal(new[] { paging.Zones[1] }, first.Zones);

            bool deleted = false;
            // DeleteScenario raises OnObjectDeleted and takes the scenario out of both the manager
            // and the station.
            second.OnObjectDeleted += sender => deleted = true;
            paging.DeleteScenario(second);
            Assert.True(deleted);
            Assert.Equal(new[] { first }, paging.Scenarios);
            Assert.Equal(new[] { first }, stationBlock.Station.Scenarios);
            // Deleting a zone block removes its zone from the manager and from the scenario that
            // held it, leaving first with no zones.
            otherZoneBlock.Delete();
            Assert.Single(paging.Zones);
            Assert.Empty(first.Zones);

            ConfigManager reopened = Reopen();
            Assert.Single(reopened.PagingManager.Zones);
            Assert.Equal(new[] { first.Name }, reopened.PagingManager.Scenarios.Select(s => s.Name));
            Assert.Empty(reopened.PagingManager.Scenarios[0].Zones);
            Assert.Single(reopened.PagingManager.Stations[0].Scenarios);
            reopened.Dispose();

            // The same _cm is changed after the first reopen and read back again, so the second
            // reopen shows the station deletion while the scenario stays.
            bool stationDeleted = false;
            stationBlock.Station.OnObjectDeleted += sender => stationDeleted = true;
            stationBlock.Delete();
            Assert.True(stationDeleted);
            Assert.Empty(paging.Stations);
            reopened = Reopen();
            Assert.Empty(reopened.PagingManager.Stations);
            Assert.Single(reopened.PagingManager.Scenarios);
            reopened.Dispose();
        }

        [Fact]
        public void AStatusChangeReachesTheStationAndScenario()
        {
            BlockPagingSource stationBlock = (BlockPagingSource)Place(STATION, 2, 2);
            Block lobby = Place(ZONE, 20, 2), hall = Place(ZONE, 40, 2);
            PagingManager paging = _cm.PagingManager;
            PagingStation station = stationBlock.Station;
            Scenario both = paging.CreateScenario(), hallOnly = paging.CreateScenario();
            both.AddZone(paging.Zones[0]);
            both.AddZone(paging.Zones[1]);
            hallOnly.AddZone(paging.Zones[1]);
            station.AddScenario(both);
            station.AddScenario(hallOnly);
            // The station is Ready before any parameter is driven.
            Assert.Equal(PagingStationStatus.Ready, station.Status);
            List<string> stationChanges = new List<string>(), scenarioChanges = new List<string>();
            station.PropertyChanged += (s, e) => stationChanges.Add(e.PropertyName);
            both.PropertyChanged += (s, e) => scenarioChanges.Add(e.PropertyName);

            // Trace with hall active: both has one of its two zones busy and shows Caution,
            // hallOnly has its only zone busy and shows Busy, and the station holding both
            // scenarios shows Caution; each Status change is announced through PropertyChanged.
            Active(hall).RealValue = 1f;
            Assert.True(paging.Zones[1].IsActive);
            Assert.Equal(ScenarioStatus.Caution, both.Status);
            Assert.Equal(ScenarioStatus.Busy, hallOnly.Status);
            Assert.Equal(PagingStationStatus.Caution, station.Status);
            Assert.Contains("Status", stationChanges);
            Assert.Contains("Status", scenarioChanges);

            // Driving the first PS parameter makes the station Busy; the second adds the Override
            // flag, and while it is set hallOnly can't be deleted and the station can't remove
            // scenarios.
            stationBlock.BlockPSParameters[0].RealValue = 1f;
            Assert.Equal(PagingStationStatus.Busy, station.Status);
            stationBlock.BlockPSParameters[1].RealValue = 1f;
            Assert.Equal(PagingStationStatus.Busy | PagingStationStatus.Override, station.Status);
            Assert.False(hallOnly.CanDelete);
            Assert.False(station.CanRemoveScenario);
            // With hall idle again and the second PS parameter still 1 the status is Ready with
            // Talk; clearing that parameter returns plain Ready and makes hallOnly deletable
            // again.
            Active(hall).RealValue = 0f;
            Assert.Equal(PagingStationStatus.Ready | PagingStationStatus.Talk, station.Status);
            Assert.Equal(ScenarioStatus.Ready, both.Status);
            stationBlock.BlockPSParameters[1].RealValue = 0f;
            Assert.Equal(PagingStationStatus.Ready, station.Status);
            Assert.True(hallOnly.CanDelete);
        }

        [Fact]
        public void AStationLeavesOutTheZonesItPagesItself()
        {
            BlockPagingSource stationBlock = (BlockPagingSource)Place(STATION, 2, 2);
            // A second station block is placed so the zones can give a Page Source other than the
            // first one's.
            Place(STATION, 2, 30);
            Block lobby = Place(ZONE, 20, 2), hall = Place(ZONE, 40, 2);
            PagingManager paging = _cm.PagingManager;
            Scenario both = paging.CreateScenario();
            both.AddZone(paging.Zones[0]);
            both.AddZone(paging.Zones[1]);
            stationBlock.Station.AddScenario(both);

            // Both zones are active with Page Source values 1 and 2, yet the station reports Busy,
            // where the previous test showed Caution for a scenario with only part of its zones
            // busy.
            lobby.BlockECMParameters.Single(p => p.Name == "Page Source").RealValue = 1f;
            Active(lobby).RealValue = 1f;
            hall.BlockECMParameters.Single(p => p.Name == "Page Source").RealValue = 2f;
            Active(hall).RealValue = 1f;
            Assert.Equal(PagingStationStatus.Busy, stationBlock.Station.Status);
        }

        [Fact]
        public void AtMost32StationsArePlaced()
        {
            // Stations are spaced 10 apart on the second coordinate.
            for (int i = 0; i < 32; i++)
                Place(STATION, 2, 2 + 10 * i);
            Assert.Equal(32, _cm.PagingManager.Stations.Count);
            // The 33rd placement throws ElsalixException and leaves no block behind: the count
            // stays 32, in memory and after reopening.
            Assert.Throws<ElsalixException>(() => Place(STATION, 2, 400));
            Assert.Equal(32, _cm.Blocks.Count);

            ConfigManager reopened = Reopen();
            Assert.Equal(32, reopened.PagingManager.Stations.Count);
            Assert.Equal(32, reopened.Blocks.Count);
            reopened.Dispose();
        }

        [Fact]
        public void APagerPagesThroughItsOwnStation()
        {
            // The first port of type 1 gets model 501, and CreateIOBlock builds a block from that
            // device's first audio port.
            DevicePort port = _cm.ConfiguredHost.DevicePorts.First(p => p.DevicePortTypeID == 1);
            port.SetDeviceModel(501);
            BlockPager pager = Assert.IsType<BlockPager>(Block.CreateIOBlock(_cm, port.ConfiguredDevice.AudioPorts[0], 2, 2, "", 10));

            // The pager's first child has type 83 and its second is a paging source with three
            // children; that source's station is the pager's station and is registered with the
            // PagingManager. After reopening the pager is the only block, still with two children
            // and a registered station.
            Assert.Equal(83u, pager.ChildBlocks[0].BlockTypeID);
            BlockPagingSource station = Assert.IsType<BlockPagingSource>(pager.ChildBlocks[1]);
            Assert.Equal(3, station.ChildBlocks.Count);
            Assert.Same(station.Station, pager.Station);
            Assert.Contains(pager.Station, _cm.PagingManager.Stations);

            ConfigManager reopened = Reopen();
            BlockPager read = (BlockPager)reopened.Blocks.Single();
            Assert.Equal(2, read.ChildBlocks.Count);
            Assert.Contains(read.Station, reopened.PagingManager.Stations);
            reopened.Dispose();
        }
        #endregion

        #region room combining
        /// <summary>
        /// A list, not an array: Mono hands out an enum array's items as their underlying type to the comparer
        /// </summary>
        private static List<ROOM_ID> Rooms(params ROOM_ID[] rooms)
        {
            return rooms.ToList();
        }

        private static IEnumerable<ROOM_ID> ActiveProcessors(BlockRoomCombine roomCombine)
        {
            // Sorted by room ID, so the order of RoomProcessors does not affect the comparisons.
            return roomCombine.RoomProcessors.Where(p => p.IsActive).Select(p => p.RoomID).OrderBy(r => r);
        }

        private static void Open(BlockWall wall, bool open)
        {
            // A wall's state is its OpenParameter: 1 for open, 0 for closed.
            wall.OpenParameter.RealValue = open ? 1f : 0f;
        }

        [Fact]
        public void OpeningAndClosingWallsCombinesTheRooms()
        {
            ROOM_ID A = ROOM_ID.ROOM_A, B = ROOM_ID.ROOM_B, C = ROOM_ID.ROOM_C;
            BlockRoomCombine roomCombine = (BlockRoomCombine)Place(ROOM_COMBINE, 2, 2);
            // A new combiner has room A only, with its processor active.
            Assert.Equal(Rooms(A), roomCombine.Rooms.Select(r => r.RoomID));
            Assert.Equal(Rooms(A), ActiveProcessors(roomCombine));
            roomCombine.AddRoom();
            roomCombine.AddRoom();
            Assert.Equal(Rooms(A, B, C), roomCombine.Rooms.Select(r => r.RoomID));
            // The three rooms give nine nodes across their input and output groups, all at
            // distinct positions.
            List<Node> roomNodes = roomCombine.Rooms.SelectMany(r => r.InputNodeGroups.Concat(r.OutputNodeGroups)).SelectMany(g => g).ToList();
            Assert.Equal(9, roomNodes.Count);
            Assert.Equal(9, roomNodes.Select(n => n.X + "," + n.Y).Distinct().Count());
            // Walls between A and B and between B and C; the last argument is the rooms each wall
            // joins.
            BlockWall ab = roomCombine.AddWall(2, 100, 200, 0, A | B), bc = roomCombine.AddWall(2, 100, 400, 0, B | C);
            roomCombine.UpdateCombinations();

            // Two walls give six processors: one per room, one per pair a wall joins and one for
            // all three. The four combinations come from each wall being open or closed, and with
            // both closed the selector is 0 and only the single-room processors are active.
            Assert.Equal(Rooms(A, B, C, A | B, B | C, A | B | C).OrderBy(r => r), roomCombine.RoomProcessors.Select(p => p.RoomID).OrderBy(r => r));
            Assert.Equal(new[] { "A | B | C", "AB | C", "A | BC", "ABC" }, roomCombine.RoomCombinations.Select(c => c.Name));
            Assert.Equal(Rooms(A, B, C), ActiveProcessors(roomCombine));
            Assert.Equal(0, roomCombine.RoomCombinationSelectorParameter.RealValue);

            // Trace: opening ab sets the selector to 1 and activates A|B and C, with A and B both
            // reporting A|B as their combination; opening bc too gives A|B|C; closing ab again
            // leaves A and B|C.
            Open(ab, true);
            Assert.Equal(1, roomCombine.RoomCombinationSelectorParameter.RealValue);
            Assert.Equal(Rooms(A | B, C), ActiveProcessors(roomCombine));
            Assert.Equal(Rooms(A | B, A | B, C), roomCombine.Rooms.Select(r => r.RoomCombinationID));
            Open(bc, true);
            Assert.Equal(Rooms(A | B | C), ActiveProcessors(roomCombine));
            Open(ab, false);
            Assert.Equal(Rooms(A, B | C), ActiveProcessors(roomCombine));
            BlockRoomProcessor processor = roomCombine.RoomProcessors.Single(p => p.RoomID == (B | C));
            // The B|C processor has five children, the first an automixer over two base rooms, and
            // it has a PresetManager.
            Assert.Equal(new uint[] { 86, 87, 88, 89, 90 }, processor.ChildBlocks.Select(b => b.BlockTypeID));
            Assert.Equal(2, ((BlockRPAutomixer)processor.ChildBlocks[0]).BaseRoomCount);
            Assert.NotNull(processor.PresetManager);

            // Setting a room's X does not move its nodes, while MovePVObjects shifting the
            // combiner by 5 moves the node by 5 and leaves the room's X at 300.
            roomCombine.Rooms[1].IsInLayout = true;
            roomCombine.Rooms[1].Width = 120;
            Node node = roomCombine.Rooms[1].InputNodeGroups[0][0];
            double nodeX = node.X;
            roomCombine.Rooms[1].X = 300;
            Assert.Equal(300, roomCombine.Rooms[1].X);
            Assert.Equal(nodeX, node.X);
            _cm.MovePVObjects(new BlockList { roomCombine }, null, null, 5, 0);
            Assert.Equal(300, roomCombine.Rooms[1].X);
            Assert.Equal(nodeX + 5, node.X);

            ConfigManager reopened = Reopen();
            BlockRoomCombine read = (BlockRoomCombine)reopened.Blocks.Single();
            // Rooms, layout flags, position, width, node position, walls with their open state,
            // the six processors, the combination names and the active processors all come back;
            // closing the second wall then returns to single rooms.
            Assert.Equal(Rooms(A, B, C), read.Rooms.Select(r => r.RoomID));
            Assert.Equal(new[] { false, true, false }, read.Rooms.Select(r => r.IsInLayout));
            Assert.Equal(300, read.Rooms[1].X);
            Assert.Equal(120, read.Rooms[1].Width);
            Assert.Equal(nodeX + 5, read.Rooms[1].InputNodeGroups[0][0].X);
            Assert.Equal(Rooms(A | B, B | C), read.Walls.Select(w => w.Combined));
            Assert.Equal(new[] { false, true }, read.Walls.Select(w => (float)w.OpenParameter.RealValue != 0));
            Assert.Equal(6, read.RoomProcessors.Count);
            Assert.Equal(new[] { "A | B | C", "AB | C", "A | BC", "ABC" }, read.RoomCombinations.Select(c => c.Name));
            Assert.Equal(Rooms(A, B | C), ActiveProcessors(read));
            Assert.Equal(Rooms(A, B | C, B | C), read.Rooms.Select(r => r.RoomCombinationID));
            Open(read.Walls[1], false);
            Assert.Equal(Rooms(A, B, C), ActiveProcessors(read));
            // There are six paging zones, matching the six room processors.
            Assert.Equal(6, reopened.PagingManager.Zones.Count);
            reopened.Dispose();
        }

        [Fact]
        public void TheChosenCombinationMovesTheWallsAndIsKept()
        {
            BlockRoomCombine roomCombine = (BlockRoomCombine)Place(ROOM_COMBINE, 2, 2);
            roomCombine.AddRoom();
            BlockWall wall = roomCombine.AddWall(2, 100, 200, 0, ROOM_ID.ROOM_A | ROOM_ID.ROOM_B);
            // Choosing combination 1 through the selector opens the wall, so the selector drives
            // the walls as well as following them.
            roomCombine.RoomCombinationSelectorParameter.RealValue = 1;
            Assert.Equal(1f, wall.OpenParameter.RealValue);

            // the room combiner's view model works the combinations out again when it is made
            ConfigManager reopened = Reopen();
            BlockRoomCombine read = (BlockRoomCombine)reopened.Blocks.Single();
            // After reopening and working the combinations out again, the selector is still 1.
            read.UpdateCombinations();
            Assert.Equal(1, read.RoomCombinationSelectorParameter.RealValue);
            reopened.Dispose();
        }

        [Fact]
        public void DeletedWallsAndRoomsTakeTheirRoomProcessorsAlong()
        {
            ROOM_ID A = ROOM_ID.ROOM_A, B = ROOM_ID.ROOM_B, C = ROOM_ID.ROOM_C;
            BlockRoomCombine roomCombine = (BlockRoomCombine)Place(ROOM_COMBINE, 2, 2);
            roomCombine.AddRoom();
            BlockRoom roomC = roomCombine.AddRoom();
            BlockWall ab = roomCombine.AddWall(2, 100, 200, 0, A | B);
            roomCombine.AddWall(2, 100, 400, 0, B | C);
            Assert.Equal(6, roomCombine.RoomProcessors.Count);
            Assert.Equal(6, _cm.PagingManager.Zones.Count);

            // Deleting wall ab drops the A|B and A|B|C processors, leaving four processors, two
            // combinations and four paging zones.
            ab.Delete();
            Assert.Single(roomCombine.Walls);
            Assert.Equal(Rooms(A, B, C, B | C).OrderBy(r => r), roomCombine.RoomProcessors.Select(p => p.RoomID).OrderBy(r => r));
            Assert.Equal(2, roomCombine.RoomCombinations.Count);
            Assert.Equal(4, _cm.PagingManager.Zones.Count);

            // deleted as the workspace deletes a selected room
            Assert.True(roomC.CanDeleteRoom);
            // Deleting room C leaves A and B; the remaining wall's Combined loses C and becomes B
            // alone, and only the A and B processors remain, both active.
            _cm.DeletePVObjects(new BlockList { roomC }, null);
            Assert.Equal(Rooms(A, B), roomCombine.Rooms.Select(r => r.RoomID));
            Assert.Equal(B, roomCombine.Walls.Single().Combined);
            Assert.Equal(Rooms(A, B), roomCombine.RoomProcessors.Select(p => p.RoomID).OrderBy(r => r));
            Assert.Equal(Rooms(A, B), ActiveProcessors(roomCombine));

            ConfigManager reopened = Reopen();
            BlockRoomCombine read = (BlockRoomCombine)reopened.Blocks.Single();
            Assert.Equal(2, read.Rooms.Count);
            Assert.Single(read.Walls);
            Assert.Equal(Rooms(A, B), read.RoomProcessors.Select(p => p.RoomID).OrderBy(r => r));
            Assert.Single(read.RoomCombinations);
            Assert.Equal(2, reopened.PagingManager.Zones.Count);
            // Deleting the combiner removes every remaining paging zone.
            read.Delete();
            Assert.Empty(reopened.PagingManager.Zones);
            reopened.Dispose();
        }
        #endregion

        #region distributed program bus
        [Fact]
        public void OneProgramBusIsAllowed()
        {
            DistributedProgramManager manager = _cm.distributedProgramManager;
            List<string> changes = new List<string>();
            // Adding the bus must raise PropertyChanged for IsDistributedProgramBusPresent and
            // block a second bus; the bus block has eight meters and eight inputs in its first
            // group.
            _cm.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            Assert.False(_cm.IsDistributedProgramBusPresent);
            Assert.True(manager.CanAddDPB);

            Block bus = Place(DPB, 2, 2);
            Assert.True(_cm.IsDistributedProgramBusPresent);
            Assert.Contains("IsDistributedProgramBusPresent", changes);
            Assert.False(manager.CanAddDPB);
            Assert.True(manager.CanRemoveDPB);
            Assert.Equal(8, bus.BlockMeters.Count);
            Assert.Equal(8, bus.InputNodeGroups[0].Count);

            // While a zone processor is placed the bus can't be removed; deleting the processor
            // allows it again.
            Block zoneProcessor = Place(ZONE_PROCESSOR, 20, 2);
            Assert.False(manager.CanRemoveDPB);
            zoneProcessor.Delete();
            Assert.True(manager.CanRemoveDPB);

            ConfigManager reopened = Reopen();
            Assert.True(reopened.IsDistributedProgramBusPresent);
            Assert.False(reopened.distributedProgramManager.CanAddDPB);
            // Deleting the bus, the only block in the reopened configuration, clears the flag and
            // allows adding one again.
            reopened.Blocks.Single().Delete();
            Assert.False(reopened.IsDistributedProgramBusPresent);
            Assert.True(reopened.distributedProgramManager.CanAddDPB);
            reopened.Dispose();
        }
        #endregion

        #region catalogue
        /// <summary>
        /// The parameter and meter indexes the paging and room property view models read
        /// </summary>
        [Fact]
        public void TheBlocksHaveWhatThePropertyViewModelsRead()
        {
            Block station = Place(STATION, 2, 2);
            // PS parameters 0 and 1 are the ones the status test drives.
            Assert.NotNull(station.BlockPSParameters[0]);
            Assert.NotNull(station.BlockPSParameters[1]);
            Has(station.ChildBlocks[0], 2, new[] { 0, 1 }, new[] { 0 });
            Has(station.ChildBlocks[1], 2, new[] { 2, 3, 4, 14 }, new[] { 0, 1 });
            Has(station.ChildBlocks[2], 3, new[] { 0, 1, 2, 3, 4 }, new int[0]);
            Has(station.ChildBlocks[2], 2, new[] { 5, 6, 13 }, new int[0]);
            foreach (ParameterGroup band in ((BlockPagingStationPEQ)station.ChildBlocks[2]).BandParameterGroups)
                Assert.All(new[] { 0, 1, 2 }, i => Assert.NotNull(band.GetByIndex(i)));

            Has(Place(ZONE, 20, 2), 2, new[] { 0, 1, 2, 3, 4 }, new[] { 0 });
            Has(Place(EMERGENCY_ZONE, 40, 2), 2, new[] { 0, 1, 2 }, new[] { 0 });

            Block zoneProcessor = Place(ZONE_PROCESSOR, 60, 2);
            // The zone processor's children have types 79, 80 and 81, and the third shares the
            // same Zones collection as the processor.
            Assert.Equal(new uint[] { 79, 80, 81 }, zoneProcessor.ChildBlocks.Select(b => b.BlockTypeID));
            Assert.Equal(2, zoneProcessor.InputNodeGroups.Count);
            Assert.Equal(2, zoneProcessor.ChildBlocks[0].InputNodeGroups.Count);
            Has(zoneProcessor.ChildBlocks[0], 2, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 16 }, new int[0]);
            Has(zoneProcessor.ChildBlocks[1], 2, new[] { 9, 10 }, new int[0]);
            Has(zoneProcessor.ChildBlocks[2], 2, new[] { 11, 12, 13, 14, 15 }, new[] { 0 });
            Assert.Same(((IPagingZoneBlock)zoneProcessor.ChildBlocks[2]).Zones, ((IPagingZoneBlock)zoneProcessor).Zones);

            BlockRoomCombine roomCombine = (BlockRoomCombine)Place(ROOM_COMBINE, 80, 2);
            BlockRoom room = roomCombine.Rooms.Single();
            Assert.Equal(2, room.InputNodeGroups.Count);
            Assert.Single(room.OutputNodeGroups);
            BlockRoomProcessor processor = roomCombine.RoomProcessors.Single();
            // The room processor's first two children are mixers, each with a priority level, one
            // input mute and one output parameter; the third child has eight inputs in its first
            // group.
            foreach (IMixerBlock mixer in processor.ChildBlocks.Take(2).Cast<IMixerBlock>())
            {
                Assert.NotNull(mixer.PriorityLevel);
                Assert.Single(mixer.InputMuteParameters);
                Assert.Single(mixer.OutputParameters);
            }
            Assert.Equal(8, processor.ChildBlocks[2].InputNodeGroups[0].Count);
            Has(processor.ChildBlocks[2], 2, new[] { 7 }, new int[0]);
            Has(processor.ChildBlocks[3], 2, new[] { 8, 17 }, new int[0]);
            Has(processor.ChildBlocks[4], 2, new[] { 9, 10, 11, 12, 13 }, new[] { 0 });
            Assert.NotNull(roomCombine.RoomCombinationSelectorParameter);
        }

        /// <summary>
        /// kind 2 selects the ECM parameters, 3 the GUI parameters and any other value the PS
        /// parameters; every listed parameter index and meter index must give a non-null entry.
        /// </summary>
        private static void Has(Block block, int kind, int[] indexes, int[] meters)
        {
            ParameterGroup group = kind == 2 ? block.BlockECMParameters : kind == 3 ? block.BlockGUIParameters : block.BlockPSParameters;
            Assert.All(indexes, i => Assert.NotNull(group[i]));
            Assert.All(meters, i => Assert.NotNull(block.BlockMeters[i]));
        }
        #endregion
    }
}
