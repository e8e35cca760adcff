// Stand-in for WPF's System.Windows.Input.CommandManager (PresentationCore, which Mono lacks),
// written from its callers (the view models, MvvmLight's RelayCommand): InvalidateRequerySuggested
// tells every RequerySuggested handler at once that commands may have changed their CanExecute.
namespace System.Windows.Input
{
    public sealed class CommandManager
    {
        private CommandManager()
        {
        }

        public static event EventHandler RequerySuggested;

        public static void InvalidateRequerySuggested()
        {
            EventHandler handlers = RequerySuggested;
            if (handlers != null)
            {
                handlers(null, EventArgs.Empty);
            }
        }
    }
}
