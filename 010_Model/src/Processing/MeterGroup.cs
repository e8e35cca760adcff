using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The meters of a block, addressed by their meter index
    /// </summary>
    public class MeterGroup : ObservableCollection<Meter>
    {
        public new Meter this[int index]
        {
            get { return this.FirstOrDefault(m => m.MeterIndex == index); }
        }
    }
}
