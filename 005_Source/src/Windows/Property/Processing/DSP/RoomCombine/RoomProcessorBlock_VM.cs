/*
 * Presents a room processor block and mirrors the model's RoomID and IsActive into the bindable
 * RoomID and InUse properties. Both properties are copied once at construction and then updated by
 * an observer on the model. When the block is deleted, the handler unsubscribes itself and cleans
 * up the room presets of its property view model.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
	public class RoomProcessorBlock_VM : Block_VM
	{
		// Private Constants
		private const int _automixerBlockIndex = 0;
		private const int _mixerBlockIndex = 1;
		private const int _selectorBlockIndex = 2;
		private const int _levelBlockIndex = 3;
		private const int _pagingZoneBlockIndex = 4;

		// Private Members
		private PropertyObserver<BlockRoomProcessor> _observerBlockRoomProcessor;
		private ROOM_ID _roomID;
		private bool _inUse;
		
		#region Constructors
		public RoomProcessorBlock_VM( Block block )
			: base( block, BLOCK_CATEGORY.PAGING_ROOM_COMBINE, BLOCK_TYPE.ROOM_PROCESSOR )
		{
			// Populate Properties From Model
			RoomID = BlockRoomProcessor.RoomID;
			// Both values are copied before the observer is created, so the view shows the model
			// state even if it never changes.
			InUse = BlockRoomProcessor.IsActive;

			_observerBlockRoomProcessor = new PropertyObserver<BlockRoomProcessor>( BlockRoomProcessor )
				.RegisterHandler( n => n.RoomID, n => { RoomID = n.RoomID; } )
				.RegisterHandler( n => n.IsActive, n => { InUse = n.IsActive; } );

			Block.OnObjectDeleted += block_OnObjectDeleted;
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// This handler requires PropertyVM to be a RoomProcessorProperty_VM; with any other type,
		/// the as-cast yields null and the CleanUp call throws.
		/// </summary>
		void block_OnObjectDeleted( object sender )
		{
			Block.OnObjectDeleted -= block_OnObjectDeleted;

			( PropertyVM as RoomProcessorProperty_VM ).RoomPresetsVM.CleanUp();
		}
		#endregion

		#region Accessor Properties
		public BlockRoomProcessor	BlockRoomProcessor		{ get { return _block as BlockRoomProcessor; } }

		public RoomCombineProperty_VM	RoomCombinePropertyVM	{ get; set; }											
		public RoomCombineWorkspace_VM	RoomCombineWorkspaceVM	{ get; set; }
		
		public ROOM_ID	RoomID
		{
			get { return _roomID; }
			// The setter always raises a change notification, even when the value is unchanged.
			set
			{
				_roomID = value;
				RaisePropertyChanged( "RoomID" );
			}
		}
		public bool		InUse
		{
			get { return _inUse; }
			set
			{
				_inUse = value;
				RaisePropertyChanged( "InUse" );
			}
		}
		#endregion
	}
}
