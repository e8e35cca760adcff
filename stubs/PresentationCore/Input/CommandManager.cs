// Stand-in for WPF's System.Windows.Input.CommandManager (PresentationCore, which Mono lacks),
// written from its callers (the view models, MvvmLight's RelayCommand): InvalidateRequerySuggested
// tells every RequerySuggested handler at once that commands may have changed their CanExecute.
namespace System.Windows.Input
{
    public sealed class CommandManager
    {
        private static readonly object _lock = new object();
        private static EventHandler _requerySuggested;

        private CommandManager()
        {
        }

        public static event EventHandler RequerySuggested
        {
            add { lock (_lock) { _requerySuggested += value; } }
            remove { lock (_lock) { _requerySuggested -= value; } }
        }

        public static void InvalidateRequerySuggested()
        {
            EventHandler handlers;
            lock (_lock)
            {
                handlers = _requerySuggested;
            }

            if (handlers != null)
            {
                handlers(null, EventArgs.Empty);
            }
        }
    }
}
