using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Blocks of the configuration or of a parent block, or a set of blocks to move or delete
    /// </summary>
    public class BlockList : ObservableCollection<Block>
    {
    }
}
