/*
 * Wraps a room block of the room-combine page as a block view model, mirroring its room and
 * combination IDs and exposing its input node groups. The constructor takes the first two node
 * groups as the automixer and mixer groups and treats the whole group list as the cascade inputs.
 * GetMaxNodeCount sums these into a node total, and UpdateMaxNodeCount hands recalculation to the
 * owning RoomCombineBlockVM. The Delete command removes the room and then has the workspace
 * refresh its edge and wall associations.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using System.Windows;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class BaseRoomBlock_VM : Block_VM
    {
        #region CTORS

        public BaseRoomBlock_VM(Block block)
            : base(block, BLOCK_CATEGORY.PAGING_ROOM_COMBINE, BLOCK_TYPE.BASE_ROOM)
        {
	        // BlockRoom is null when the block is not a BlockRoom; the IDs then keep their
	        // defaults and nothing is observed.
	        if (BlockRoom != null)
	        {
		        RoomID = BlockRoom.RoomID;
		        RoomCombinationID = BlockRoom.RoomCombinationID;

		        _observerBlockRoom = new PropertyObserver<BlockRoom>(BlockRoom)
			        .RegisterHandler(n => n.RoomID, n => RoomID = n.RoomID)
			        .RegisterHandler(n => n.RoomCombinationID, n => RoomCombinationID = n.RoomCombinationID);
	        }

	        // Input must hold at least two node groups: index 0 is the automixer and index 1 the
	        // mixer, and the same collection also serves as CascadeInputs.
	        AutomixerNodeGroupVM = Input.NodeGroups[0];
			MixerNodeGroupVM = Input.NodeGroups[1];
			CascadeInputs = Input.NodeGroups;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The automixer and mixer each add their node count plus one, and one more if they can
        /// still add nodes. The cascade groups count beyond the two fixed groups, plus one if
        /// another can be added. Mix minus adds one. Example: 3 addable automixer nodes give 5,
        /// four groups give 2, 2 fixed mixer nodes give 3, and mix minus gives 1, for a total of
        /// 11.
        /// </summary>
        public int GetMaxNodeCount()
        {
            int count = 0;

            // Automixer
            count += AutomixerNodeGroupVM.Nodes.Count + 1;
            if (AutomixerNodeGroupVM.CanAddNodes)
                ++count;

            // Cascade autos and mics
            count += (CascadeInputs.Count - 2);
            if (CanAddCascadeAutoMixers)
                ++count;

            // Mixer
            count += (MixerNodeGroupVM.Nodes.Count + 1);
            if (MixerNodeGroupVM.CanAddNodes)
                ++count;

            // Mix Minus
            ++count;

            return count;
        }

		/// <summary>
		/// Does nothing until RoomCombineBlockVM has been assigned.
		/// </summary>
		public override void UpdateMaxNodeCount()
		{
			if (RoomCombineBlockVM != null)
				RoomCombineBlockVM.UpdateMaxNodeCount();
		}

        public BlockRoom BlockRoom
        {
            get { return _block as BlockRoom; }
        }
		public RoomCombineBlock_VM RoomCombineBlockVM { get; set; }

        public NodeGroup_VM AutomixerNodeGroupVM { get; private set; }
        public NodeGroup_VM MixerNodeGroupVM { get; private set; }
        public ObservableCollection<NodeGroup_VM> CascadeInputs { get; private set; }
        
        
        public ROOM_ID RoomID
        {
            get { return _roomID; }
            set
            {
                _roomID = value;
                RaisePropertyChanged("RoomID");
            }
        }
        public ROOM_ID RoomCombinationID
        {
            get { return _roomCombinationID; }
            set
            {
                _roomCombinationID = value;
                RaisePropertyChanged("RoomCombinationID");
            }
        }

        public override bool IsBlockInBlock
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region COMMANDS

        public ICommand Delete { get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(doDelete, canDelete)); } }

        private void doDelete()
        {
	        try
	        {
		        // The room is deleted before the workspace recomputes edge and wall associations,
		        // so the refresh sees it gone. Any exception is reported, not rethrown.
		        Elsalix.Rooster.ViewModel.Utility.PresentationHelper.ShowBusyCursor(() =>
		        {
			        BlockRoom.Delete();
			        (RoomCombineBlockVM.PropertyVM as RoomCombineProperty_VM).RoomCombineWorkspaceVM.UpdateRoomEdgeAndWallAssociations();
			        return;
		        });

	        }
	        catch (Exception ex)
	        {
		        VelveTia.Utilities.GH.Oops("Model", "BlockRoom", "Delete", "", ex);
	        }

        }

        private bool canDelete()
        {
            return BlockRoom.CanDeleteRoom;
        }

        #endregion

        #region MEMBERS

        private PropertyObserver<BlockRoom> _observerBlockRoom;

        private ROOM_ID _roomID;
        private ROOM_ID _roomCombinationID;

        private RelayCommand _deleteCommand;

        #endregion
    }
}
