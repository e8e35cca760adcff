using System;
using System.IO;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// A new HAL1 configuration saved in a directory of its own, for the test classes that build on it and reopen it
    /// </summary>
    public abstract class ConfigTests : IDisposable
    {
        protected const uint HAL1 = 301;
        /// <summary>
        /// Each test gets its own directory, because xUnit builds a new instance per test, so saved
        /// files never clash.
        /// </summary>
        protected readonly string _dir = Path.Combine(Path.GetTempPath(), "ConfigTests." + Guid.NewGuid().ToString("N"));
        protected readonly ConfigManager _cm = new ConfigManager();

        protected ConfigTests()
        {
            Directory.CreateDirectory(_dir);
            _cm.New(HAL1);
            _cm.SaveAs(Path.Combine(_dir, "config.cfg"), true);
        }

        public void Dispose()
        {
            _cm.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Saves first, so the reopened manager reads the current state. It must open without
        /// errors, and the caller disposes it.
        /// </summary>
        protected ConfigManager Reopen()
        {
            _cm.Save();
            ConfigManager reopened = new ConfigManager();
            Assert.Equal(ConfigFileReturn.NoErrors, reopened.Open(_cm.Filename, false));
            return reopened;
        }

        protected Block Place(uint blockTypeID, double x, double y)
        {
            return Block.CreateBlock(_cm, blockTypeID, x, y, "", 10);
        }
    }
}
