using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows
{
    /// <summary>
    /// Stands in until the views issue: AboutWindow is written nowhere yet (its view model is AboutWindow_VM). The operation
    /// window, bound to its view model by the manager, without its content. Delete this file when the
    /// real window builds.
    /// </summary>
    public class AboutWindow : OperationWindow
    {
    }
}
