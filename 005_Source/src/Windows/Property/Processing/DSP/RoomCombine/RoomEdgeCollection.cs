/*
 * Keys each RoomEdge_VM by its Edge value, so adding a second edge for the same side throws.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class RoomEdgeCollection : KeyedCollection<ROOM_EDGE, RoomEdge_VM>
    {
        protected override ROOM_EDGE GetKeyForItem(RoomEdge_VM roomEdgeVM)
        {
            return roomEdgeVM.Edge;
        }
    }
}
