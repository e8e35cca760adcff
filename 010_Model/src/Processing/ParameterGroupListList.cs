using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Rows of parameter groups (a mixer's crosspoints: one row per output, one group per input)
    /// </summary>
    public class ParameterGroupListList : ObservableCollection<ParameterGroupList>
    {
    }
}
