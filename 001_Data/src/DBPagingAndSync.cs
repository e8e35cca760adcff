/*
 * Stores paging stations, scenarios and zones in SQLite tables using SQL built from strings. It
 * also offers fast-update and sync methods: each runs a statement supplied by the caller, then
 * reads the affected row back with cached parameterized commands. The create methods take a new ID
 * from getNextIndex, pass the name through a Uniquify helper, insert the row and return the object
 * with its SQL. The link tables PagingScenarioStation and PagingScenarioZone tie scenarios to
 * stations and zones, and the delete methods clear those links along with the row. Most of the
 * sync methods hold _exeMutex while they use the shared _connection and raise WriteEvent once it
 * is released. UpdateConfig opens its own connection to an existing file and applies a version
 * migration.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Data.SQLite;
using Elsalix.common.messages.model;
using static Elsalix.common.messages.model.Device;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        #region PagingStation

        /// <summary>
        /// Builds a new PagingSource instead of reusing psMsg, so only the fields copied here, plus
        /// the new ID and the unique name, reach the table and the returned object.
        /// </summary>
        public PagingSource CreatePagingStation(PagingSource psMsg)
        {
            PagingSource ps = new PagingSource();

            // Initialize a few fields:
            ps.activatedParameterId = psMsg.activatedParameterId;

            // we keep this as a string because sometimes it needs to be "null".
            string devId = "null";
            // devId is concatenated into the SQL without quotes. It stays the literal text null,
            // which becomes SQL NULL, unless deviceIdSpecified is set. For deviceId 7 the
            // statement ends with "..., 7);".
            if (psMsg.deviceIdSpecified)
            {
                ps.deviceId = psMsg.deviceId;
                uint did = ps.deviceId;
                devId = did.ToString();
            }
                
            // These fields are copied whether or not the message marked them as specified.
            ps.pagingBusIndex = psMsg.pagingBusIndex;
            ps.scenarioIndexParameterId = psMsg.scenarioIndexParameterId;

            // Get the next index that is supposed to be used for
            // paging:
            ps.pagingStationId = getNextIndex("PagingStation");

            // Make sure the name is unique
            string tmpName = "Paging Station";
            if (psMsg.nameSpecified) { tmpName = psMsg.name; }
            // With autoAppendSuffix true, even a free name gets a suffix. For example, "Paging
            // Station" becomes "Paging Station (1)" when that exact name is not already in the
            // table.
            ps.name = UniquifyPagingStationName(tmpName, true);

            // Only the name goes through EscapeSqlText. The numeric fields are written with
            // ToString.
            ps.sql = "INSERT INTO PagingStation (PagingStationID, Name, PagingBusIndex, ScenarioIndexParameterID, " +
                "ActivatedParameterID, DeviceID) VALUES (" +
                ps.pagingStationId.ToString() + ", '" + EscapeSqlText(ps.name.ToString()) + "', " + ps.pagingBusIndex.ToString() + ", " +
                ps.scenarioIndexParameterId.ToString() + ", '" + ps.activatedParameterId.ToString() + "', " + devId.ToString() + ");";

            // Now execute the SQL to add it to the database:
            ExecuteSQL(ps.sql);

            // The returned object carries the statement it ran in ps.sql, so the caller gets both
            // the stored values and the SQL.
            return ps;

        }

        /// <summary>
        /// Every new scenario starts from the base name "Scenario". It gets the next free Number,
        /// and its priority comes from the caller.
        /// </summary>
        public PagingScenario CreatePagingScenario(uint priority)
        {
            PagingScenario ps = new PagingScenario();

            ps.pagingScenarioId = getNextIndex("PagingScenario");
            // UniquifyPagingScenarioName always appends a suffix, so the first scenario is named
            // "Scenario (1)", the next "Scenario (2)", and so on.
            ps.name = UniquifyPagingScenarioName("Scenario");
            // The number is one more than the current maximum. With Numbers 1, 2 and 5 in the
            // table, the new scenario gets 6, and gaps are not reused.
            ps.number = GetNextScenarioNumber();
            ps.priority = priority;

            ps.sql = "INSERT INTO PagingScenario (PagingScenarioID, Name, Number, Priority) VALUES (" +
                ps.pagingScenarioId.ToString() + ", '" + ps.name.ToString() + "', " + ps.number.ToString() + ", " +
                ps.priority.ToString() + ");";

            // Now execute the SQL to add it to the database:
            ExecuteSQL(ps.sql);

            return ps;
        }

        /// <summary>
        /// Creates a zone from the message's parameter IDs, with a new ID and a name chosen by the
        /// rule below, inserts it and returns it with its SQL.
        /// </summary>
        public PagingZone CreatePagingZone(PagingZone pzMsg)
        {
            PagingZone pz = new PagingZone();

            // Initialize a few fields:
            pz.activeParameterId = pzMsg.activeParameterId;
            pz.pageIndexParameterId = pzMsg.pageIndexParameterId;
            pz.pagingZoneId = getNextIndex("PagingZone");

            // Make sure the name is unique
            string tmpName = "Paging Zone";
            if (pzMsg.nameSpecified) { tmpName = pzMsg.name; }
            // The exact name "Emergency" is stored verbatim and skips uniquifying, so several
            // zones may share it. Any other name always gets a suffix, for example "Paging Zone
            // (1)".
            if (tmpName != "Emergency")
            {
                pz.name = UniquifyPagingZoneName(tmpName);
            }
            else
            {
                pz.name = tmpName;
            }

            pz.sql = "INSERT INTO PagingZone (PagingZoneID, Name, ActiveParameterID, PageIndexParameterID) VALUES (" +
                pz.pagingZoneId.ToString() + ", '" + EscapeSqlText(pz.name.ToString()) + "', " + pz.activeParameterId.ToString() + ", " +
                pz.pageIndexParameterId.ToString() + ");";

            // Now execute the SQL to add it to the database:
            ExecuteSQL(pz.sql);

            return pz;
        }

        /// <summary>
        /// Writes one link row joining a scenario to a station. No check for an existing pair is
        /// made here. The SQL is returned to the caller.
        /// </summary>
        public string AddScenarioToStation(uint scenarioID, uint stationID)
        {
            string sql = "INSERT INTO PagingScenarioStation (PagingScenarioID, PagingStationID) VALUES (" +
                scenarioID.ToString() + ", " + stationID.ToString() + ");";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Writes one link row joining a zone to a scenario. ReadPagingScenarioZones later reads
        /// these rows back into pagingZoneIds.
        /// </summary>
        public string AddZoneToScenario(uint scenarioID, uint zoneID)
        {
            string sql = "INSERT INTO PagingScenarioZone (PagingScenarioID, PagingZoneID) VALUES (" +
                scenarioID.ToString() + ", " + zoneID.ToString() + ")";

            ExecuteSQL(sql);

            return sql;
        }

        /**
         * Removes the scenario from the station -- used when we know that a station 
         * references a scenario that no longer exists on the server.
         */
        public string RemoveScenarioFromStation(uint scenarioID, uint stationID)
        {
            // Matches on both IDs, so every link row for this exact pair is removed. Other
            // scenarios on the station are kept.
            string sql = "DELETE FROM PagingScenarioStation WHERE PagingScenarioID = " +
                scenarioID.ToString() + " AND PagingStationID = " + stationID.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        /**
         * Removes the zone from the scenario -- used when we know that a scenario
         * references a zone that no longer exists on the server.
         */
        public string RemoveZoneFromScenario(uint scenarioID, uint zoneID)
        {
            // Matches on both IDs, so the zone stays linked to any other scenario.
            string sql = "DELETE FROM PagingScenarioZone WHERE PagingScenarioID = " +
                scenarioID.ToString() + " AND PagingZoneID = " + zoneID.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Loads all scenarios, each with its zone IDs, and all station–scenario pairs. It passes
        /// both lists to ReadPagingDataEvent. With no subscriber, the lists are read and then
        /// dropped.
        /// </summary>
        private void ReadPaging()
        {
            ArrayList pagingScenarios = ReadPagingScenarios();
            ArrayList pagingStationScenarios = ReadPagingStationScenarios();

            if (ReadPagingDataEvent != null)
            {
                ReadPagingDataEvent(pagingScenarios, pagingStationScenarios);
            }
        }

        /// <summary>
        /// Returns an ArrayList of PagingScenario objects. Each one costs an extra query to fill
        /// its zone list, so n scenarios make n+1 queries.
        /// </summary>
        private ArrayList ReadPagingScenarios()
        {
            ArrayList pagingScenProxies = new ArrayList();

            string sql = "SELECT PagingScenarioID, Name, Priority, Number FROM PagingScenario;";

            DataRowCollection rows = readData(sql);

            foreach (DataRow row in rows)
            {
                PagingScenario tmp = new PagingScenario();

                tmp.pagingScenarioId = Convert.ToUInt32(row["PagingScenarioID"]);
                tmp.name = Convert.ToString(row["Name"]);
                tmp.priority = Convert.ToUInt32(row["Priority"]);
                tmp.number = Convert.ToUInt32(row["Number"]);

                // Appends the zone IDs linked to this scenario in PagingScenarioZone before the
                // object is added to the list.
                ReadPagingScenarioZones(ref tmp);

                pagingScenProxies.Add(tmp);
            }

            return pagingScenProxies;
        }

        /// <summary>
        /// Returns every link row as a two-element uint array. The list is empty when the table is
        /// empty.
        /// </summary>
        private ArrayList ReadPagingStationScenarios()
        {
            ArrayList pagingStationScenarios = new ArrayList();

            string sql = "SELECT PagingStationID, PagingScenarioID FROM PagingScenarioStation;";

            DataRowCollection rows = readData(sql);

            foreach (DataRow row in rows)
            {
                // The pair order is station ID at index 0, then scenario ID at index 1.
                uint[] entry = new uint[2];

                entry[0] = Convert.ToUInt32(row["PagingStationID"]);
                entry[1] = Convert.ToUInt32(row["PagingScenarioID"]);

                pagingStationScenarios.Add(entry);
            }

            return pagingStationScenarios;
        }

        /// <summary>
        /// Adds to ps.pagingZoneIds without clearing it first, so entries already present stay in
        /// front of the ones read here.
        /// </summary>
        private void ReadPagingScenarioZones(ref PagingScenario ps)
        {
            string sql = "SELECT PagingZoneID FROM PagingScenarioZone WHERE PagingScenarioID = " +
                ps.pagingScenarioId.ToString() + ";";

            DataRowCollection rows = readData(sql);

            foreach (DataRow row in rows)
            {
                uint id = Convert.ToUInt32(row["PagingZoneID"]);

                ps.pagingZoneIds.Add(id);
            }
        }

        /// <summary>
        /// Changes only Name and PagingBusIndex for the given station ID. The name is stored as
        /// given, without uniquifying, and other columns are untouched.
        /// </summary>
        public string UpdateStation(PagingSource ps)
        {
            string sql =
                "UPDATE PagingStation SET Name = '" + EscapeSqlText(ps.name) + "', PagingBusIndex = " + ps.pagingBusIndex.ToString() +
                " WHERE PagingStationID = " + ps.pagingStationId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        /// <summary>
        /// Writes Name, Number and Priority as given. Number is not checked against other scenarios
        /// here; ScenarioNumberExists can make that check.
        /// </summary>
        public string UpdateScenario(PagingScenario ps)
        {
            string sql = "UPDATE PagingScenario SET Name = '" + EscapeSqlText(ps.name) + "', Number = " + ps.number.ToString() +
                ", Priority = " + ps.priority.ToString() + " WHERE PagingScenarioID = " + ps.pagingScenarioId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }


        /// <summary>
        /// Changes only the zone's Name. The line break and spaces inside the literal are plain
        /// whitespace to SQLite.
        /// </summary>
        public string UpdateZone(PagingZone pz)
        {
            string sql = "UPDATE PagingZone SET Name = '" + EscapeSqlText(pz.name) + "'\r\n" +
                          "                          WHERE PagingZoneID = " + pz.pagingZoneId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        /**
         * Returns a name that is unique among paging stations.  Be default, it will take the passed in name
         * and if it is unique, will return it -- adding a number and incrementing it as necessary.
         * 
         * If the autoAppendSuffix parameter is true, it will add " (1)" to the end of the name as a default.
         */
        public string UniquifyPagingStationName(string name, bool autoAppendSuffix)
        {
            // get a list of all of the other names of paging stations in the database that have
            // the passed in name as a substring.
            string sql = @"
                SELECT Name
                FROM PagingStation
                WHERE Name LIKE '%" + EscapeSqlText(name) + "%';";

            // LIKE '%name%' fetches every station name that contains the text, so the list can
            // include unrelated names. The checks below use an exact, case-sensitive
            // ArrayList.Contains.
            DataRowCollection rows = readData(sql);

            ArrayList names = new ArrayList();

            foreach (DataRow row in rows)
            {
                names.Add(Convert.ToString(row[0]));
            }

            // With autoAppendSuffix false, a free name is returned unchanged. With it true, the
            // first candidate is name + " (1)".
            string testName = name;
            if (autoAppendSuffix) { testName = name + " (1)"; }

            // An empty result means no station name contains the text at all, so the candidate is
            // free.
            if (names.Count == 0)
            {
                return testName;
            }
            else if (!names.Contains(testName))
            {
                return testName;
            }
            else
            {
                // Reached only when the first candidate is taken. The loop then tries " (1)", "
                // (2)", and so on in order.
                string ret = name;

                // There are names.Count+1 distinct candidates and only names.Count taken names, so
                // at least one candidate is always free. For example, with "Lobby", "Lobby (1)"
                // and "Lobby (2)" taken, i=1 and i=2 clash and i=3 returns "Lobby (3)".
                for (int i = 1; i <= (names.Count + 1); i++)
                {
                    ret = name + " (" + i.ToString() + ")";

                    if (!names.Contains(ret))
                    {
                        break;
                    }
                }

                return ret;
            }
        }


        /// <summary>
        /// Same search as the station version, against PagingZone, but the suffix is always
        /// appended.
        /// </summary>
        private string UniquifyPagingZoneName(string name)
        {
            // get a list of all of the other names of paging zones in the database that have
            // the passed in name as a substring.
            string sql = @"
                SELECT Name
                FROM PagingZone
                WHERE Name LIKE '%" + EscapeSqlText(name) + "%';";

            DataRowCollection rows = readData(sql);

            ArrayList names = new ArrayList();

            foreach (DataRow row in rows)
            {
                names.Add(Convert.ToString(row[0]));
            }

            // A free name still comes back as name + " (1)". CreatePagingZone bypasses this method
            // for "Emergency".
            string testName = name + " (1)";

            if (names.Count == 0)
            {
                return testName;
            }
            else if (!names.Contains(testName))
            {
                return testName;
            }
            else
            {
                string ret = name;

                // The bound of names.Count+1 guarantees a free suffix, as in the station version.
                // For example, with "Zone" and "Zone (1)" taken, "Zone (2)" is returned.
                for (int i = 1; i <= (names.Count + 1); i++)
                {
                    ret = name + " (" + i.ToString() + ")";

                    if (!names.Contains(ret))
                    {
                        break;
                    }
                }

                return ret;
            }
        }

        /**
         * Returns a name that is unique among paging scenarios.
         */
        private string UniquifyPagingScenarioName(string name)
        {
            // get a list of all of the other names of paging scenarios in the database that have
            // the passed in name as a substring.
            string sql = @"
                SELECT Name
                FROM PagingScenario
                WHERE Name LIKE '%" + EscapeSqlText(name) + "%';";

            // Candidate names come from PagingScenario, filtered by the same substring LIKE.
            DataRowCollection rows = readData(sql);

            ArrayList names = new ArrayList();

            foreach (DataRow row in rows)
            {
                names.Add(Convert.ToString(row[0]));
            }

            // The suffix is always added, so a new scenario never takes the bare base name.
            string testName = name + " (1)";

            if (names.Count == 0)
            {
                return testName;
            }
            else if (!names.Contains(testName))
            {
                return testName;
            }
            else
            {
                string ret = name;

                // The loop stops at the first unused " (i)" suffix. It runs at least twice because
                // names.Count is at least 1 in this branch.
                for (int i = 1; i <= (names.Count + 1); i++)
                {
                    ret = name + " (" + i.ToString() + ")";

                    if (!names.Contains(ret))
                    {
                        break;
                    }
                }

                return ret;
            }
        }

        private uint GetNextScenarioNumber()
        {
            // Max over an empty table gives NULL, which arrives as DBNull. That leaves max at 0,
            // so the first scenario number is 1.
            string sql = "SELECT Max(Number) FROM PagingScenario;";

            object obj = readScalar(sql);
            uint max = 0;

            if (obj != System.DBNull.Value)
            {
                max = Convert.ToUInt32(obj);
            }

            return max + 1;
        }

        public bool ScenarioNumberExists(uint Number)
        {
            // Count(*) always yields one row, so the scalar is never DBNull.
            string sql = "SELECT Count(*) FROM PagingScenario WHERE Number = " + Number.ToString() + ";";

            uint result = Convert.ToUInt32(readScalar(sql));

            if (result > 0)
            {
                return true;
            }

            return false;
        }

        public string DeletePagingStation(PagingSource psMsg)
        {
            // Both statements go in one ExecuteSQL call. The second removes the station's scenario
            // links, so ReadPagingStationScenarios no longer reports them.
            string sql = @"DELETE FROM PagingStation WHERE PagingStationID = " +
                          psMsg.pagingStationId.ToString() +
                          @";
                          DELETE FROM PagingScenarioStation WHERE PagingStationID = " +
                          psMsg.pagingStationId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        public string DeletePagingScenario(PagingScenario psMsg)
        {
            // Removes the scenario and its links in both link tables, so stations and the zone
            // lists no longer refer to it.
            string sql = @"DELETE FROM PagingScenario WHERE PagingScenarioID = " +
                          psMsg.pagingScenarioId.ToString() +
                          @";
                          DELETE FROM PagingScenarioStation WHERE PagingScenarioID = " +
                          psMsg.pagingScenarioId.ToString() +
                          @";
                          DELETE FROM PagingScenarioZone WHERE PagingScenarioID = " +
                          psMsg.pagingScenarioId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        public string DeletePagingZone(PagingZone pzMsg)
        {
            // Removes the zone and every scenario's link to it. Scenarios read afterwards no
            // longer list this ID in pagingZoneIds.
            string sql = @"DELETE FROM PagingZone WHERE PagingZoneID = " +
                          pzMsg.pagingZoneId.ToString() +
                          @";
                          DELETE FROM PagingScenarioZone WHERE PagingZoneID = " +
                          pzMsg.pagingZoneId.ToString() + ";";

            ExecuteSQL(sql);

            return sql;
        }

        #endregion

        #region Fast Updates

        // This method gets called, typically, when a spin boxed is changed on a local
        // output in the device panel or if a fader is moved.  It takes in the id of the 
        // peripheral parameter that changed and returns a string representation of the new value.
        public string FastUpdatePeripheralParameter(uint ppID, String sql)
        {
            // The caller's statement runs first. The read that follows then returns the Value
            // stored for ppID after that change.
            ExecuteSQL(sql);

            string ret = (string)readScalar("SELECT Value FROM PeripheralParameter WHERE PeripheralParameterID = " +
                ppID.ToString() + ";");

            return ret;
        }

        // This method gets called, typically, when you click on a button.  In the case
        // of this method, the parameter is probably a button of some sort that controls
        // a virtual input (like the IR buttons).  It takes in the id of the changed
        // paramter and returns a struct that has the changed information.
        public FUPReturn FastUpdateParameter(uint pID, string sql)
        {
            // The caller's statement runs before _exeMutex is taken. The read-back below happens
            // afterwards, under the mutex, in its own transaction.
            ExecuteSQL(sql);

            // The mutex serializes use of the shared _connection and of the cached command fields
            // across the sync methods.
            _exeMutex.WaitOne();

            FUPReturn ret = new FUPReturn();

            SQLiteTransaction tranny = null;
            SQLiteDataReader reader = null;

            try
            {

                tranny = _connection.BeginTransaction();

                // The command and its parameter are built on first use and kept in fuParmCmd and
                // fuParmParm. Later calls only set the parameter value.
                if (fuParmCmd == null)
                {
                    fuParmCmd =
                        _connection.CreateCommand();
                    fuParmCmd.CommandText = "SELECT WorkingValue, Min, Max, OffAtMin, ActiveLinkID FROM " +
                        "Parameter WHERE ParameterID = @parmID;";

                    fuParmParm = new SQLiteParameter("@parmID");

                    fuParmCmd.Parameters.Add(fuParmParm);
                }

                fuParmParm.Value = pID;

                reader = fuParmCmd.ExecuteReader();

                // The result of Read is not tested. If pID matches no row, the column reads throw,
                // the catch logs the error and ret comes back with its default fields.
                reader.Read();

                // Each column is copied only when it is not NULL, so a NULL column leaves the
                // matching FUPReturn field at its default. Value, Min, Max and OffAtMin are copied
                // as text, and ActiveLinkID as a uint.
                if (reader["WorkingValue"] != System.DBNull.Value)
                {
                    ret.Value = Convert.ToString(reader["WorkingValue"]);
                }

                if (reader["Min"] != System.DBNull.Value)
                {
                    ret.Min = Convert.ToString(reader["Min"]);
                }

                if (reader["Max"] != System.DBNull.Value)
                {
                    ret.Max = Convert.ToString(reader["Max"]);
                }

                if (reader["OffAtMin"] != System.DBNull.Value)
                {
                    ret.OffAtMin = Convert.ToString(reader["OffAtMin"]);
                }

                if (reader["ActiveLinkID"] != System.DBNull.Value)
                {
                    ret.ActiveLinkID = Convert.ToUInt32(reader["ActiveLinkID"]);
                }
                
                reader.Close();

                // Commits only after every column has been copied. On an exception the finally
                // block disposes of the transaction instead.
                tranny.Commit();
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "FastUpdateParameter", e));
            }
            finally
            {
                if (reader != null) { reader.Close(); }
                if (tranny != null) { tranny.Dispose(); }
            }

            // The mutex is released before WriteEvent is raised, so handlers run outside the
            // locked section.
            _exeMutex.ReleaseMutex();

            if (WriteEvent != null)
            {
                // Raised after the read attempt whether or not it succeeded.
                WriteEvent();
            }

            return ret;
        }

        /// <summary>
        /// Runs the caller's statement, then collects every ControlParameter row for cID into
        /// ret.controlParameters. A control with no rows yields an empty list.
        /// </summary>
        public Control SyncControl(uint cID, string sql)
        {
            ExecuteSQL(sql);

            _exeMutex.WaitOne();

            Control ret = new Control();

            try
            {

                if (syncControlCmd == null)
                {
                    syncControlCmd =
                        _connection.CreateCommand();
                    syncControlCmd.CommandText = "SELECT ControlParameterID, ControlParameterTypeID, ActiveLinkID FROM " +
                        "ControlParameter WHERE ControlID = @controlID;";

                    syncControlParm = new SQLiteParameter("@controlID");

                    syncControlCmd.Parameters.Add(syncControlParm);
                }

                syncControlParm.Value = cID;

                SQLiteDataReader reader = syncControlCmd.ExecuteReader();

                while (reader.Read())
                {
                    ControlParameter cp = new ControlParameter();

                    cp.controlParameterId = Convert.ToUInt32(reader["ControlParameterID"]);
                    cp.controlParameterTypeId = Convert.ToUInt32(reader["ControlParameterTypeID"]);

                    // A NULL ActiveLinkID is stored as 0. The other two columns are converted
                    // directly.
                    cp.activeLinkId = (reader["ActiveLinkID"] != System.DBNull.Value) ? (uint)Convert.ToUInt32(reader["ActiveLinkID"]) : 0;

                    ret.controlParameters.Add(cp);
                }

                reader.Close();

            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SyncControl", e));
            }

            _exeMutex.ReleaseMutex();

            if (WriteEvent != null)
            {
                WriteEvent();
            }

            return ret;
        }

        /// <summary>
        /// Runs the caller's statement, then reads back one Preset row for pID. With no matching
        /// row, ret keeps its defaults.
        /// </summary>
        public Preset SyncPreset(uint pID, string sql)
        {
            ExecuteSQL(sql);

            _exeMutex.WaitOne();

            Preset ret = new common.messages.model.Preset();

            try
            {

                if (syncPresetCmd == null)
                {
                    syncPresetCmd =
                        _connection.CreateCommand();
                    syncPresetCmd.CommandText = "SELECT Priority, Scratchpad, PriorityActiveLinkID, SPEnabledActiveLinkID, " +
                            "SPResetActiveLinkID, PreviousPriority FROM " +
                            "Preset WHERE PresetID = @presetID;";

                    syncPresetParm = new SQLiteParameter("@presetID");

                    syncPresetCmd.Parameters.Add(syncPresetParm);
                }

                syncPresetParm.Value = pID;

                SQLiteDataReader reader = syncPresetCmd.ExecuteReader();

                if (reader.Read())
                {
                    ret.priority = Convert.ToUInt32(reader["Priority"]);

                    // Scratchpad is compared as lower-cased text, so "True", "true" and "1" give
                    // true and anything else gives false.
                    ret.scratchpadEnabled = (Convert.ToString(reader["Scratchpad"]).ToLower() == "true" ||
                        Convert.ToString(reader["Scratchpad"]).ToLower() == "1");

                    // These link IDs are converted without a NULL test. A NULL here throws, the
                    // catch logs it, and the fields after it stay unset.
                    ret.priorityActiveLinkId = Convert.ToUInt32(reader["PriorityActiveLinkID"]);
                    ret.spEnabledActiveLinkId = Convert.ToUInt32(reader["SPEnabledActiveLinkID"]);
                    ret.spResetActiveLinkId = Convert.ToUInt32(reader["SPResetActiveLinkID"]);

                    // A NULL PreviousPriority is stored as 0.
                    ret.previousPriority = (reader["PreviousPriority"] == System.DBNull.Value) ? 
                        (uint)0 :
                        Convert.ToUInt32(reader["PreviousPriority"]);
                }

                reader.Close();

            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SyncPreset", e));
            }

            _exeMutex.ReleaseMutex();

            if (WriteEvent != null)
            {
                WriteEvent();
            }

            return ret;
        }

        /// <summary>
        /// Runs the caller's statement, then reads back Active and Priority for lID. With no
        /// matching row, ret keeps its defaults.
        /// </summary>
        public Link SyncLink(uint lID, string sql)
        {
            ExecuteSQL(sql);

            _exeMutex.WaitOne();

            Link ret = new Link();

            try
            {

                if (syncLinkCmd == null)
                {
                    syncLinkCmd =
                        _connection.CreateCommand();
                    syncLinkCmd.CommandText = "SELECT Active, Priority FROM " +
                        "Link WHERE LinkID = @linkID;";

                    syncLinkParm = new SQLiteParameter("@linkID");

                    syncLinkCmd.Parameters.Add(syncLinkParm);
                }

                syncLinkParm.Value = lID;

                SQLiteDataReader reader = syncLinkCmd.ExecuteReader();

                if (reader.Read())
                {
                    ret.priority = Convert.ToUInt32(reader["Priority"]);
                    // Active is read as text, so either "true" in any case or "1" counts as
                    // active.
                    ret.active = (Convert.ToString(reader["Active"]).ToLower() == "true" ||
                        Convert.ToString(reader["Active"]).ToLower() == "1");
                }

                reader.Close();

            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SyncLink", e));
            }

            _exeMutex.ReleaseMutex();

            if (WriteEvent != null)
            {
                WriteEvent();
            }

            return ret;
        }

        /// <summary>
        /// Runs the caller's statement, then reads back ActiveLinkID and SelectedIndex for pgID.
        /// </summary>
        public PresetGroup SyncPresetGroup(uint pgID, string sql)
        {
            ExecuteSQL(sql);

            _exeMutex.WaitOne();

            PresetGroup ret = new PresetGroup();

            try
            {

                // Whether the command is cached is tested through the parameter field. Both fields
                // are assigned together in this block.
                if (syncPresetGroupParm == null)
                {
                    syncPresetGroupCmd =
                        _connection.CreateCommand();
                    syncPresetGroupCmd.CommandText = "SELECT ActiveLinkID, SelectedIndex FROM " +
                        "PresetGroup WHERE PresetGroupID = @presetGroupID;";

                    syncPresetGroupParm = new SQLiteParameter("@presetGroupID");

                    syncPresetGroupCmd.Parameters.Add(syncPresetGroupParm);
                }

                syncPresetGroupParm.Value = pgID;

                SQLiteDataReader reader = syncPresetGroupCmd.ExecuteReader();

                if (reader.Read())
                {
                    ret.activeLinkId = Convert.ToUInt32(reader["ActiveLinkID"]);
                    // SelectedIndex is converted to a signed int, unlike the uint IDs around it.
                    ret.index = Convert.ToInt32(reader["SelectedIndex"]);
                }

                reader.Close();

            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SyncPresetGroup", e));
            }

            _exeMutex.ReleaseMutex();

            if (WriteEvent != null)
            {
                WriteEvent();
            }

            return ret;
        }

        /// <summary>
        /// Writes ECMIndex for one parameter through a cached parameterized UPDATE. There is no
        /// caller SQL, no transaction and no WriteEvent here.
        /// </summary>
        public void FastUpdateEcmIndex(Parameter parameter)
        {
            _exeMutex.WaitOne();

            try
            {
                if( fueiCmd == null )
                {
                    fueiCmd = 
                        _connection.CreateCommand();
                    fueiCmd.CommandText = "UPDATE Parameter SET ECMIndex = @ecmIndex WHERE ParameterID = @parameterID;";

                    fueiIDParm = new SQLiteParameter("@parameterID");
                    fueiValueParm = new SQLiteParameter("@ecmIndex");

                    fueiCmd.Parameters.Add(fueiIDParm);
                    fueiCmd.Parameters.Add(fueiValueParm);
                }

                fueiIDParm.Value = parameter.parameterId;
                fueiValueParm.Value = parameter.ecmIndex;

                // A failed update is logged by the catch and not reported back, because the method
                // returns nothing.
                fueiCmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "FastUpdateEcmIndex", e));
            }

            _exeMutex.ReleaseMutex();
        }

        #endregion

        #region Updater

        // Updates the config file from old versions to the newest version.  If an update
        // happens, this function returns true.
        public bool UpdateConfig(string filename)
        {
            // Stays false when the file does not exist, so a missing file is left alone and
            // reported as not updated.
            bool updated = false;

            // Only if the file exists:
            if (File.Exists(filename))
            {
                // Create a connection object, the same way that the createConnection does,
                // but not with the master:
                string connectionString = getConnectionString(filename);
                // Uses its own connection built from the same connection string logic, separate
                // from _connection, and closes it once the migration returns.
                SQLiteConnection conn = new SQLiteConnection(connectionString);
                conn.Open();

                // Update the file to the newest version:
                updated = Update_1_0_0_to_1_0_1(conn);

                // Close the connection, we are done with it pretty much...
                conn.Close();
            }

            // Returns the result of Update_1_0_0_to_1_0_1 when the file existed, otherwise false.
            return updated;
        }

        #endregion
    }
}
