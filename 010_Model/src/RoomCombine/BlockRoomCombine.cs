using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The room combine processor: rooms, the movable walls between them, a room processor for every group of rooms the
    /// walls can join, and the room combinations; opening and closing walls selects the combination, and with it the room
    /// processors that run
    /// </summary>
    [System.Serializable]
    public class BlockRoomCombine : Block
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockRoomCombine";

        /// <summary>
        /// The rooms a room combine processor can hold: ROOM_ID's letters
        /// </summary>
        internal const int MAX_ROOMS = 6;

        /// <summary>
        /// Walls looked at for the combinations (every open/closed state of them is one wall value)
        /// </summary>
        internal const int MAX_WALLS = 12;

        /// <summary>
        /// The ParameterIndexTypeID of room-combine attributes, which the rooms, walls and processors keep to themselves
        /// </summary>
        internal const uint ATTRIBUTES = 7;

        /// <summary>
        /// DBManager's room combination parameter type: the selected combination, with the combinations in the file
        /// </summary>
        private const uint ROOM_COMBINATION_PARAMETER = 633;

        /// <summary>
        /// The inputs a new room processor's automixer and mixer get
        /// </summary>
        private const int PROCESSOR_AUTO_INPUTS = 1;
        private const int PROCESSOR_MANUAL_INPUTS = 1;

        /// <summary>
        /// The rows of a room's nodes below its place (DBManager's CreateNodes for the room combiner background)
        /// </summary>
        private const double ROOM_NODE_OFFSET = 3;

        #endregion

        #region Private Members

        private readonly ObservableCollection<BlockRoom> _rooms = new ObservableCollection<BlockRoom>();
        private readonly ObservableCollection<BlockRoomProcessor> _roomProcessors = new ObservableCollection<BlockRoomProcessor>();
        private readonly ObservableCollection<BlockWall> _walls = new ObservableCollection<BlockWall>();
        private readonly ObservableCollection<RoomCombination> _roomCombinations = new ObservableCollection<RoomCombination>();
        private Dictionary<int, RoomCombination> _wallCombinations = new Dictionary<int, RoomCombination>();
        private Parameter _selector;
        private bool _movingWalls;

        #endregion

        #region Constructor

        internal BlockRoomCombine(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            foreach (Block child in ChildBlocks)
            {
                if (child is BlockRoom)
                    _rooms.Add((BlockRoom)child);
                else if (child is BlockRoomProcessor)
                    _roomProcessors.Add((BlockRoomProcessor)child);
                else if (child is BlockWall)
                    _walls.Add((BlockWall)child);
            }
            readCombinations();
            if (_selector != null)
                _selector.PropertyChanged += selector_PropertyChanged;
            applySelection();
            OnObjectDeleted += block_OnObjectDeleted;
            /* A new or copied block: its file rows have a combination without processors. */
            if (!configManager.IsReading)
                UpdateCombinations();
        }

        #endregion

        #region Public Properties

        public ObservableCollection<BlockRoom> Rooms
        {
            get { return _rooms; }
        }

        public ObservableCollection<BlockRoomProcessor> RoomProcessors
        {
            get { return _roomProcessors; }
        }

        public ObservableCollection<BlockWall> Walls
        {
            get { return _walls; }
        }

        /// <summary>
        /// The combinations, in the order the selector counts them
        /// </summary>
        public ObservableCollection<RoomCombination> RoomCombinations
        {
            get { return _roomCombinations; }
        }

        /// <summary>
        /// Picks the combination by its place in RoomCombinations
        /// </summary>
        public Parameter RoomCombinationSelectorParameter
        {
            get { return _selector; }
        }

        public bool CanAddRoom
        {
            get { return _rooms.Count < MAX_ROOMS; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a room with the next free letter, out of the layout, and a room processor for it
        /// </summary>
        public BlockRoom AddRoom()
        {
            if (!CanAddRoom)
                return null;
            int roomID = Enumerable.Range(0, MAX_ROOMS).Select(r => 1 << r).First(r => _rooms.All(existing => (int)existing.RoomID != r));
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddRoom", Name, ((ROOM_ID)roomID).ToString());
            /* Below the nodes of the rooms there are, so that no two nodes share a grid point. */
            double y = _rooms.SelectMany(r => r.Nodes).Select(n => n.Y + 1 - ROOM_NODE_OFFSET).DefaultIfEmpty(Y).Max();
            MSG.Block message = null;
            ConfigManager.Write(db =>
            {
                message = db.CreateBlock(BlockID, BASE_ROOM, db.GetUniqueBlockName(BASE_ROOM, true), (uint)roomID, X, y);
                return message.sql;
            });
            if (message == null)
                return null;
            BlockRoom room = (BlockRoom)addChild(message);
            room.RoomID = (ROOM_ID)roomID;
            room.RoomCombinationID = (ROOM_ID)roomID;
            _rooms.Add(room);
            UpdateCombinations();
            return room;
        }

        /// <summary>
        /// Adds a wall at a place of the layout, joining the given rooms when open; it starts closed
        /// </summary>
        public BlockWall AddWall(double width, double height, double x, double y, ROOM_ID combinableRooms)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddWall", Name, combinableRooms.ToString());
            MSG.Block message = null;
            ConfigManager.Write(db => { message = db.CreateWallBlock(BlockID, ROOM_WALL, x, y, width, height); return message.sql; });
            if (message == null)
                return null;
            BlockWall wall = (BlockWall)addChild(message);
            wall.Combined = combinableRooms;
            _walls.Add(wall);
            UpdateCombinations();
            return wall;
        }

        /// <summary>
        /// Works the combinations out from the rooms and walls: every open/closed state of the walls joins the rooms
        /// into groups, each group gets its room processor (processors of groups no state makes go), and the states
        /// that give the same groups share one combination. The selector then follows the walls as they stand
        /// </summary>
        public void UpdateCombinations()
        {
            Dictionary<int, int> wallCombinations = new Dictionary<int, int>();
            List<List<int>> combinations = groupings(wallCombinations);

            HashSet<int> needed = new HashSet<int>(combinations.SelectMany(c => c));
            bool processorsChanged = false;
            /* Processors of groups no wall state makes, and second processors of one group (a copied block's), go. */
            foreach (BlockRoomProcessor roomProcessor in _roomProcessors.Where((p, i) => !needed.Contains((int)p.RoomID) || _roomProcessors.Take(i).Any(q => q.RoomID == p.RoomID)).ToList())
            {
                removeRoomProcessor(roomProcessor);
                processorsChanged = true;
            }
            foreach (int rooms in needed.OrderBy(r => r))
            {
                if (_roomProcessors.All(p => (int)p.RoomID != rooms) && addRoomProcessor(rooms))
                    processorsChanged = true;
            }

            bool unchanged = !processorsChanged && _roomCombinations.Count == combinations.Count
                && _roomCombinations.Select(c => c.Groups).Zip(combinations, (a, b) => a.SequenceEqual(b)).All(same => same);
            if (!unchanged)
                writeCombinations(combinations, wallCombinations);
            _wallCombinations = wallCombinations.ToDictionary(w => w.Key, w => _roomCombinations[w.Value]);
            followWalls();
        }

        #endregion

        #region Internal Members

        internal override IEnumerable<Parameter> Parameters
        {
            get { return _selector == null ? base.Parameters : base.Parameters.Concat(new[] { _selector }); }
        }

        /// <summary>
        /// A wall was opened or closed: the selector follows
        /// </summary>
        internal void WallOpenChanged(BlockWall wall)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "WallOpenChanged", wall.Name, wall.IsOpen ? "Open" : "Closed");
            if (!_movingWalls)
                followWalls();
        }

        internal void RoomDeleted(BlockRoom room)
        {
            int roomID = (int)room.RoomID;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RoomDeleted", Name, room.RoomID.ToString());
            _rooms.Remove(room);
            foreach (BlockWall wall in _walls)
                wall.Combined = (ROOM_ID)((int)wall.Combined & ~roomID);
            UpdateCombinations();
        }

        internal void WallDeleted(BlockWall wall)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "WallDeleted", Name, wall.Name);
            _walls.Remove(wall);
            UpdateCombinations();
        }

        #endregion

        #region Protected Methods

        protected override bool TakeParameter(Parameter parameter)
        {
            if (parameter.Message.parameterTypeID != ROOM_COMBINATION_PARAMETER)
                return false;
            _selector = parameter;
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The groups of rooms a wall value (bit n: wall n open) makes, each as its room bits, in order
        /// </summary>
        private List<int> groupsOf(IList<BlockWall> walls, int wallValue)
        {
            List<int> groups = _rooms.Select(r => (int)r.RoomID).Where(r => r != 0).Distinct().ToList();
            for (int wall = 0; wall < walls.Count; wall++)
            {
                if ((wallValue & (1 << wall)) == 0)
                    continue;
                int combined = (int)walls[wall].Combined;
                List<int> joined = groups.Where(g => (g & combined) != 0).ToList();
                if (joined.Count < 2)
                    continue;
                groups.RemoveAll(joined.Contains);
                groups.Add(joined.Aggregate(0, (a, b) => a | b));
            }
            groups.Sort();
            return groups;
        }

        /// <summary>
        /// The combinations of a file being read; the walls are matched to them by the groups they make
        /// </summary>
        private void readCombinations()
        {
            if (_selector == null)
                return;
            foreach (MSG.RoomCombination message in _selector.Message.roomCombos.OrderBy(c => c.sequence))
            {
                List<BlockRoomProcessor> roomProcessors = message.roomProcessors
                    .Select(rp => _roomProcessors.FirstOrDefault(p => p.BlockID == rp.roomProcessorId))
                    .Where(p => p != null).ToList();
                _roomCombinations.Add(new RoomCombination(message.roomCombinationId, message.sequence, roomProcessors));
            }
            Dictionary<int, int> wallIndexes = new Dictionary<int, int>();
            List<RoomCombination> read = groupings(wallIndexes).Select(g => _roomCombinations.FirstOrDefault(c => c.Groups.SequenceEqual(g))).ToList();
            _wallCombinations = wallIndexes.Where(w => read[w.Value] != null).ToDictionary(w => w.Key, w => read[w.Value]);
        }

        /// <summary>
        /// The groups of rooms each open/closed state of the walls makes, each once; the map takes each wall value to its index
        /// </summary>
        private List<List<int>> groupings(Dictionary<int, int> wallIndexes)
        {
            List<BlockWall> walls = _walls.Take(MAX_WALLS).ToList();
            List<List<int>> combinations = new List<List<int>>();
            for (int wallValue = 0; wallValue < (1 << walls.Count); wallValue++)
            {
                List<int> groups = groupsOf(walls, wallValue);
                int index = combinations.FindIndex(c => c.SequenceEqual(groups));
                if (index < 0)
                {
                    combinations.Add(groups);
                    index = combinations.Count - 1;
                }
                wallIndexes[wallValue] = index;
            }
            return combinations;
        }

        /// <summary>
        /// Puts the combinations into the file in place of the ones there (with the wall value map) and into the list
        /// </summary>
        private void writeCombinations(List<List<int>> combinations, Dictionary<int, int> wallCombinations)
        {
            uint firstID = 0;
            ConfigManager.Write(db =>
            {
                string sql = db.DeleteRoomCombinations(BlockID);
                firstID = db.getNextIndex("RoomCombination");
                for (int index = 0; index < combinations.Count; index++)
                {
                    ArrayList roomProcessorIDs = new ArrayList(combinations[index].Select(rooms => processorFor(rooms).BlockID).ToList());
                    sql += db.CreateRoomCombination(firstID + (uint)index, BlockID, (uint)index, roomProcessorIDs).sql;
                }
                Dictionary<int, int> map = wallCombinations.ToDictionary(w => w.Key, w => (int)firstID + w.Value);
                sql += db.CreateWallRoomCombinations(map);
                return sql;
            });
            if (firstID == 0)
                firstID = 1 + _roomCombinations.Select(c => c.RoomCombinationID).DefaultIfEmpty(0u).Max();

            _roomCombinations.Clear();
            if (_selector != null)
                _selector.Message.roomCombos.Clear();
            for (int index = 0; index < combinations.Count; index++)
            {
                RoomCombination combination = new RoomCombination(firstID + (uint)index, (uint)index, combinations[index].Select(processorFor));
                _roomCombinations.Add(combination);
                MSG.RoomCombination message = new MSG.RoomCombination();
                message.roomCombinationId = combination.RoomCombinationID;
                message.sequence = combination.Sequence;
                foreach (BlockRoomProcessor roomProcessor in combination.RoomProcessors)
                    message.roomProcessors.Add(new MSG.RoomProcessor { roomProcessorId = roomProcessor.BlockID, roomId = (uint)roomProcessor.RoomID });
                if (_selector != null)
                    _selector.Message.roomCombos.Add(message);
            }
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "UpdateCombinations", Name, combinations.Count + " combinations, " + _roomProcessors.Count + " room processors");
        }

        private BlockRoomProcessor processorFor(int rooms)
        {
            return _roomProcessors.First(p => (int)p.RoomID == rooms);
        }

        /// <summary>
        /// Selects the combination the walls make as they stand
        /// </summary>
        private void followWalls()
        {
            int wallValue = wallsValue();
            RoomCombination combination;
            if (_selector != null && _wallCombinations.TryGetValue(wallValue, out combination))
            {
                float index = _roomCombinations.IndexOf(combination);
                if (_selector.FloatValue != index)
                    _selector.RealValue = index;
            }
            applySelection();
        }

        /// <summary>
        /// The wall value of the walls as they stand (bit n: wall n open)
        /// </summary>
        private int wallsValue()
        {
            List<BlockWall> walls = _walls.Take(MAX_WALLS).ToList();
            return Enumerable.Range(0, walls.Count).Where(wall => walls[wall].IsOpen).Sum(wall => 1 << wall);
        }

        /// <summary>
        /// Opens and closes the walls as the selected combination joins the rooms, unless they make it already
        /// </summary>
        private void moveWalls()
        {
            int index = (int)_selector.FloatValue;
            List<int> wallValues = _wallCombinations.Where(w => _roomCombinations.IndexOf(w.Value) == index).Select(w => w.Key).ToList();
            if (wallValues.Count == 0 || wallValues.Contains(wallsValue()))
                return;
            List<BlockWall> walls = _walls.Take(MAX_WALLS).ToList();
            _movingWalls = true;
            for (int wall = 0; wall < walls.Count; wall++)
                walls[wall].OpenParameter.RealValue = (wallValues.Min() & (1 << wall)) != 0 ? 1f : 0f;
            _movingWalls = false;
        }

        /// <summary>
        /// Runs the room processors of the selected combination and tells each room which rooms it is combined with
        /// </summary>
        private void applySelection()
        {
            RoomCombination selected = null;
            if (_selector != null)
            {
                int index = (int)_selector.FloatValue;
                if (index >= 0 && index < _roomCombinations.Count)
                    selected = _roomCombinations[index];
            }
            foreach (BlockRoomProcessor roomProcessor in _roomProcessors)
                roomProcessor.IsActive = selected != null && selected.RoomProcessors.Contains(roomProcessor);
            foreach (BlockRoom room in _rooms)
            {
                int roomID = (int)room.RoomID;
                BlockRoomProcessor roomProcessor = selected == null ? null : selected.RoomProcessors.FirstOrDefault(p => ((int)p.RoomID & roomID) != 0);
                room.RoomCombinationID = roomProcessor == null ? room.RoomID : roomProcessor.RoomID;
            }
        }

        private bool addRoomProcessor(int rooms)
        {
            MSG.Block message = null;
            ConfigManager.Write(db =>
            {
                message = db.CreateRoomProcessorBlock(BlockID, ROOM_PROCESSOR, db.GetUniqueBlockName(ROOM_PROCESSOR, true), (uint)rooms,
                    PROCESSOR_AUTO_INPUTS, PROCESSOR_MANUAL_INPUTS, MAX_ROOMS, 0);
                return message.sql;
            });
            if (message == null)
                return false;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddRoomProcessor", Name, ((ROOM_ID)rooms).ToString());
            _roomProcessors.Add((BlockRoomProcessor)addChild(message));
            return true;
        }

        private void removeRoomProcessor(BlockRoomProcessor roomProcessor)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveRoomProcessor", Name, roomProcessor.RoomID.ToString());
            _roomProcessors.Remove(roomProcessor);
            roomProcessor.Delete();
        }

        /// <summary>
        /// Makes the model object of a child block DBManager made
        /// </summary>
        private Block addChild(MSG.Block message)
        {
            message.parentBlockID = BlockID;
            Message.children.Add(message);
            Block child = Create(ConfigManager, message, this);
            ChildBlocks.Add(child);
            return child;
        }

        private void selector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RealValue")
            {
                moveWalls();
                applySelection();
            }
        }

        private void block_OnObjectDeleted(object sender)
        {
            OnObjectDeleted -= block_OnObjectDeleted;
            ConfigManager.Write(db => db.DeleteRoomCombinations(BlockID));
        }

        #endregion
    }
}
