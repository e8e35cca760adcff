using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Rows of parameter groups (a mixer's crosspoints: one row per input, one group per output)
    /// </summary>
    public class ParameterGroupListList : ObservableCollection<ParameterGroupList>
    {
    }
}
