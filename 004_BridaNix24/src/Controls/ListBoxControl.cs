using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class ListBoxControl : ListBox.
    /// </summary>
    public class ListBoxControl : ListBox
    {
    }
}
