using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Parameter groups of a block that come and go (bands, mixer outputs)
    /// </summary>
    public class ParameterGroupList : ObservableCollection<ParameterGroup>
    {
    }
}
