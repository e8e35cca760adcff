// Stand-in for WPF's System.Windows.Clipboard (PresentationCore, which Mono lacks), written from the
// view models' calls in the tests' paths: the clipboard of this process, which starts empty; the
// view models put a copy of a format there and take it back to paste. A stream put there comes back
// as a new stream of the same bytes, read from the start, as the system clipboard gives it.
using System.Collections.Generic;
using System.IO;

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

        public static void Clear()
        {
            lock (_lock)
            {
                _data.Clear();
            }
        }

        public static void SetData(string format, object data)
        {
            MemoryStream stream = data as MemoryStream;
            lock (_lock)
            {
                _data[format] = stream != null ? stream.ToArray() : data;
            }
        }

        public static object GetData(string format)
        {
            object data;
            lock (_lock)
            {
                if (!_data.TryGetValue(format, out data))
                {
                    return null;
                }
            }
            byte[] bytes = data as byte[];
            return bytes != null ? new MemoryStream(bytes) : data;
        }
    }
}
