using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The parameters of one kind of a block (DSP, ECM, GUI, ...) or of one band, addressed by their parameter index
    /// </summary>
    public class ParameterGroup : ObservableCollection<Parameter>
    {
        internal ParameterGroup(uint parameterGroupID)
        {
            ParameterGroupID = parameterGroupID;
        }

        internal uint ParameterGroupID { get; private set; }

        public new Parameter this[int index]
        {
            get { return GetByIndex(index); }
        }

        /// <summary>
        /// The parameter of that index, or null where the group has none
        /// </summary>
        public Parameter GetByIndex(int index)
        {
            return this.FirstOrDefault(p => p.ParameterIndex == index);
        }
    }
}
