using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The input or the output node groups of a block
    /// </summary>
    public class NodeGroupList : ObservableCollection<NodeGroup>
    {
    }
}
