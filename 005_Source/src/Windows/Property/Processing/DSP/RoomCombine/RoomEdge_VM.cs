/*
 * Represents one edge of a workspace room and decides whether that edge's sizing control is
 * enabled. The decision rests on the parent room's size, the rooms adjoining the edge and, when
 * the room is selected, the other selected rooms.
 */
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class RoomEdge_VM : ViewModelBase
    {
        #region CTORS

        public RoomEdge_VM(ROOM_EDGE edge, WorkspaceRoom_VM workspaceRoomVM)
        {
            Edge = edge;
            ParentRoom = workspaceRoomVM;
        }

        #endregion

        #region PROPERTIES

        public void UpdateSizingAvailablity()
        {
	        RaisePropertyChanged("IsSizingEnabled");
        }

        /// <summary>
        /// Growing outward is allowed only when no room adjoins this edge.
        /// </summary>
        public bool CanSizeUp()
		{
			bool rc = false;

			if (AdjacentRooms == ROOM_ID.NONE)
				rc = true;

			return rc;
		}

		/// <summary>
		/// Shrinking is allowed when the room spans more than one room unit along this edge's axis:
		/// width for left and right, height for top and bottom.
		/// </summary>
		public bool CanSizeDown()
		{
			bool rc = false;

			if (Edge == ROOM_EDGE.LEFT ||
				Edge == ROOM_EDGE.RIGHT)
			{
				if (ParentRoom.WidthPixel > RoomCombineUtil.GetRoomUnits_Horz())
				{
					rc = true;
				}
			}
			
			if (Edge == ROOM_EDGE.TOP ||
				Edge == ROOM_EDGE.BOTTOM)
			{
				if (ParentRoom.HeightPixel > RoomCombineUtil.GetRoomUnits_Vert())
				{
					rc = true;
				}
			}

			return rc;
		}


        public ROOM_EDGE Edge { get; private set; }
        public WorkspaceRoom_VM ParentRoom { get; private set; }

		public bool IsSizingEnabled
		{
			get
			{
				bool upEnabled = CanSizeUp();
				bool downEnabled = CanSizeDown();
				bool enabled = upEnabled || downEnabled;

				// For a selected room, the workspace must also allow the other selected rooms to
				// size on this edge. Up is tried first, and down only if up is refused.
				if (enabled && ParentRoom.IsSelected)
				{
					enabled = false;

					if (upEnabled)
						enabled = ParentRoom.RoomCombineWorkspaceVM.CanOtherSelectedRoomsSizeUp(Edge, ParentRoom);

					if (enabled == false && downEnabled)
						enabled = ParentRoom.RoomCombineWorkspaceVM.CanOtherSelectedRoomsSizeDown(Edge, ParentRoom);
				}

				return enabled;
			}
		}
        public ROOM_ID AdjacentRooms
        {
            get { return _adjacentRooms; }
            set
            {
                _adjacentRooms = value;

				RaisePropertyChanged("AdjacentRooms");
				RaisePropertyChanged("IsSizingEnabled");
            }
        }

        #endregion

		#region MEMBERS

        private ROOM_ID _adjacentRooms;

        #endregion


    }
}
