// Stand-in for WPF's System.Windows.Clipboard (PresentationCore, which Mono lacks), written from the
// view models' calls in the tests' paths: the clipboard of this process, which starts empty; the
// view models ask it whether a copy of a format is there to paste.
using System.Collections.Generic;

namespace System.Windows
{
    public static class Clipboard
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public static bool ContainsData(string format)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            lock (_lock)
            {
                return _data.ContainsKey(format);
            }
        }
    }
}
