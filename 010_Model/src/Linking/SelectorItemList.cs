using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The selections of a selector link, in their order
    /// </summary>
    public class SelectorItemList : ObservableCollection<SelectorItem>
    {
    }
}
