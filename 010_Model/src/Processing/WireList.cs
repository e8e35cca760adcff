using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The wires of the configuration, or a set of wires to move or delete
    /// </summary>
    public class WireList : ObservableCollection<Wire>
    {
    }
}
