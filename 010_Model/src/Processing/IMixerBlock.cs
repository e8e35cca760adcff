using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block that mixes its inputs into its outputs through a crosspoint per input and output (MixerProperty_VM's model)
    /// </summary>
    public interface IMixerBlock
    {
        /// <summary>
        /// One group per output, in output order: Level (index 0) and Mute (index 1)
        /// </summary>
        ParameterGroupList OutputParameters { get; }

        /// <summary>
        /// The mute of each input, in input order
        /// </summary>
        ObservableCollection<Parameter> InputMuteParameters { get; }

        /// <summary>
        /// A row per output, in output order; in a row a group per input, in input order: Level (index 0), Enable (index 1)
        /// and Priority (index 2) of the crosspoint
        /// </summary>
        ParameterGroupListList CrosspointParameters { get; }

        /// <summary>
        /// The level the other inputs are taken to while a priority crosspoint is active; null where the block has none
        /// </summary>
        Parameter PriorityLevel { get; }

        /// <summary>
        /// The meter of each input place, in input order
        /// </summary>
        IList<Meter> InputMeters { get; }

        /// <summary>
        /// The meter of each output place, in output order
        /// </summary>
        IList<Meter> OutputMeters { get; }
    }
}
