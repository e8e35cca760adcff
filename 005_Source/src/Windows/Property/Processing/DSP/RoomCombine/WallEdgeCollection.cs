/*
 * Holds wall edge view models keyed by their Edge value, so each edge appears at most once.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class WallEdgeCollection : KeyedCollection<WALL_EDGE, WallEdge_VM>
    {
        protected override WALL_EDGE GetKeyForItem(WallEdge_VM wallEdgeVM)
        {
            return wallEdgeVM.Edge;
        }
    }
}
