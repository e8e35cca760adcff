using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The state of a paging station: how free the zones of its selected scenario are, and whether it talks or is overridden
    /// </summary>
    [Flags]
    public enum PagingStationStatus
    {
        None = 0,
        Ready = 1,
        Caution = 2,
        Busy = 4,
        Talk = 8,
        Override = 16
    }
}
