/*
 * Builds the presets of a configuration being read. readPresetGroups and readPresets buffer the
 * messages. readCompletePresets then builds the links, loads the stored control values and gives
 * the entries with roomProcId 0 to the workspace PresetManager, then the matching entries to each
 * registered room processor's manager. Entries for room processors whose manager does not exist
 * yet stay buffered until AddRoomPresetManager registers it. clearPresets unhooks the room
 * managers and empties every buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The presets and preset selectors of the configuration and of its room processors: built when a file is read (after its
    /// blocks, devices and links), dropped when it closes
    /// </summary>
    public partial class ConfigManager
    {
        #region Private Members

        private PresetManager _presetManager;
        private readonly List<MSG.PresetGroup> _readPresetGroups = new List<MSG.PresetGroup>();
        private readonly List<MSG.Preset> _readPresets = new List<MSG.Preset>();
        /* Room processors' presets read before their managers were made, and the stored control values of all presets. */
        private Dictionary<uint, Dictionary<uint, string>> _presetControlValues = new Dictionary<uint, Dictionary<uint, string>>();
        /// <summary>
        /// Room processors' preset managers by room processor ID; an entry is dropped when its room
        /// processor is deleted.
        /// </summary>
        private readonly Dictionary<uint, PresetManager> _roomPresetManagers = new Dictionary<uint, PresetManager>();

        #endregion

        #region Public Properties

        public PresetManager PresetManager
        {
            // Made on first use with no room processor: it holds the workspace's own presets.
            get { return _presetManager ?? (_presetManager = new PresetManager(this, null)); }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// A room processor's preset manager: it takes the room processor's presets already read
        /// </summary>
        internal void AddRoomPresetManager(PresetManager presetManager)
        {
            uint roomProcessorID = presetManager.RoomProcessorID;
            // Registering a second manager for the same room processor replaces the first.
            _roomPresetManagers[roomProcessorID] = presetManager;
            presetManager.RoomProcessor.OnObjectDeleted += roomProcessor_OnObjectDeleted;
            // Reads at once only when the buffers still hold groups or presets for this room
            // processor.
            if (_readPresets.Any(p => p.roomProcId == roomProcessorID) || _readPresetGroups.Any(g => g.roomProcId == roomProcessorID))
                readRoomPresets(presetManager);
        }

        #endregion

        #region Private Methods

        partial void readPresetGroups(ArrayList presetGroups)
        {
            // Cleared first, so reading a second file does not add to the previous one's entries.
            _readPresetGroups.Clear();
            foreach (MSG.PresetGroup presetGroup in presetGroups)
                _readPresetGroups.Add(presetGroup);
        }

        partial void readPresets(ArrayList presets)
        {
            _readPresets.Clear();
            foreach (MSG.Preset preset in presets)
                _readPresets.Add(preset);
        }

        /// <summary>
        /// Builds the links, then the presets and selectors with their members, then the links' preset participants; a new
        /// configuration gets its baseline preset
        /// </summary>
        partial void readCompletePresets()
        {
            // Links are built before the presets, because ReadPresetParticipants below attaches
            // presets to these links.
            LinkManager.Read(_readLinks);
            _readLinks.Clear();
            // The working file is queried only when some preset refers to stored control values.
            _presetControlValues = _readPresets.Any(p => p.presetControlIds.Count > 0) ? readPresetControlValues() : new Dictionary<uint, Dictionary<uint, string>>();
            Dictionary<uint, Block> blocks = blocksByID();
            Dictionary<uint, Control> controls = controlsByID();
            // roomProcId 0 marks the workspace's own groups and presets.
            PresetManager.Read(_readPresetGroups.Where(g => g.roomProcId == 0), _readPresets.Where(p => p.roomProcId == 0), blocks, controls, _presetControlValues);
            // Loops over a copy of the values, so the dictionary may change while the room presets
            // are read.
            foreach (PresetManager roomPresetManager in _roomPresetManagers.Values.ToList())
                readRoomPresets(roomPresetManager);
            // What stays in the buffers belongs to room processors that have no manager yet.
            _readPresetGroups.RemoveAll(g => g.roomProcId == 0);
            _readPresets.RemoveAll(p => p.roomProcId == 0);
            LinkManager.ReadPresetParticipants(PresetManager.AllPresets, PresetManager.PresetSelectors);
            // Runs last, after every preset that was read is in place.
            PresetManager.EnsureBaseline();
        }

        partial void clearPresets()
        {
            foreach (PresetManager roomPresetManager in _roomPresetManagers.Values)
            {
                roomPresetManager.RoomProcessor.OnObjectDeleted -= roomProcessor_OnObjectDeleted;
                roomPresetManager.Clear();
            }
            _roomPresetManagers.Clear();
            PresetManager.Clear();
            LinkManager.Clear();
            _readLinks.Clear();
            _readPresetGroups.Clear();
            _readPresets.Clear();
            _presetControlValues.Clear();
        }

        private void readRoomPresets(PresetManager presetManager)
        {
            uint roomProcessorID = presetManager.RoomProcessorID;
            // The lookups are rebuilt on each call, so blocks and controls made since the last
            // read are found.
            presetManager.Read(_readPresetGroups.Where(g => g.roomProcId == roomProcessorID), _readPresets.Where(p => p.roomProcId == roomProcessorID),
                blocksByID(), controlsByID(), _presetControlValues);
            _readPresetGroups.RemoveAll(g => g.roomProcId == roomProcessorID);
            _readPresets.RemoveAll(p => p.roomProcId == roomProcessorID);
            LinkManager.ReadPresetParticipants(presetManager.AllPresets, presetManager.PresetSelectors);
        }

        private void roomProcessor_OnObjectDeleted(object sender)
        {
            Block roomProcessor = (Block)sender;
            roomProcessor.OnObjectDeleted -= roomProcessor_OnObjectDeleted;
            // The entry is removed by the block's BlockID, the same key that AddRoomPresetManager
            // stored under RoomProcessorID.
            _roomPresetManagers.Remove(roomProcessor.BlockID);
        }

        private Dictionary<uint, Block> blocksByID()
        {
            // When IDs repeat, the first block in AllBlocks order (a parent before its children)
            // wins.
            return AllBlocks().GroupBy(b => b.BlockID).ToDictionary(g => g.Key, g => g.First());
        }

        private Dictionary<uint, Control> controlsByID()
        {
            // When control IDs repeat, the first control found wins.
            return AllControls().GroupBy(c => c.Message.controlId).ToDictionary(g => g.Key, g => g.First());
        }

        /// <summary>
        /// The stored control values of the presets (PresetControlParameter), by preset and control parameter: DBManager reads
        /// none, so they are read from the working file as it was opened
        /// </summary>
        private Dictionary<uint, Dictionary<uint, string>> readPresetControlValues()
        {
            Dictionary<uint, Dictionary<uint, string>> values = new Dictionary<uint, Dictionary<uint, string>>();
            // No working file on disk means no stored values.
            if (_workingFile == null || !File.Exists(_workingFile))
                return values;
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + _workingFile + ";Read Only=True;"))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand("SELECT PresetID, ControlParameterID, Value FROM PresetControlParameter;", connection))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            uint presetID = Convert.ToUInt32(reader["PresetID"]);
                            Dictionary<uint, string> preset;
                            if (!values.TryGetValue(presetID, out preset))
                                values[presetID] = preset = new Dictionary<uint, string>();
                            // A NULL Value stays null, and a later row for the same pair
                            // overwrites an earlier one. Rows (5, 12, '0.5') and (5, 13, NULL)
                            // give values[5] = {12: "0.5", 13: null}.
                            preset[Convert.ToUInt32(reader["ControlParameterID"])] = reader["Value"] == DBNull.Value ? null : Convert.ToString(reader["Value"]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A read failure is logged as minor, and the values read before it are still
                // returned.
                Logger.log(new ElsalixException(ElsalixException.Severity.MINOR, COMPONENT, CLASSNAME, "readPresetControlValues", e));
            }
            return values;
        }

        #endregion
    }
}
