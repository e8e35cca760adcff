using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The paging zones of a zone block
    /// </summary>
    public class PagingZoneList : ObservableCollection<PagingZone>
    {
    }
}
