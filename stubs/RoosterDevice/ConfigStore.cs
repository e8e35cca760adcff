// The configuration the device stand-in runs, kept as a SQLite database in a file of its own: a PC uploads it as SQL
// statements (Unload, SyncUpdates, UploadComplete), keeps it in step with the SQL of each change (SyncUpdate), and reads
// it back as SQL statements. The device answers parameter reads from it and reports the devices on its ports from it.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;

namespace RoosterDevice
{
    /// <summary>
    /// Keeps two SQLite files in the temp folder under one random stem. Unload opens an empty
    /// upload file, and Execute fills it. CompleteUpload turns it into the running file only if it
    /// holds the Configuration, Device and Port tables. Execute runs each batch in one transaction,
    /// against the upload while one is open and otherwise against the running file; when neither is
    /// open, the batch is not run. Dump, TryReadParameter, WriteParameter and Ports read only the
    /// running file and give null, false, nothing or an empty list without it. Dispose closes both
    /// connections and deletes both files.
    /// </summary>
    public class ConfigStore : IDisposable
    {
        #region Fields

        private readonly object _lock = new object();
        private readonly string _runningFile;
        private readonly string _uploadFile;
        private SQLiteConnection _running;
        private SQLiteConnection _upload;

        #endregion

        public ConfigStore()
        {
            string stem = Path.Combine(Path.GetTempPath(), "RoosterDevice." + Guid.NewGuid().ToString("N"));
            _runningFile = stem + ".running.db";
            _uploadFile = stem + ".upload.db";
        }

        /// <summary>
        /// The name the running configuration was uploaded under; empty while the device holds none
        /// </summary>
        public string Name { get; private set; } = "";

        public bool Loaded
        {
            get { lock (_lock) { return _running != null; } }
        }

        #region Upload and download

        /// <summary>
        /// Drops the running configuration and opens an empty one for an upload
        /// </summary>
        public void Unload()
        {
            lock (_lock)
            {
                close(ref _running);
                close(ref _upload);
                Name = "";
                File.Delete(_runningFile);
                File.Delete(_uploadFile);
                _upload = open(_uploadFile);
            }
        }

        /// <summary>
        /// Runs the SQL of an upload or of a change; without any configuration the SQL is not kept
        /// </summary>
        public void Execute(IEnumerable<string> statements)
        {
            lock (_lock)
            {
                SQLiteConnection connection = _upload ?? _running;
                if (connection == null)
                {
                    return;
                }
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    foreach (string sql in statements)
                    {
                        if (string.IsNullOrWhiteSpace(sql))
                        {
                            continue;
                        }
                        using (SQLiteCommand command = new SQLiteCommand(sql, connection, transaction))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// The upload becomes the running configuration; false when it is not a configuration
        /// </summary>
        public bool CompleteUpload(string name)
        {
            lock (_lock)
            {
                if (_upload == null)
                {
                    return false;
                }
                bool valid;
                using (SQLiteCommand command = new SQLiteCommand("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name IN ('Configuration', 'Device', 'Port')", _upload))
                {
                    valid = Convert.ToInt32(command.ExecuteScalar()) == 3;
                }
                close(ref _upload);
                if (!valid)
                {
                    File.Delete(_uploadFile);
                    return false;
                }
                File.Copy(_uploadFile, _runningFile, true);
                File.Delete(_uploadFile);
                _running = open(_runningFile);
                Name = name ?? "";
                return true;
            }
        }

        /// <summary>
        /// The running configuration as SQL statements: tables, rows, then indexes; null while the device holds none
        /// </summary>
        public List<string> Dump()
        {
            lock (_lock)
            {
                if (_running == null)
                {
                    return null;
                }
                List<string> statements = new List<string>();
                List<string> tables = new List<string>();
                List<string> others = new List<string>();
                using (SQLiteCommand command = new SQLiteCommand("SELECT type, name, sql FROM sqlite_master WHERE sql IS NOT NULL ORDER BY rowid", _running))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(1);
                        if (name.StartsWith("sqlite_", StringComparison.Ordinal))
                        {
                            continue;
                        }
                        if (reader.GetString(0) == "table")
                        {
                            statements.Add(reader.GetString(2));
                            tables.Add(name);
                        }
                        else
                        {
                            others.Add(reader.GetString(2));
                        }
                    }
                }
                foreach (string table in tables)
                {
                    List<string> columns = new List<string>();
                    using (SQLiteCommand command = new SQLiteCommand("PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")", _running))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            columns.Add("quote(\"" + reader.GetString(1).Replace("\"", "\"\"") + "\")");
                        }
                    }
                    string select = "SELECT 'INSERT INTO \"" + table.Replace("\"", "\"\"").Replace("'", "''") + "\" VALUES(' || " +
                        string.Join(" || ',' || ", columns) + " || ')' FROM \"" + table.Replace("\"", "\"\"") + "\"";
                    using (SQLiteCommand command = new SQLiteCommand(select, _running))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            statements.Add(reader.GetString(0));
                        }
                    }
                }
                statements.AddRange(others);
                return statements;
            }
        }

        #endregion

        #region Values and ports

        /// <summary>
        /// The working value of a parameter of the running configuration
        /// </summary>
        public bool TryReadParameter(uint parameterId, out float value)
        {
            value = 0;
            lock (_lock)
            {
                if (_running == null)
                {
                    return false;
                }
                using (SQLiteCommand command = new SQLiteCommand("SELECT WorkingValue FROM Parameter WHERE ParameterID = " + parameterId, _running))
                {
                    object result = command.ExecuteScalar();
                    return result != null && result != DBNull.Value &&
                        float.TryParse(Convert.ToString(result, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                }
            }
        }

        public void WriteParameter(uint parameterId, float value)
        {
            lock (_lock)
            {
                if (_running == null)
                {
                    return;
                }
                using (SQLiteCommand command = new SQLiteCommand("UPDATE Parameter SET WorkingValue = '" + value.ToString("R", CultureInfo.InvariantCulture) + "' WHERE ParameterID = " + parameterId, _running))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Every port of the configuration's devices: (owning device, port, model of the device set on it or 0)
        /// </summary>
        public List<uint[]> Ports()
        {
            List<uint[]> ports = new List<uint[]>();
            lock (_lock)
            {
                if (_running == null)
                {
                    return ports;
                }
                const string sql = "SELECT p.DeviceID, p.PortID, t.Model FROM Port p LEFT JOIN Device d ON d.ParentPortID = p.PortID " +
                    "LEFT JOIN DeviceType t ON t.DeviceTypeID = d.DeviceTypeID ORDER BY p.DeviceID, p.PortID";
                using (SQLiteCommand command = new SQLiteCommand(sql, _running))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ports.Add(new uint[] { Convert.ToUInt32(reader.GetValue(0)), Convert.ToUInt32(reader.GetValue(1)), reader.IsDBNull(2) ? 0 : Convert.ToUInt32(reader.GetValue(2)) });
                    }
                }
            }
            return ports;
        }

        #endregion

        public void Dispose()
        {
            lock (_lock)
            {
                close(ref _running);
                close(ref _upload);
                File.Delete(_runningFile);
                File.Delete(_uploadFile);
            }
        }

        #region Private methods

        private static SQLiteConnection open(string file)
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=\"" + file + "\"");
            connection.Open();
            return connection;
        }

        private static void close(ref SQLiteConnection connection)
        {
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
        }

        #endregion
    }
}
