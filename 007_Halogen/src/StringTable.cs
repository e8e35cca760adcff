using System.Collections;
using System.IO;
using System.Resources;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// The program's string table (Resources/Strings/Strings.resx): Load puts it into SH.Strings, where
    /// SH.Get and the views read it. It reads the embedded resource itself, without ResourceManager (which
    /// reads the assembly's attributes, WPF ones among them), so it loads anywhere.
    /// </summary>
    public static class StringTable
    {
        #region Members

        public const string RESOURCE_NAME = "Elsalix.Rooster.View.Resources.Strings.resources";

        #endregion

        #region Public Methods

        public static void Load()
        {
            // A name that matches no embedded resource gives a null stream, and the ResourceReader
            // then throws.
            using (Stream stream = typeof(StringTable).Assembly.GetManifestResourceStream(RESOURCE_NAME))
            using (ResourceReader strings = new ResourceReader(stream))
            {
                foreach (DictionaryEntry entry in strings)
                {
                    // Keys already in SH.Strings are overwritten; a non-string value throws on the
                    // cast.
                    SH.Strings[(string)entry.Key] = (string)entry.Value;
                }
            }
        }

        #endregion
    }
}
