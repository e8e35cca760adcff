using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The ends of wires on a node, or a set of ends to move
    /// </summary>
    public class EndPointList : ObservableCollection<EndPoint>
    {
    }
}
