using System.Collections.ObjectModel;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// The nodes of a NodeGroup_VM. A type of its own so the Block_VM that listens to the
    /// CollectionChanged of all its node groups can tell which group's nodes changed.
    /// </summary>
    public class NodeCollection_VM : ObservableCollection<Node_VM>
    {
    }
}
