/*
 * Declares shared members of the partial DBManager class for its database reads and writes: a
 * process-wide mutex, the delegate signatures used to report errors and to deliver blocks,
 * devices, wires, links, presets, paging data, preset groups and configuration, an addressing
 * enum, and static slots for prepared SQLite commands paired with their parameters. None of these
 * holds data until it is assigned, so every command and parameter field begins as null.
 */
#region Using directives

using System;
using System.Collections;
using System.IO;
using System.Threading;

using Elsalix.common.messages.model;
using Elsalix.VelveTia.Utilities;

using System.Data.SQLite;

#endregion

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Being static, one unnamed Mutex is shared by every DBManager instance in the process;
        /// the parameterless constructor creates it without an owner, so the first WaitOne succeeds
        /// at once.
        /// </summary>
        private static volatile Mutex _exeMutex = new Mutex();

        #region Events

        public delegate void ErrorEventHandler(ElsalixException exception);
        #endregion Events

        #region Read Data
        private delegate void StartReading();

        public delegate void ReadBlockEventHandler(Block block);

        public delegate void ReadDeviceEventHandler(Device device);

        public delegate void ReadWireEventHandler(Wire wire);
        #endregion Read Data

        #region Write Data
        public delegate void WriteEventHandler();
        #endregion Write Data

        #region Read Frame Parameters

        public delegate void ReadLinksEventHandler(ArrayList links);

        public delegate void ReadPresetsEventHandler(ArrayList presets);

        /// <summary>
        /// Paging data arrives as two separate lists in one callback, so a handler receives
        /// scenarios and station scenarios together.
        /// </summary>
        public delegate void ReadPagingDataEventHandler(ArrayList scenarios, ArrayList stationScenarios);

        public delegate void ReadCompleteEventHandler();

        public delegate void ReadPresetGroupsEventHandler(ArrayList presetGroups);

        public delegate void ReadConfigEventHandler(String Notes, uint MaintainWorkingValues, uint MeterPeakHold);

        #endregion Read Frame Parameters

        #region private members

        /// <summary>
        /// Numbering starts at 1, so an uninitialised AddressRule field (value 0) matches no named
        /// member.
        /// </summary>
        public enum AddressRule
		{
            NoAddress = 1,
            Base,
            NetParentNodeBase,
            NetParentNodeParent,      
		}
        
        /// <summary>
        /// All fields are uint and default to 0, so a fresh DeviceIndexes reads as zero for every
        /// index.
        /// </summary>
        private struct DeviceIndexes
        {
            internal uint Device;
            internal uint DevicePort;
            internal uint AudioPort;
            internal uint Channel;
            internal uint Peripheral;
            internal uint PeripheralParameter;
            internal uint DeviceControl;
            internal uint Control;
            internal uint ControlParameter;
        }

        #region Perpared Queries

        #region UpdateNode DspNode Commands

        /// <summary>
        /// As static fields, each prepared command and its parameters are shared by all instances,
        /// so concurrent callers reuse the same command object.
        /// </summary>
        static private SQLiteCommand upNodeDspNodeIDCmd = null;
        static private SQLiteParameter upNodeIDParm = null;
        static private SQLiteParameter upNodeDspNodeIDParm = null;

        #endregion UpdateNode DspNode Commands

        #region FindFrame EditInfo Commands

        static private SQLiteCommand fuParmCmd = null;
        static private SQLiteParameter fuParmParm = null;

        #endregion FindFrame EditInfo Commands

        #region Sync Commands

        static private SQLiteCommand syncControlCmd = null;
        static private SQLiteParameter syncControlParm = null;

        static private SQLiteCommand syncPresetCmd = null;
        static private SQLiteParameter syncPresetParm = null;

        static private SQLiteCommand syncLinkCmd = null;
        static private SQLiteParameter syncLinkParm = null;

        static private SQLiteCommand syncPresetGroupCmd = null;
        static private SQLiteParameter syncPresetGroupParm = null;

        #endregion Sync Commands

        #region FindEditInfo Commands

        static private SQLiteCommand fueiCmd = null;
        static private SQLiteParameter fueiIDParm = null;
        static private SQLiteParameter fueiValueParm = null;

        /// <summary>
        /// String fields default to null and ActiveLinkID to 0 when a FUPReturn is created without
        /// assignment.
        /// </summary>
        public struct FUPReturn
        {
            public String Value;
            public String Min;
            public String Max;
            public String OffAtMin;
            public uint ActiveLinkID;
        }
        #endregion FindEditInfo Commands

        #endregion Perpared Queries
        #endregion private members
    }
}
