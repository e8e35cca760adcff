// Stand-in for WPF's System.Windows.Application (PresentationFramework, which Mono lacks), written
// from its callers (the view models through VelveTia's WPFThreadingHelper): Current is the
// application object this AppDomain created. None is created where the view models run without
// their views (the tests), so the callers use the thread's Dispatcher.
using System.Windows.Threading;

namespace System.Windows
{
    public class Application : DispatcherObject
    {
        private static Application _current;

        public Application()
        {
            if (_current != null)
            {
                throw new InvalidOperationException("Only one Application can be created in an AppDomain.");
            }

            _current = this;
        }

        public static Application Current
        {
            get { return _current; }
        }
    }
}
