/*
 * Creates a new configuration database: reads the schema script embedded in the assembly, appends
 * one Configuration row with the file and application versions, and runs the whole text as one
 * command in one transaction on the open connection.
 */
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Creates the tables and the catalogue rows of a new, empty configuration file
    /// </summary>
    public partial class DBManager
    {
        private const string CONFIG_SCHEMA = "Elsalix.Rooster.Data.ConfigSchema.sql";

        #region Create Config File
        private void CreateConfigFile()
        {
            string sql;
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(CONFIG_SCHEMA))
            using (StreamReader reader = new StreamReader(stream))
            {
                sql = reader.ReadToEnd();
            }

            // The INSERT is appended directly to the script text, so the script must end with a
            // finished statement.
            sql += "INSERT INTO Configuration(Notes, HostDeviceID, MaintainWorkingValues, MeterPeakHold, Major, Minor, Revision, Build, AppVersion) VALUES('', 1, 0, 0, " +
                _cfgVersion.Major + ", " + _cfgVersion.Minor + ", " + _cfgVersion.Revision + ", " + _cfgVersion.Build + ", '" + _appVersion + "');";

            using (SQLiteTransaction transaction = _connection.BeginTransaction())
            using (SQLiteCommand cmd = _connection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                // If a statement throws, Commit is skipped and disposing the transaction rolls it
                // back.
                transaction.Commit();
            }
        }
        #endregion
    }
}
