/*
 * Presents a room-combine processor block in the processing workspace and keeps one child room
 * view model for each room in the model's room list. The constructor fills BaseRooms from the
 * model and then subscribes to the model's collection, so rooms added or removed later are
 * mirrored. Each change recomputes the node count behind NodesAndBarsHeight_Pixels. Moving the
 * block also drags the wire endpoints attached to each child room, and the AddRoom command adds a
 * room in the model and then rebuilds its combinations.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.Interfaces;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
	public class RoomCombineBlock_VM : Block_VM
	{
		// Private Member Variables
		private RelayCommand	_addRoomCommand;

		#region Constructors
		public RoomCombineBlock_VM( Block block ) 
			: base( block, Enums.BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Enums.BLOCK_TYPE.ROOM_COMBINE_PROCESSOR )
		{
			// BaseRooms must exist before populateRooms runs, because addBaseRoom and the
			// collection handler both add to it.
			BaseRooms = new ObservableCollection<BaseRoomBlock_VM>();
			populateRooms();
			UpdateRoomCombinations();
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Runs the model's combination rebuild under a busy cursor; it is called after
		/// construction and after each added room.
		/// </summary>
		public void UpdateRoomCombinations()
		{
			PresentationHelper.ShowBusyCursor( () => 
			    {
					BlockRoomCombine.UpdateCombinations(); 
				}
			);
		}

		/// <summary>
		/// The count is one slot before the rooms, each room's own maximum plus one slot per room,
		/// and one slot after. For example, rooms with 4 and 6 nodes give 1 + (4 + 1) + (6 + 1) + 1
		/// = 14; with no rooms it is 2.
		/// </summary>
		public override void UpdateMaxNodeCount()
		{
			var nodeCount = 0;
			
			nodeCount++;
			
			if( BaseRooms != null )
			{
				foreach( var baseRoomBlockVM in BaseRooms )
				{
					nodeCount += baseRoomBlockVM.GetMaxNodeCount();
					nodeCount++;
				}
			}

			nodeCount++;

			_maxNodeCount = nodeCount;

			// Only the height property is notified; bindings on it re-read the new count from
			// _maxNodeCount.
			RaisePropertyChanged( "NodesAndBarsHeight_Pixels" );
		}

		/// <summary>
		/// Shifts every wire endpoint on the room's input and output node groups by the same delta
		/// as the block. Endpoints whose wire is selected are skipped here and left where they are.
		/// </summary>
		public void MoveBaseRoomByDelta( BaseRoomBlock_VM baseRoomBlockVM, double xDelta_PU, double yDelta_PU )
		{
			// Move All Endpoints associated with the input nodegroup
			foreach( NodeGroup_VM nodeGroup_VM in baseRoomBlockVM.Input.NodeGroups )
			{
				foreach( Node_VM node_VM in nodeGroup_VM.Nodes )
				{
					foreach( EndPoint_VM endpoint_VM in node_VM.EndPoints )
					{
						if( !endpoint_VM.ParentWireVM.IsSelected )
						{
							endpoint_VM.MoveEndPointByDelta_FromBlock( xDelta_PU, yDelta_PU );
						}
					}
				}
			}
			// Move All Endpoints associated with the output nodegroup
			foreach( NodeGroup_VM nodeGroup_VM in baseRoomBlockVM.Output.NodeGroups )
			{
				foreach( Node_VM node_VM in nodeGroup_VM.Nodes )
				{
					foreach( EndPoint_VM endpoint_VM in node_VM.EndPoints )
					{
						if( !endpoint_VM.ParentWireVM.IsSelected )
						{
							endpoint_VM.MoveEndPointByDelta_FromBlock( xDelta_PU, yDelta_PU );
						}
					}
				}
			}
		}

		/// <summary>
		/// The base call moves the block itself, then each child room's attached endpoints follow
		/// by the same delta.
		/// </summary>
		public override void MoveItemByDelta( double xDelta_PU, double yDelta_PU )
		{
			base.MoveItemByDelta( xDelta_PU, yDelta_PU );

			foreach( BaseRoomBlock_VM baseRoomBlockVM in BaseRooms )
			{
				MoveBaseRoomByDelta( baseRoomBlockVM, xDelta_PU, yDelta_PU );
			}
		}
		#endregion
		#region Accessor Properties
		public ObservableCollection<BaseRoomBlock_VM>	BaseRooms			{ get; private set; }

		public BlockRoomCombine				BlockRoomCombine	{ get { return _block as BlockRoomCombine; } }

		public ICommand	AddRoom
		{
			// The command is built on first access and reused; canAddRoom reads the model's
			// CanAddRoom each time the command is queried.
			get{ return _addRoomCommand ?? ( _addRoomCommand = new RelayCommand( doAddRoom, canAddRoom ) ); }
		}
		#endregion
		#region Command Methods
		private void doAddRoom()
		{
			try
			{
				// The room is added to the model first, so the combination rebuild sees it; the
				// new room view model arrives through rooms_CollectionChanged.
				PresentationHelper.ShowBusyCursor( () =>
				                                   {
														BlockRoomCombine.AddRoom(); 
														UpdateRoomCombinations();
													} );
			}
			catch( Exception exception )
			{
				// Errors from adding or rebuilding are reported through GH.Oops and do not
				// propagate to the command caller.
				GH.Oops( "ViewModel", "RoomCombineBlock_VM", "doAddRoom", "", exception );
			}
		}

		private bool canAddRoom()
		{
			return BlockRoomCombine.CanAddRoom;
		}
		#endregion
		#region Private Methods
		private void populateRooms()
		{
			foreach( BlockRoom blockRoom in BlockRoomCombine.Rooms )
			{
				addBaseRoom( blockRoom );
			}
			// Existing rooms are wrapped before the handler is attached, so each model room is
			// added to BaseRooms once, either here or through a later Add notification.
			BlockRoomCombine.Rooms.CollectionChanged += rooms_CollectionChanged;

			UpdateMaxNodeCount();
		}

		/// <summary>
		/// Reset clears BaseRooms, Add wraps each new room and Remove drops the matching view
		/// models. Other actions leave BaseRooms as it is, and every action ends with a node-count
		/// refresh.
		/// </summary>
		void rooms_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
		{
			if( e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset )
			{
				BaseRooms.Clear();
			}
			else
			{
				if( e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && e.NewItems != null )
				{
					foreach( BlockRoom blockRoom in e.NewItems )
					{
						addBaseRoom( blockRoom );
					}
				}

				if( e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove && e.OldItems != null )
				{
					// Identify all the removed blocks in the view model
					foreach( BlockRoom blockRoom in e.OldItems )
					{	
						// Find Matching ViewModel
						foreach( BaseRoomBlock_VM baseRoomBlockVM in BaseRooms )
						{
							if( baseRoomBlockVM.IsMatch( blockRoom ) )
							{
								BaseRooms.Remove( baseRoomBlockVM );
								// Leaving the loop right after Remove is required, since
								// continuing a foreach over a collection that has just changed
								// would throw; it also removes only the first match.
								break;
							}
						}				
					}
				}
			}

			UpdateMaxNodeCount();
		}

		/// <summary>
		/// Only view models that the manager returns as BaseRoomBlock_VM are kept; any other result
		/// is dropped without adding anything.
		/// </summary>
		private void addBaseRoom( BlockRoom blockRoom )
		{
			var baseRoomBlockVM = ProcessingVMManager.CreateBlockVM( blockRoom ) as BaseRoomBlock_VM;

			if( baseRoomBlockVM != null )
			{
				// The back-reference is set before the add, so listeners on BaseRooms already see
				// the parent link.
				baseRoomBlockVM.RoomCombineBlockVM = this;
				
				BaseRooms.Add( baseRoomBlockVM );
			}
		}
		#endregion
	}
}
