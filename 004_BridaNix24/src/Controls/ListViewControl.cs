using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class ListViewControl : ListView.
    /// </summary>
    public class ListViewControl : ListView
    {
    }
}
