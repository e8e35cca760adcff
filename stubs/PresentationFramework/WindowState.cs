// Stand-in for WPF's System.Windows.WindowState (PresentationFramework, which Mono lacks): the type
// of the window-state user preferences (Properties.UserPrefs) the view models read and write.
namespace System.Windows
{
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }
}
