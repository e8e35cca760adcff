/*
 * Tests of the SQLite-backed logger and of the path check. The logger tests share one static
 * Logger, so their collection turns off parallel runs. Each logger test writes a fresh GUID-named
 * file in the temp folder, so no run reads another run's records. The trimming test runs in an
 * AppDomain of its own, which has its own copy of Logger's static state, and sends its messages
 * back through the domain's data slots.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Elsalix.VelveTia.Utilities;
using Xunit;

namespace Program.Tests
{
    [CollectionDefinition("Logger", DisableParallelization = true)]
    public class LoggerCollection { }

    [Collection("Logger")]
    public class LoggerTests
    {
        /// <summary>
        /// Collects the message column of every record Logger.read returns, in the reader's order;
        /// the reader is disposed before the list is returned.
        /// </summary>
        private static List<string> readMessages()
        {
            List<string> messages = new List<string>();
            using (SQLiteDataReader reader = Logger.read())
            {
                while (reader.Read())
                    messages.Add(Convert.ToString(reader["message"]));
            }
            return messages;
        }

        [Fact]
        public void LogsAtOrAboveMinimumSeverityAndReadsThemBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "logger-" + Guid.NewGuid() + ".log");
            // Opened with true and with Minor as the lowest severity kept, limit 1000. The Info
            // entry falls below Minor and is not written; the Major one is kept.
            Logger.open(file, true, ElsalixException.Severity.Minor, 1000);
            Logger.log(ElsalixException.Severity.Info, "C", "K", "M", "T", "dropped");
            Logger.log(ElsalixException.Severity.Major, "C", "K", "M", "T", "kept");
            // Reopened with the one-argument form before the records are read back.
            Logger.open(file);
            Assert.Equal(new[] { "kept" }, readMessages());
        }

        [Fact]
        public void TrimsOldestRecordsPastMaxRecords()
        {
            // in a domain of its own: threads other tests left running (the ElsalixLink clients) log into this domain's Logger
            AppDomain domain = AppDomain.CreateDomain("Logger", null, AppDomain.CurrentDomain.SetupInformation);
            string[] messages;
            try
            {
                // DoCallBack runs a static method in the other domain, so no locals of this one
                // are captured; the result crosses back as the string array copied by GetData.
                domain.DoCallBack(logPastMaxRecords);
                messages = (string[])domain.GetData("messages");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            // the 1001st record drops the oldest 20 % (200 records) before it is written
            Assert.Equal(801, messages.Length);
            Assert.Equal("201", messages[0]);
            Assert.Equal("1001", messages[800]);
        }

        private static void logPastMaxRecords()
        {
            string file = Path.Combine(Path.GetTempPath(), "logger-" + Guid.NewGuid() + ".log");
            // With a limit of 1000 and Info as the minimum, all 1001 entries qualify, and the last
            // one goes past the limit and sets off the trim the caller checks.
            Logger.open(file, true, ElsalixException.Severity.Info, 1000);
            for (int i = 1; i <= 1001; i++)
                Logger.log(ElsalixException.Severity.Info, "C", "K", "M", "T", i.ToString());
            // Stored in this domain's data slot; the caller reads it with GetData before it
            // unloads the domain.
            AppDomain.CurrentDomain.SetData("messages", readMessages().ToArray());
        }

        [Fact]
        public void OpeningAMissingLogForReadingThrows()
        {
            // The one-argument open of a GUID-named file that was never created. Assert.Throws
            // needs exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => Logger.open(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log")));
        }
    }

    public class PathHelperTests
    {
        [Fact]
        public void IsValidFilePathGivesEachResult()
        {
            // GetTempFileName creates an empty file, and the move renames it to .rsc. cfg
            // therefore exists with the wanted extension, while existing names a file that is
            // gone, yet the test still expects BadExtension for it below.
            string existing = Path.GetTempFileName();
            string cfg = Path.ChangeExtension(existing, "rsc");
            File.Move(existing, cfg);

            Assert.Equal(PATH_CHECK_RESULT.Ok, PH.IsValidFilePath(cfg, 260, "rsc", true));
            Assert.Equal(PATH_CHECK_RESULT.Empty, PH.IsValidFilePath("", 260, "rsc", true));
            // A limit equal to the path's own length gives TooLong, so a path must be shorter than
            // the limit.
            Assert.Equal(PATH_CHECK_RESULT.TooLong, PH.IsValidFilePath(cfg, cfg.Length, "rsc", true));
            Assert.Equal(PATH_CHECK_RESULT.BadExtension, PH.IsValidFilePath(existing, 260, "rsc", true));
            Assert.Equal(PATH_CHECK_RESULT.InvalidChars, PH.IsValidFilePath("/tmp/a;b.rsc", 260, "rsc", true));
            // cfg + ".rsc" was never created: with the last argument true it is NotFound, and with
            // false the existence check is skipped and it is Ok.
            Assert.Equal(PATH_CHECK_RESULT.NotFound, PH.IsValidFilePath(cfg + ".rsc", 260, "rsc", true));
            Assert.Equal(PATH_CHECK_RESULT.Ok, PH.IsValidFilePath(cfg + ".rsc", 260, "rsc", false));
        }
    }
}
