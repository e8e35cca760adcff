/*
 * Two facts about the string table: a format text stored under a key comes back filled with an
 * address, and a key absent from the table comes back as the key itself.
 */
using Elsalix.VelveTia.Utilities;
using Xunit;

namespace Program.Tests
{
    public class StringTableTests
    {
        [Fact]
        public void FormatStringFromTableIsFilled()
        {
            SH.Strings["String.Test.DeviceAtIPNotFound_Prompt"] = "No device found at {0}";

            Assert.Equal("No device found at 169.254.1.2", SH.Format(SH.Get("String.Test.DeviceAtIPNotFound_Prompt"), "169.254.1.2"));
        }

        [Fact]
        public void MissingKeyGivesTheKey()
        {
            Assert.Equal("String.Test.NotInTable", SH.Get("String.Test.NotInTable"));
        }
    }
}
