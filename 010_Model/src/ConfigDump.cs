/*
 * Turns an SQLite file into a list of SQL statements and back. Dump reads the schema from
 * sqlite_master in creation order. It puts each table's CREATE first, then one INSERT per row of
 * every table (built by rows), and last every other schema statement, such as indexes. Restore
 * replays such a list into a new file inside one transaction. The order matters: rows can only go
 * into tables that already exist, and indexes are built over data that is already loaded.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A configuration file as the SQL statements that make it again (tables, their rows, then indexes): the form the
    /// configuration takes on its way to the HAL (Apply, Load) and back (Connect, GetConfig)
    /// </summary>
    internal static class ConfigDump
    {
        #region Internal Methods

        /// <summary>
        /// The statements that make the file's database again
        /// </summary>
        internal static List<string> Dump(string filename)
        {
            List<string> statements = new List<string>();
            List<string> tables = new List<string>();
            List<string> others = new List<string>();
            using (SQLiteConnection connection = open(filename))
            {
                using (SQLiteCommand command = new SQLiteCommand("SELECT type, name, sql FROM sqlite_master WHERE sql IS NOT NULL ORDER BY rowid", connection))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // SQLite reserves the sqlite_ prefix for its own objects, such as
                        // sqlite_sequence, and refuses to create them, so they stay out of the
                        // dump.
                        if (reader.GetString(1).StartsWith("sqlite_", StringComparison.Ordinal))
                            continue;
                        if (reader.GetString(0) == "table")
                        {
                            statements.Add(reader.GetString(2));
                            tables.Add(reader.GetString(1));
                        }
                        else
                        {
                            others.Add(reader.GetString(2));
                        }
                    }
                }
                // The rows are read only after the schema reader is closed, on the same open
                // connection.
                foreach (string table in tables)
                    statements.AddRange(rows(connection, table));
            }
            // Non-table statements (indexes, views, triggers) go last, after every INSERT.
            statements.AddRange(others);
            return statements;
        }

        /// <summary>
        /// Makes the file (replacing it) from the statements
        /// </summary>
        internal static void Restore(IEnumerable<string> statements, string filename)
        {
            // The statements expect an empty database: a CREATE TABLE for a table that already
            // exists would fail.
            if (File.Exists(filename))
                File.Delete(filename);
            using (SQLiteConnection connection = open(filename))
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                foreach (string sql in statements)
                {
                    if (string.IsNullOrWhiteSpace(sql))
                        continue;
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection, transaction))
                        command.ExecuteNonQuery();
                }
                // Nothing is committed until every statement has run; an exception leaves the
                // transaction uncommitted, so it rolls back when disposed.
                transaction.Commit();
            }
        }

        #endregion

        #region Private Methods

        private static SQLiteConnection open(string filename)
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=\"" + filename + "\"");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// An INSERT per row of the table; SQLite's quote() writes each value as the literal that gives it back
        /// </summary>
        private static IEnumerable<string> rows(SQLiteConnection connection, string table)
        {
            // Double quotes in the table name are doubled, so a table named my"t becomes the
            // identifier "my""t".
            string name = "\"" + table.Replace("\"", "\"\"") + "\"";
            List<string> columns = new List<string>();
            // Column 1 of table_info is the column name, and the rows come in column order; each
            // name is wrapped in quote() for the SELECT below.
            using (SQLiteCommand command = new SQLiteCommand("PRAGMA table_info(" + name + ")", connection))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    columns.Add("quote(\"" + reader.GetString(1).Replace("\"", "\"\"") + "\")");
            }
            List<string> inserts = new List<string>();
            // SQLite builds each INSERT itself. For a table T with columns a and b, the query is
            // SELECT 'INSERT INTO "T" VALUES(' || quote("a") || ',' || quote("b") || ')' FROM "T",
            // and a row (1, 'x') yields INSERT INTO "T" VALUES(1,'x'). Single quotes in the name
            // are doubled because the name sits inside a string literal.
            string select = "SELECT 'INSERT INTO " + name.Replace("'", "''") + " VALUES(' || " + string.Join(" || ',' || ", columns) + " || ')' FROM " + name;
            using (SQLiteCommand command = new SQLiteCommand(select, connection))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    inserts.Add(reader.GetString(0));
            }
            return inserts;
        }

        #endregion
    }
}
