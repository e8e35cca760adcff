using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.General
{
    /// <summary>
    /// Stands in until the views issue: ResourceUsageWindow.xaml(.cs) needs views not built yet. The property window, bound to its view model
    /// by the manager, without its controls. Delete this file when the real window builds.
    /// </summary>
    public class ResourceUsageWindow : PropertyWindow
    {
    }
}
