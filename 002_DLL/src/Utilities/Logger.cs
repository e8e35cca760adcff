/*
 * A process-wide log kept in an SQLite table. The four-argument open recreates the file for
 * writing and prepares one INSERT with seven parameters, which each log call refills under
 * _lockObject. Once the write count passes the cap, log drops the oldest fifth of the rows. The
 * one-argument open attaches to an existing file for reading, after which ReadFilters and the read
 * overloads query it. All state is static, so there is one log at a time, and log records nothing
 * until a writing open has run.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Data.Common;

namespace Elsalix.VelveTia.Utilities
{
	public static class Logger
	{
		private const string COMPONENT = "Elsalix.VelveTia.Utilities";
		private const string CLASSNAME = "Logger";
		static string _filename = "";
		static bool _forWriting = false;
		static ElsalixException.Severity _minimumSeverity = ElsalixException.Severity.Major;
		/// <summary>
		/// Counts rows inserted since open, not rows in the file, and is reduced by _recordsToDrop
		/// after each trim.
		/// </summary>
		static int _recordCount = 0;
		static bool _busy = false;
		/// <summary>
		/// Taken by log and by the four-argument open; the reading open and the query methods do
		/// not take it.
		/// </summary>
		public static object _lockObject = new object();
		private const int _minRecords = 1000;
		private static SQLiteConnection _connection = null;
		private static int _maxRecords;
		private static int _recordsToDrop;


		private static SQLiteCommand _insertCmd;
		private static SQLiteParameter _spSeverity;
		private static SQLiteParameter _spTime;
		private static SQLiteParameter _spComponent;
		private static SQLiteParameter _spClass;
		private static SQLiteParameter _spMethod;
		private static SQLiteParameter _spTag;
		private static SQLiteParameter _spMessage;

		private static SQLiteTransaction _transaction;

		/// <summary>
		/// Filled by ReadFilters with the distinct values found in each column and the lowest and
		/// highest entryID.
		/// </summary>
		public struct filters
		{
			public int[] priorities;
			public string[] components;
			public string[] classes;
			public string[] methods;
			public string[] tags;
			public int minIndex;
			public int maxIndex;
		}

		public static void open ( string filename, bool forWriting, ElsalixException.Severity minimumSeverity, int MaxRecords )
		{
			lock ( _lockObject )
			{
				if ( _connection != null )
				{
					_connection.Close ( );
					_connection.Dispose ( );
					_connection = null;
				}

				_filename = filename;
				_forWriting = forWriting;
				_minimumSeverity = minimumSeverity;
				_recordCount = 0;

				// The cap never goes below 1000: MaxRecords 500 gives 1000, while 5000 is kept as
				// it is.
				if ( MaxRecords > _minRecords )
					_maxRecords = MaxRecords;
				else
					_maxRecords = _minRecords;
				// The drop count is a fifth of the cap, rounded by Convert.ToInt32: 1000 gives
				// 200, and 1003 gives 200.6, rounded to 201.
				_recordsToDrop = Convert.ToInt32 ( 0.2 * Convert.ToDouble ( _maxRecords ) );

				// With a Fatal minimum no file is touched and _connection stays null, so log drops
				// even Fatal entries when its "Database is not open" exception is caught.
				if ( minimumSeverity < ElsalixException.Severity.Fatal )
				{
					if ( forWriting == false )
					{
						// check file exists
						if ( System.IO.File.Exists ( filename ) == false )
							throw new Exception ( "specified file does not exist" );
					}
					else
					{
						//check file does not exist
						if ( System.IO.File.Exists ( filename ) == true )
						{
							// An existing file is deleted so that CREATE TABLE in CreateDB starts
							// on an empty database. If the deletion fails, a new name is used
							// instead: the old name plus year, month and day, then hour, minute,
							// second and millisecond, all unpadded, ending in .log.
							try
							{
								System.IO.File.Delete ( filename );
							}
							catch
							{
								filename = filename + "." + System.DateTime.Now.Year.ToString ( ) + System.DateTime.Now.Month.ToString ( ) + System.DateTime.Now.Day.ToString ( ) + "." + System.DateTime.Now.Hour.ToString ( ) + System.DateTime.Now.Minute.ToString ( ) + System.DateTime.Now.Second.ToString ( ) + System.DateTime.Now.Millisecond.ToString ( ) + ".log";
							}
						}
					}

					string sConnection = "URI=file:" + filename;
					_connection = new SQLiteConnection ( sConnection );
					_connection.Open ( );

					if ( forWriting == true )
					{
						// The table must exist before the INSERT below is prepared.
						CreateDB ( _connection );

						_insertCmd = _connection.CreateCommand ( );
						// The ? placeholders are positional, so the Parameters.Add calls below
						// must follow the column order given here.
						_insertCmd.CommandText = "INSERT INTO log (severity, datetime, component, class, method, tag, message) "
												+ "VALUES(?, ?, ?, ?, ?, ?, ?);";

						_spSeverity = new SQLiteParameter ( "severity", System.Data.DbType.Int32 );
						_spTime = new SQLiteParameter ( "datetime", System.Data.DbType.Time );
						_spComponent = new SQLiteParameter ( "component", System.Data.DbType.String );
						_spClass = new SQLiteParameter ( "class", System.Data.DbType.String );
						_spMethod = new SQLiteParameter ( "method", System.Data.DbType.String );
						_spTag = new SQLiteParameter ( "tag", System.Data.DbType.String );
						_spMessage = new SQLiteParameter ( "message", System.Data.DbType.String );

						_insertCmd.Parameters.Add ( _spSeverity );
						_insertCmd.Parameters.Add ( _spTime );
						_insertCmd.Parameters.Add ( _spComponent );
						_insertCmd.Parameters.Add ( _spClass );
						_insertCmd.Parameters.Add ( _spMethod );
						_insertCmd.Parameters.Add ( _spTag );
						_insertCmd.Parameters.Add ( _spMessage );

						// Prepared once; each log call only changes the parameter values and
						// executes the command again.
						_insertCmd.Prepare ( );
					}

				}
			}
		}

		/// <summary>
		/// used for reading an existing log
		/// </summary>
		/// <param name="filename"></param>
		public static void open ( string filename )
		{
			// Takes no lock, leaves _recordCount as it was, and sets _forWriting to false, so
			// later log calls throw internally and record nothing.
			if ( _connection != null )
			{
				_connection.Close ( );
				_connection.Dispose ( );
				_connection = null;
			}

			_filename = filename;
			_forWriting = false;
			_minimumSeverity = ElsalixException.Severity.Info;

			// check file exists
			if ( System.IO.File.Exists ( filename ) == false )
				throw new Exception ( "specified file does not exist" );

			string sConnection = "URI=file:" + filename;
			_connection = new SQLiteConnection ( sConnection );
			_connection.Open ( );
		}

		private static void CreateDB ( SQLiteConnection connection )
		{
			_busy = true;
			DbCommand cmd = connection.CreateCommand ( );
			// Turning synchronous off lets SQLite skip waiting for disk flushes, so recent rows
			// can be lost on an OS crash or power loss. entryID INTEGER PRIMARY KEY is the rowid,
			// so new rows get ids above the current maximum, which the oldest-first trim in log
			// relies on.
			cmd.CommandText = "\r\n"
							+ "-- turn synchronous mode off to speed up the writing process\r\n"
							+ "-- see:  http://sqlite.org/pragma.html\r\n"
							+ "PRAGMA synchronous = OFF;\r\n"
							+ "PRAGMA default_cache_size = 50;\r\n"
							+ "\r\n"
							+ "-- information about this configuration\r\n"
							+ "CREATE TABLE log (entryID INTEGER PRIMARY KEY, severity INTEGER, datetime TEXT, component TEXT, class TEXT, method TEXT, tag TEXT, message TEXT);\r\n";
			try
			{
				cmd.ExecuteNonQuery ( );
			}
			catch ( Exception ex )
			{
				cmd.Cancel ( );
				// The SQL error text is wrapped in a new exception, so the four-argument open
				// fails before _insertCmd is prepared.
				throw new Exception ( "Error creating log DB: " + ex.Message );
			}
			_busy = false;
		}

		public static void log ( ElsalixException.Severity severity, string Component, string Class, string Method, string Tag, string Message )
		{
			lock ( _lockObject )
			{
				_busy = true;
				try
				{
					// Every failure, including this one, lands in the empty catch below, so log
					// never throws to its caller, including the ElsalixException constructors.
					if ( _forWriting == false )
						throw new Exception ( "Log is not open for writing" );
					// Entries below the minimum are skipped and do not count toward the cap.
					if ( severity >= _minimumSeverity )
					{
						if ( _connection == null )
							throw new Exception ( "Database is not open" );

						DbCommand cmd = _connection.CreateCommand ( );

						_recordCount++;
						// A trim example with cap 1000 and drop 200: the 1001st counted write
						// deletes ids below min(entryID) + 200, which is ids 1 to 200 when the
						// lowest id is 1. It then sets the count to 801 and inserts the new row.
						if ( _recordCount > _maxRecords )
						{
							_transaction = _connection.BeginTransaction ( );
							cmd.CommandText = "DELETE FROM log WHERE entryID < ((select min(entryID) FROM log) + " + _recordsToDrop.ToString ( ) + ");";
							cmd.ExecuteNonQuery ( );
							_transaction.Commit ( );
							_recordCount -= _recordsToDrop;
						}

						_spSeverity.Value = Convert.ToInt32 ( severity );
						_spComponent.Value = Component;
						_spClass.Value = Class;
						_spMethod.Value = Method;
						_spMessage.Value = Message;
						_spTag.Value = Tag;
						_spTime.Value = DateTime.Now;

						if ( _connection != null )
						{
							_transaction = _connection.BeginTransaction ( );
							_insertCmd.ExecuteNonQuery ( );
							_transaction.Commit ( );
						}

					}
				}
				catch ( Exception )
				{
				}

				_busy = false;
			}
		}

		/// <summary>
		/// The tag is always "ElsalixException". The message is the exception's text and stack
		/// trace, plus the inner exception's text and trace when there is one, with one item per
		/// line.
		/// </summary>
		public static void log ( ElsalixException exception )
		{
			string infoToLog = exception.Message + "\n" + exception.StackTrace;
			if ( exception.InnerException != null )
			{
				infoToLog += ( "\nInner Exception:\n" + exception.InnerException.Message + "\n" + exception.InnerException.StackTrace );
			}
			log ( exception.severity, exception.Component, exception.Class, exception.Method, "ElsalixException", infoToLog );
		}

		public static filters ReadFilters ( )
		{
			// The first query sizes the arrays from distinct counts, and the next five queries
			// fill them, so the arrays fit only if the table does not change in between.
			filters filt = new filters ( );

			string sCmd = "SELECT count(distinct severity), count(distinct component), count(distinct class), count(distinct method), count(distinct tag), min(entryID), max(entryID) FROM log;";
			SQLiteCommand command = new SQLiteCommand ( sCmd, _connection );
			SQLiteDataReader reader = command.ExecuteReader ( );
			reader.Read ( );

			int iPriorities = Convert.ToInt32 ( reader[0] );
			int iComponents = Convert.ToInt32 ( reader[1] );
			int iClasses = Convert.ToInt32 ( reader[2] );
			int iMethods = Convert.ToInt32 ( reader[3] );
			int iTags = Convert.ToInt32 ( reader[4] );
			// min and max are NULL on an empty table and become 0.
			int iMinIndex = reader.IsDBNull ( 5 ) ? 0 : Convert.ToInt32 ( reader[5] );
			int iMaxIndex = reader.IsDBNull ( 6 ) ? 0 : Convert.ToInt32 ( reader[6] );

			filt.priorities = new int[iPriorities];
			filt.components = new string[iComponents];
			filt.classes = new string[iClasses];
			filt.methods = new string[iMethods];
			filt.tags = new string[iTags];
			filt.minIndex = iMinIndex;
			filt.maxIndex = iMaxIndex;

			// Each reader is closed before the next command runs on the same connection.
			reader.Close ( );

			// get priorities (result is 1D array)
			sCmd = "SELECT distinct severity FROM log;";
			command = new SQLiteCommand ( sCmd, _connection );
			reader = command.ExecuteReader ( );
			int row = 0;
			while ( reader.Read ( ) )
			{
				filt.priorities[row] = Convert.ToInt32 ( reader["severity"] );
				row++;
			}
			reader.Close ( );

			// get components
			sCmd = "SELECT distinct component FROM log;";
			command = new SQLiteCommand ( sCmd, _connection );
			reader = command.ExecuteReader ( );
			row = 0;
			while ( reader.Read ( ) )
			{
				filt.components[row] = Convert.ToString ( reader["component"] );
				row++;
			}
			reader.Close ( );

			// get classes
			sCmd = "SELECT distinct class FROM log;";
			command = new SQLiteCommand ( sCmd, _connection );
			reader = command.ExecuteReader ( );
			row = 0;
			while ( reader.Read ( ) )
			{
				filt.classes[row] = Convert.ToString ( reader["class"] );
				row++;
			}
			reader.Close ( );

			// get methods
			sCmd = "SELECT distinct method FROM log;";
			command = new SQLiteCommand ( sCmd, _connection );
			reader = command.ExecuteReader ( );
			row = 0;
			while ( reader.Read ( ) )
			{
				filt.methods[row] = Convert.ToString ( reader["method"] );
				row++;
			}
			reader.Close ( );

			// get tags
			sCmd = "SELECT distinct tag FROM log;";
			command = new SQLiteCommand ( sCmd, _connection );
			reader = command.ExecuteReader ( );
			row = 0;
			while ( reader.Read ( ) )
			{
				filt.tags[row] = Convert.ToString ( reader["tag"] );
				row++;
			}
			reader.Close ( );

			return filt;
		}


		public static ElsalixException.Severity MinimumSeverity
		{
			get { return _minimumSeverity; }
		}

		/// <summary>
		/// Returns an open reader over every row, with columns in table order: entryID, severity,
		/// datetime, component, class, method, tag, message. The caller must close it.
		/// </summary>
		public static SQLiteDataReader read ( )
		{
			string sCmd = "SELECT * FROM log;";
			SQLiteCommand command = new SQLiteCommand ( sCmd, _connection );
			SQLiteDataReader reader = command.ExecuteReader ( );

			return reader;
		}

		private static string AddParameter ( List<SQLiteParameter> parameters, string value )
		{
			string name = "@p" + parameters.Count.ToString ( );
			parameters.Add ( new SQLiteParameter ( name, value ) );
			return name;
		}

		/// <summary>
		/// ANDs together one IN clause for each non-empty array plus the entryID bounds. The arrays
		/// must not be null, and an index of 0 or less adds no bound.
		/// </summary>
		public static SQLiteDataReader read ( ElsalixException.Severity[] Severities,
												string[] Components,
												string[] Classes,
												string[] Methods,
												string[] Tags,
												int StartIndex,
												int EndIndex )
		{
			bool appendedValues = false;
			List<SQLiteParameter> parameters = new List<SQLiteParameter> ( );

			string sCmd = "SELECT * \r\n"
							+ "\t\t\t\t\t\t\t FROM log\r\n"
							+ "\t\t\t\t\t\t\t WHERE ";

			if ( Severities.Length > 0 )
			{
				sCmd += "severity IN (";
				int i;
				for ( i = 0; i < Severities.Length; i++ )
				{
					// Severities are written as their integers, so {Major, Fatal} gives "severity
					// IN (2, 3) ".
					sCmd += Convert.ToInt32 ( Severities[i] ).ToString ( );
					if ( i < ( Severities.Length - 1 ) )
					{
						sCmd += ", ";
					}

				}
				sCmd += ") ";
				appendedValues = true;
			}


			if ( Components.Length > 0 )
			{
				if ( appendedValues == true )
					sCmd += "AND ";

				sCmd += "component IN (";
				int i;
				for ( i = 0; i < Components.Length; i++ )
				{
					// For example, Components {"A", "B"} followed by Classes {"C"} gives
					// "component IN (@p0, @p1) AND class IN (@p2) ".
					sCmd += AddParameter ( parameters, Components[i] );
					if ( i < ( Components.Length - 1 ) )
					{
						sCmd += ", ";
					}

				}
				sCmd += ") ";
				appendedValues = true;
			}

			if ( Classes.Length > 0 )
			{
				if ( appendedValues == true )
					sCmd += "AND ";

				sCmd += "class IN (";
				int i;
				for ( i = 0; i < Classes.Length; i++ )
				{
					sCmd += AddParameter ( parameters, Classes[i] );
					if ( i < ( Classes.Length - 1 ) )
					{
						sCmd += ", ";
					}

				}
				sCmd += ") ";
				appendedValues = true;
			}

			if ( Methods.Length > 0 )
			{
				if ( appendedValues == true )
					sCmd += "AND ";

				sCmd += "method IN (";
				int i;
				for ( i = 0; i < Methods.Length; i++ )
				{
					sCmd += AddParameter ( parameters, Methods[i] );
					if ( i < ( Methods.Length - 1 ) )
					{
						sCmd += ", ";
					}

				}
				sCmd += ") ";
				appendedValues = true;
			}

			if ( Tags.Length > 0 )
			{
				if ( appendedValues == true )
					sCmd += "AND ";

				sCmd += "tag IN (";
				int i;
				for ( i = 0; i < Tags.Length; i++ )
				{
					sCmd += AddParameter ( parameters, Tags[i] );
					if ( i < ( Tags.Length - 1 ) )
					{
						sCmd += ", ";
					}

				}
				sCmd += ") ";
				appendedValues = true;
			}

			if ( StartIndex > 0 )
			{
				if ( appendedValues == true )
					sCmd += "AND ";

				// StartIndex 10 and EndIndex 20 with no other filter give "WHERE entryID >= 10 AND
				// entryID <= 20;".
				sCmd += "entryID >= " + StartIndex.ToString ( ) + " ";
				appendedValues = true;
			}


			if ( EndIndex > 0 )
			{
				if ( appendedValues == true )
					sCmd += "AND ";

				sCmd += "entryID <= " + EndIndex.ToString ( );
				appendedValues = true;
			}



			sCmd += ";";

			SQLiteDataReader reader = null;
			// With no condition the text would end in "WHERE ;", so the unfiltered read is used
			// instead.
			if ( appendedValues == true )
			{
				SQLiteCommand command = new SQLiteCommand ( sCmd, _connection );
				foreach ( SQLiteParameter parameter in parameters )
					command.Parameters.Add ( parameter );
				reader = command.ExecuteReader ( );
			}
			else
				reader = Logger.read ( );

			return reader;
		}

	}
}
