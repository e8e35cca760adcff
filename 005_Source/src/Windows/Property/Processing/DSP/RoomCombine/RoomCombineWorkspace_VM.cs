/*
 * Maintains the editable room-combine layout. It mirrors the block model's rooms and walls as
 * workspace items, derives link segments between rooms that touch, fits each wall over the
 * segments it spans, and handles moving, sizing, removing and palette drops. WorkspaceItems is one
 * shared list whose order matters: new rooms go to the front, walls go just before the first
 * segment, and segments stay at the tail so they can be cleared by trimming from the end. After a
 * structural change, UpdateRoomEdgeAndWallAssociations runs the adjacency, segment, wall and
 * sizing passes in that order, and each pass feeds the next. Drags are split into delta calls,
 * which only move view-model pixels, and a completion call, which pushes positions to the model
 * and rebuilds the associations.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Elsalix.VelveTia.Utilities;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

#endregion // Using Directives

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
	public class RoomCombineWorkspace_VM : GalaSoft.MvvmLight.ViewModelBase, IDropTarget
	{
		#region Constructor

		/// <summary>
		/// The block view model is assigned first because populateRoomsAndWalls reads its
		/// BlockRoomCombine. Both collections are created before that call because addRoom and
		/// addWall insert into them. IsRemoveEnabled starts false, and onSelectionsChanged
		/// recomputes it on every selection change.
		/// </summary>
		public RoomCombineWorkspace_VM(RoomCombineBlock_VM roomCombineBlockVM)
		{
			this.RoomCombineBlockVM = roomCombineBlockVM;

			WorkspaceItems = new ObservableCollection<WorkspaceItem_VM>();
			MiniRooms = new ObservableCollection<MiniRoom_VM>();

			// This will populateRooms() and populateWalls() and also listen for subsequent changes.
			populateRoomsAndWalls();

			RoomDropTargetVM = new RoomDropTarget_VM();

			// Create the initial selection manager (will change based on preset the user loads 
			//	with respect to ROOM, LINK and GLOBAL modes.)
			SelectionManager = new RoomCombineSelectionManager();
			// Every change to the selection goes through onSelectionsChanged, which refreshes the
			// remove command state and each room's sizing limits.
			SelectionManager.CurrentSelection.CollectionChanged += new NotifyCollectionChangedEventHandler(onSelectionsChanged);

			IsRemoveEnabled = false;
			WorkspaceMoveInProgress = false;
		}

		#endregion // Constructor

		#region Properties

		public RoomCombineBlock_VM RoomCombineBlockVM { get; set; }

		/// <summary>
		/// One ordered list holds rooms, walls and link segments. The shown add methods keep
		/// segments at the tail, and removeAllSegments relies on that when it trims from the end.
		/// </summary>
		public ObservableCollection<WorkspaceItem_VM> WorkspaceItems { get; private set; }
		/// <summary>
		/// Holds one mini room per room added through addRoom. They all share the offsets that
		/// updateMiniRoomOffsets computes from the smallest room position.
		/// </summary>
		public ObservableCollection<MiniRoom_VM> MiniRooms { get; private set; }
		
		public RoomDropTarget_VM RoomDropTargetVM { get; set; }

		public RoomCombineSelectionManager SelectionManager { get; set; }

		/// <summary>
		/// This is true only between the first MoveSelectedItemsByDelta call and
		/// MoveSelectedItemsCompleted. It raises no change notification, so readers see it only
		/// when they query it.
		/// </summary>
		public bool WorkspaceMoveInProgress { get; set; }

		/// <summary>
		/// Besides notifying bindings, the setter asks WPF's CommandManager, on the UI thread, to
		/// re-query CanExecute, so the RemoveItemsFromLayout command's enabled state follows the
		/// selection.
		/// </summary>
		public bool IsRemoveEnabled
		{
			get { return _isRemoveEnabled; }
			set
			{
				_isRemoveEnabled = value;
				RaisePropertyChanged("IsRemoveEnabled");
				WPFThreadingHelper.InvokeIfRequired(
					() => CommandManager.InvalidateRequerySuggested());
			}
		}

		public bool IsRoomDragInProgress
		{
			get { return _isRoomDragInProgress; }
			set
			{
				_isRoomDragInProgress = value;
				RaisePropertyChanged("IsRoomDragInProgress");
			}
		}

		public bool IsWallDragInProgress
		{
			get { return _isWallDragInProgress; }
			set
			{
				_isWallDragInProgress = value;
				RaisePropertyChanged("IsWallDragInProgress");
			}
		}

		/// <summary>
		/// Both names are raised because IsLayoutNOTLocked is derived from the same field and has
		/// no setter of its own to notify.
		/// </summary>
		public bool IsLayoutLocked
		{
			get { return _isLayoutLocked; }
			set
			{
				_isLayoutLocked = value;
				RaisePropertyChanged("IsLayoutLocked");
				// The following property is a convenience-property used primarily by the 
				//	add-ROOM/WALL buttons.  If I don't mix in the Inverse in the converter, 
				//	then I'll need these!
				RaisePropertyChanged("IsLayoutNOTLocked");
			}
		}

		// Read-only convenience property.
		public bool IsLayoutNOTLocked { get { return !_isLayoutLocked; } }

		#endregion // Properties

		#region Public Functions

		/// <summary>
		/// Rooms are taken out of the view directly through removeRoom. Walls are deleted in the
		/// block model and are not removed from WorkspaceItems here. Items of any other type, such
		/// as segments, are ignored.
		/// </summary>
		public void RemoveItemFromLayout(WorkspaceItem_VM workspaceItemVM)
		{
			if (workspaceItemVM is WorkspaceRoom_VM)
			{
				removeRoom((workspaceItemVM as WorkspaceRoom_VM).BlockRoom);
			}
			else if (workspaceItemVM is WorkspaceWall_VM)
			{
				BlockWall blockWall = (workspaceItemVM as WorkspaceWall_VM).BlockWall;
				// The loop only confirms that the wall is still shown in the workspace. The break
				// makes Delete run once even if several wall items match.
				foreach (WorkspaceItem_VM item in WorkspaceItems)
				{
					if ((item is WorkspaceWall_VM) && (item as WorkspaceWall_VM).IsMatch(blockWall))
					{
						blockWall.Delete();
						break;
					}
				}
			}
		}

		public void RemoveSelectedItemsFromLayout()
		{
			// The selection is copied first because removeRoom calls RemoveFromSelection, which
			// would change CurrentSelection while the loop was still walking it.
			WorkspaceItem_VM[] selection = new WorkspaceItem_VM[SelectionManager.CurrentSelection.Count];
			SelectionManager.CurrentSelection.CopyTo(selection, 0);

			foreach (WorkspaceItem_VM item in selection)
			{
				RemoveItemFromLayout(item);
			}

			// Room combinations are recomputed once, after all removals, rather than once for each
			// item.
			RoomCombineBlockVM.UpdateRoomCombinations();
		}

		/// <summary>
		/// The order is required. Segments are built from the AdjacentRooms masks set by the first
		/// pass, walls are matched against those new segments, and wall sizing status depends on
		/// the segments each wall was given.
		/// </summary>
		public void UpdateRoomEdgeAndWallAssociations()
		{
			updateAllRoomEdges_Adjacent();
			updateAllSegments();
			updateAllExistingWallAssociations();
			updateAllWallSizingStatus();
		}

		/// <summary>
		/// This may be called many times during one drag. Each axis is snapped to whole room units
		/// and validated on its own, so a diagonal drag can move along one axis while the other is
		/// blocked.
		/// </summary>
		public void MoveSelectedItemsByDelta(double xDelta, double yDelta)
		{
			// Set the flag so the sibling update functions are not triggered.
			WorkspaceMoveInProgress = true;

			// A delta is ignored unless it is larger than one unit, and it is truncated toward
			// zero. With a unit of 100, a delta of 247 gives 200, a delta of -247 gives -200, and
			// a delta of exactly 100 gives 0.
			double xMovement = Math.Abs(xDelta) > _xRoomUnits ? _xRoomUnits * (int)(xDelta / _xRoomUnits) : 0;
			double yMovement = Math.Abs(yDelta) > _yRoomUnits ? _yRoomUnits * (int)(yDelta / _yRoomUnits) : 0;

			// See if this move operation can happen.
			if ((xMovement != 0) && isValidMoveOperation(true, xMovement))
			{
				// Move my position.
				foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
				{
					item.XPixelPos += xMovement;
				}

				// The flag is not reset here. It stays set across later delta calls until
				// MoveSelectedItemsCompleted, so the final model update covers the whole drag.
				_itemsMovedX = true;
			}

			if ((yMovement != 0) && isValidMoveOperation(false, yMovement))
			{
				// Move my position.
				foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
				{
					item.YPixelPos += yMovement;
				}

				_itemsMovedY = true;
			}

			// The mini-room offsets follow the smallest room position, so they are recomputed
			// whenever any move has happened during this drag.
			if (_itemsMovedX || _itemsMovedY)
			{
				updateMiniRoomOffsets();
			}
		}

		/// <summary>
		/// Only the axes that actually moved are written to the model. Associations are rebuilt
		/// once, at the end of the drag, not on every delta.
		/// </summary>
		public void MoveSelectedItemsCompleted()
		{
			WorkspaceMoveInProgress = false;

			// Send the final updates to the model.
			if (_itemsMovedX || _itemsMovedY)
			{
				// This walks the selection as it stands at completion, so items selected during
				// the drag but never moved also send their current positions.
				foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
				{
					if (_itemsMovedX)
					{
						item.SendXPixelPosToModel();
					}

					if (_itemsMovedY)
					{
						item.SendYPixelPosToModel();
					}
				}

				UpdateRoomEdgeAndWallAssociations();
			}

			// Reset the movement flags.
			_itemsMovedX = false;
			_itemsMovedY = false;
		}

		/// <summary>
		/// Only the axis that belongs to the dragged edge is snapped to room units; the other
		/// movement stays 0. isValidRoomSizeOperation then rejects a zero step or any result that
		/// overlaps another room.
		/// </summary>
		public void SizeSelectedRoomsByDelta(ROOM_EDGE edge, double xDelta, double yDelta)
		{
			bool isResizeSuccessful = false;
			double xMovement = 0;
			double yMovement = 0;

			if ((edge == ROOM_EDGE.LEFT) || (edge == ROOM_EDGE.RIGHT))
			{
				xMovement = Math.Abs(xDelta) > _xRoomUnits ? _xRoomUnits * (int)(xDelta / _xRoomUnits) : 0;
			}
			else
			{
				yMovement = Math.Abs(yDelta) > _yRoomUnits ? _yRoomUnits * (int)(yDelta / _yRoomUnits) : 0;
			}

			// See if this operation can happen.
			if (isValidRoomSizeOperation(edge, xMovement, yMovement))
			{
				// Perform the operation.
				foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
				{
					if (item is WorkspaceRoom_VM)
					{
						// For the left and top edges, the position moves and the size shrinks by
						// the same amount, so the opposite edge stays fixed. For example, X 100
						// with width 199 and a movement of 100 gives X 200 with width 99.
						if (edge == ROOM_EDGE.LEFT)
						{
							item.XPixelPos += xMovement;
							item.WidthPixel -= xMovement;
						}
						else if (edge == ROOM_EDGE.TOP)
						{
							item.YPixelPos += yMovement;
							item.HeightPixel -= yMovement;
						}
						else if (edge == ROOM_EDGE.RIGHT)
						{
							item.WidthPixel += xMovement;
						}
						else if (edge == ROOM_EDGE.BOTTOM)
						{
							item.HeightPixel += yMovement;
						}
					}

					// This is set for any item in a validated selection, so updateMiniRoomOffsets
					// runs only when at least one item was selected.
					isResizeSuccessful = true;
				}
			}

			if (isResizeSuccessful)
			{
				updateMiniRoomOffsets();
			}
		}

		public void SizeSelectedRoomsCompleted()
		{
			UpdateRoomEdgeAndWallAssociations();
		}

		/// <summary>
		/// A wall grows or shrinks by exactly one whole segment per call. The wall edge supplies
		/// the next segment it could take in (IncreaseSizeSegment) or give up
		/// (DecreaseSizeSegment). The drag must exceed that segment's width or height before
		/// anything changes.
		/// </summary>
		public void SizeWallByDelta(WorkspaceWall_VM workspaceWallVM, WallEdge_VM wallEdgeVM, double xDelta, double yDelta)
		{
			// Select this wall to show that it's being sized.
			SelectionManager.SelectItem(workspaceWallVM);

			// Check the directionality and take the appropriate action.
			if (wallEdgeVM.Edge == WALL_EDGE.LEFT)
			{
				if (xDelta > 0)
				{
					if (wallEdgeVM.DecreaseSizeSegment != null)
					{
						// This is the threshold step. With a segment width of 99, a drag of 99
						// does nothing, while a drag of 100 removes the segment.
						if (Math.Abs(xDelta) > wallEdgeVM.DecreaseSizeSegment.ItemSize.Width)
						{
							// The extra pixel covers the one-pixel gap between neighbouring
							// segments, which matches the one pixel per segment that
							// calculateWallDimensions adds.
							workspaceWallVM.XPixelPos += wallEdgeVM.DecreaseSizeSegment.ItemSize.Width + 1;
							workspaceWallVM.WidthPixel -= wallEdgeVM.DecreaseSizeSegment.ItemSize.Width + 1;
							workspaceWallVM.RecalculateCombinedRoomsLessTheSpecifiedSegment(wallEdgeVM.DecreaseSizeSegment);
							// The released segment's link to this wall is cleared, and the edge
							// then recomputes which segments it can offer next.
							wallEdgeVM.DecreaseSizeSegment.AssociatedWallVM = null;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
				else if (xDelta < 0)
				{
					if (wallEdgeVM.IncreaseSizeSegment != null)
					{
						if (Math.Abs(xDelta) > wallEdgeVM.IncreaseSizeSegment.ItemSize.Width)
						{
							// Dragging the left edge leftward takes in the segment on that side,
							// so the position moves left by the same amount that the width grows.
							workspaceWallVM.XPixelPos -= wallEdgeVM.IncreaseSizeSegment.ItemSize.Width + 1;
							workspaceWallVM.WidthPixel += wallEdgeVM.IncreaseSizeSegment.ItemSize.Width + 1;
							workspaceWallVM.RecalculateCombinedRoomsAddingTheSpecifiedSegment(wallEdgeVM.IncreaseSizeSegment);
							wallEdgeVM.IncreaseSizeSegment.AssociatedWallVM = workspaceWallVM;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
			}
			else if (wallEdgeVM.Edge == WALL_EDGE.TOP)
			{
				if (yDelta > 0)
				{
					// REDUCE WALL SIZE.
					if (wallEdgeVM.DecreaseSizeSegment != null)
					{
						if (Math.Abs(yDelta) > wallEdgeVM.DecreaseSizeSegment.ItemSize.Height)
						{
							workspaceWallVM.YPixelPos += wallEdgeVM.DecreaseSizeSegment.ItemSize.Height + 1;
							workspaceWallVM.HeightPixel -= wallEdgeVM.DecreaseSizeSegment.ItemSize.Height + 1;
							workspaceWallVM.RecalculateCombinedRoomsLessTheSpecifiedSegment(wallEdgeVM.DecreaseSizeSegment);
							wallEdgeVM.DecreaseSizeSegment.AssociatedWallVM = null;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
				else if (yDelta < 0)
				{
					// EXPAND WALL SIZE.
					if (wallEdgeVM.IncreaseSizeSegment != null)
					{
						if (Math.Abs(yDelta) > wallEdgeVM.IncreaseSizeSegment.ItemSize.Height)
						{
							workspaceWallVM.YPixelPos -= wallEdgeVM.IncreaseSizeSegment.ItemSize.Height + 1;
							workspaceWallVM.HeightPixel += wallEdgeVM.IncreaseSizeSegment.ItemSize.Height + 1;
							workspaceWallVM.RecalculateCombinedRoomsAddingTheSpecifiedSegment(wallEdgeVM.IncreaseSizeSegment);
							wallEdgeVM.IncreaseSizeSegment.AssociatedWallVM = workspaceWallVM;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
			}
			else if (wallEdgeVM.Edge == WALL_EDGE.RIGHT)
			{
				// On the right and bottom edges, only the size changes, because the wall's left or
				// top end stays put.
				if (xDelta > 0)
				{
					if (wallEdgeVM.IncreaseSizeSegment != null)
					{
						if (Math.Abs(xDelta) > wallEdgeVM.IncreaseSizeSegment.ItemSize.Width)
						{
							workspaceWallVM.WidthPixel += wallEdgeVM.IncreaseSizeSegment.ItemSize.Width + 1;
							workspaceWallVM.RecalculateCombinedRoomsAddingTheSpecifiedSegment(wallEdgeVM.IncreaseSizeSegment);
							wallEdgeVM.IncreaseSizeSegment.AssociatedWallVM = workspaceWallVM;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
				else if (xDelta < 0)
				{
					if (wallEdgeVM.DecreaseSizeSegment != null)
					{
						if (Math.Abs(xDelta) > wallEdgeVM.DecreaseSizeSegment.ItemSize.Width)
						{
							workspaceWallVM.WidthPixel -= wallEdgeVM.DecreaseSizeSegment.ItemSize.Width + 1;
							workspaceWallVM.RecalculateCombinedRoomsLessTheSpecifiedSegment(wallEdgeVM.DecreaseSizeSegment);
							wallEdgeVM.DecreaseSizeSegment.AssociatedWallVM = null;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
			}
			else if (wallEdgeVM.Edge == WALL_EDGE.BOTTOM)
			{
				if (yDelta > 0)
				{
					if (wallEdgeVM.IncreaseSizeSegment != null)
					{
						if (Math.Abs(yDelta) > wallEdgeVM.IncreaseSizeSegment.ItemSize.Height)
						{
							workspaceWallVM.HeightPixel += wallEdgeVM.IncreaseSizeSegment.ItemSize.Height + 1;
							workspaceWallVM.RecalculateCombinedRoomsAddingTheSpecifiedSegment(wallEdgeVM.IncreaseSizeSegment);
							wallEdgeVM.IncreaseSizeSegment.AssociatedWallVM = workspaceWallVM;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
				else if (yDelta < 0)
				{
					if (wallEdgeVM.DecreaseSizeSegment != null)
					{
						if (Math.Abs(yDelta) > wallEdgeVM.DecreaseSizeSegment.ItemSize.Height)
						{
							workspaceWallVM.HeightPixel -= wallEdgeVM.DecreaseSizeSegment.ItemSize.Height + 1;
							workspaceWallVM.RecalculateCombinedRoomsLessTheSpecifiedSegment(wallEdgeVM.DecreaseSizeSegment);
							wallEdgeVM.DecreaseSizeSegment.AssociatedWallVM = null;
							wallEdgeVM.UpdateSizingStatus();
						}
					}
				}
			}
		}

		/// <summary>
		/// The wall's segments have changed, so associations are rebuilt before the room
		/// combinations are refreshed from them.
		/// </summary>
		public void SizeWallCompleted()
		{
			UpdateRoomEdgeAndWallAssociations();

			RoomCombineBlockVM.UpdateRoomCombinations();
		}

		/// <summary>
		/// This returns true when every selected room except the given one can grow on that edge.
		/// It also returns true when no other room is selected. Non-room items are skipped, and the
		/// room to ignore is matched by its BlockRoom.
		/// </summary>
		public bool CanOtherSelectedRoomsSizeUp(ROOM_EDGE edge, WorkspaceRoom_VM ignoreRoomVM)
		{
			bool retVal = true;
			WorkspaceRoom_VM roomVM;

			foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
			{
				if (item is WorkspaceRoom_VM)
				{
					roomVM = item as WorkspaceRoom_VM;
					if (!roomVM.IsMatch(ignoreRoomVM.BlockRoom) && !roomVM.Edges[edge].CanSizeUp())
					{
						retVal = false;
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// This mirrors CanOtherSelectedRoomsSizeUp, but it checks CanSizeDown on each of the other
		/// selected rooms.
		/// </summary>
		public bool CanOtherSelectedRoomsSizeDown(ROOM_EDGE edge, WorkspaceRoom_VM ignoreRoomVM)
		{
			bool retVal = true;
			WorkspaceRoom_VM roomVM;

			foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
			{
				if (item is WorkspaceRoom_VM)
				{
					roomVM = item as WorkspaceRoom_VM;
					if (!roomVM.IsMatch(ignoreRoomVM.BlockRoom) && !roomVM.Edges[edge].CanSizeDown())
					{
						retVal = false;
						break;
					}
				}
			}

			return retVal;
		}

		#endregion // Public Functions

		#region Private Functions

		#region Listen For Changes

		/// <summary>
		/// This keeps the workspace in step with the model's room list. Reset clears every room
		/// view, while Add and Remove act on each listed item. Other actions, such as Replace or
		/// Move, are ignored.
		/// </summary>
		private void rooms_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				removeAllRooms();
			}

			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				if (e.NewItems != null)
				{
					foreach (BlockRoom item in e.NewItems)
					{
						addRoom(item);
					}
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				if (e.OldItems != null)
				{
					foreach (BlockRoom item in e.OldItems)
					{
						removeRoom(item);
					}
				}
			}
		}

		/// <summary>
		/// This handles the model's wall list in the same way as the room handler, and it also
		/// ignores actions other than Reset, Add and Remove.
		/// </summary>
		private void walls_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				removeAllWalls();
			}

			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				if (e.NewItems != null)
				{
					foreach (BlockWall item in e.NewItems)
					{
						addWall(item);
					}
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				if (e.OldItems != null)
				{
					foreach (BlockWall item in e.OldItems)
					{
						removeWall(item);
					}
				}
			}
		}

		/// <summary>
		/// Room sizing limits depend on which other rooms are selected (see
		/// CanOtherSelectedRoomsSizeUp), so every room refreshes its availability whenever the
		/// selection changes.
		/// </summary>
		private void onSelectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			WPFThreadingHelper.InvokeIfRequired(() => updateCommandAvailability());

			// Update adjacent rooms so that sizing knows how far they can be sized.
			foreach (WorkspaceItem_VM item in this.WorkspaceItems)
			{
				if (item is WorkspaceRoom_VM)
				{
					(item as WorkspaceRoom_VM).UpdateSizingAvailablity();
				}
			}
		}

		#endregion // Listen For Changes

		#region Commands

		#region Remove Items From Layout Command

		/// <summary>
		/// The command is created lazily on first access and then reused. WPF re-evaluates its
		/// CanExecute when the IsRemoveEnabled setter invalidates the requery.
		/// </summary>
		public ICommand RemoveItemsFromLayout
		{
			get
			{
				if (_removeItemsFromLayoutCommand == null)
				{
					_removeItemsFromLayoutCommand =
						new RelayCommand(() => doRemoveItemsFromLayout(),
										 () => canRemoveItemsFromLayout());
				}

				return _removeItemsFromLayoutCommand;
			}
		}

		private void doRemoveItemsFromLayout()
		{
			RemoveSelectedItemsFromLayout();
		}

		/// <summary>
		/// Removal needs a non-empty selection and an unlocked layout.
		/// </summary>
		private bool canRemoveItemsFromLayout()
		{
			return (SelectionManager.CurrentSelection.Count > 0) && !IsLayoutLocked;
		}

		#endregion // Remove Items From Layout Command

		#region Select All Command

		public ICommand SelectAll
		{
		    get
			{
				if (_selectAllItems == null)
				{
					_selectAllItems =
						new RelayCommand(() => doSelectAll());
				}

				return _selectAllItems;
			}
		}

		/// <summary>
		/// Every entry in WorkspaceItems is added after clearing, so walls and link segments are
		/// selected along with rooms.
		/// </summary>
		private void doSelectAll()
		{
			SelectionManager.DeselectAll();
			foreach (WorkspaceItem_VM item in this.WorkspaceItems)
			{
				SelectionManager.AddToSelection(item);
			}
		}

		#endregion // Select All Command

		#endregion // Commands

		#region Item Table Operations

		/// <summary>
		/// Rooms are loaded before walls because each addWall rebuilds the associations. A wall is
		/// kept only if segments derived from rooms already in the list match it, and otherwise it
		/// is removed. Each handler is attached after its initial loop, so existing items are not
		/// added twice.
		/// </summary>
		private void populateRoomsAndWalls()
		{
			// Create the initial list.
			foreach (BlockRoom item in this.RoomCombineBlockVM.BlockRoomCombine.Rooms)
			{
				addRoom(item);
			}

			// Now see about any subsequent changes.
			this.RoomCombineBlockVM.BlockRoomCombine.Rooms.CollectionChanged += new NotifyCollectionChangedEventHandler(rooms_CollectionChanged);

			// Create the initial list.
			foreach (BlockWall blockWall in this.RoomCombineBlockVM.BlockRoomCombine.Walls)
			{
				addWall(blockWall);
			}

			// Now see about any subsequent changes.
			this.RoomCombineBlockVM.BlockRoomCombine.Walls.CollectionChanged += new NotifyCollectionChangedEventHandler(walls_CollectionChanged);
		}

		/// <summary>
		/// Only model rooms flagged as in the layout get a workspace view. Others are skipped until
		/// they arrive through a later Add.
		/// </summary>
		private void addRoom(BlockRoom blockRoom)
		{
			if (blockRoom.IsInLayout)
			{
				WorkspaceRoom_VM workspaceRoomVM = new WorkspaceRoom_VM(blockRoom, this);
				addRoom(workspaceRoomVM);
			}
		}

		/// <summary>
		/// This overload is also used for palette drops, where the caller has already set the
		/// position, size and IsInLayout.
		/// </summary>
		private void addRoom(WorkspaceRoom_VM workspaceRoomVM)
		{
			if (workspaceRoomVM.IsInLayout)
			{
				// Inserting at the front keeps rooms ahead of the segments at the tail.
				WorkspaceItems.Insert(0, workspaceRoomVM);

				// Update all room edge adjacency and segment information.
				UpdateRoomEdgeAndWallAssociations();

				MiniRoom_VM miniRoom = new MiniRoom_VM(workspaceRoomVM.BlockRoom);
				MiniRooms.Add(miniRoom);
				updateMiniRoomOffsets();
			}
		}

		/// <summary>
		/// The room is matched by its BlockRoom. Each loop stops right after its Remove, because
		/// going on with a foreach after its collection changed would throw. If no room matches,
		/// the associations and offsets are still recomputed.
		/// </summary>
		private void removeRoom(BlockRoom blockRoom)
		{
			// Remove the room from the layout.
			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if ((item is WorkspaceRoom_VM) && (item as WorkspaceRoom_VM).IsMatch(blockRoom))
				{
					(item as WorkspaceRoom_VM).IsInLayout = false;
					WorkspaceItems.Remove(item);
					SelectionManager.RemoveFromSelection(item);
					break;
				}
			}

			// Update all room edge adjacency and segment information.
			UpdateRoomEdgeAndWallAssociations();

			// Remove the room from the mini-room view.
			foreach (MiniRoom_VM mirniRoom in MiniRooms)
			{
				if (mirniRoom.IsMatch(blockRoom))
				{
					MiniRooms.Remove(mirniRoom);
					break;
				}
			}
			updateMiniRoomOffsets();
		}

		private void removeAllRooms()
		{
			// ToList takes a snapshot, so items can be removed while iterating. Walls stay in the
			// list, although the rebuild that follows can remove walls left with no segments.
			foreach (WorkspaceItem_VM item in WorkspaceItems.ToList())
			{
				if (item is WorkspaceRoom_VM)
				{
					WorkspaceItems.Remove(item);
					SelectionManager.RemoveFromSelection(item);
				}
			}

			UpdateRoomEdgeAndWallAssociations();

			foreach (MiniRoom_VM miniRoom in MiniRooms.ToList())
			{
				MiniRooms.Remove(miniRoom);
			}
		}

		/// <summary>
		/// The new wall is inserted at the index of the first segment, or at the end when there are
		/// no segments, so segments stay at the tail. The rebuild that follows sizes the wall from
		/// its matching segments or removes it.
		/// </summary>
		private void addWall(BlockWall blockWall)
		{
			WorkspaceWall_VM workspaceWallVM = new WorkspaceWall_VM(blockWall, this);

			// Add this wall to the collection before any segments.
			int index = 0;
			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceSegment_VM)
				{
					break;
				}

				index++;
			}
			WorkspaceItems.Insert(index, workspaceWallVM);
			
			// Update all room edge adjacency and segment information.
			UpdateRoomEdgeAndWallAssociations();
		}

		/// <summary>
		/// The wall is matched by its BlockWall, and only the first match is removed, with an
		/// immediate break for the same enumeration reason as in removeRoom.
		/// </summary>
		private void removeWall(BlockWall blockWall)
		{
			WorkspaceWall_VM workspaceWallVM;
			// Find the associated WallVM and remove it.
			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceWall_VM)
				{
					workspaceWallVM = item as WorkspaceWall_VM;
					if (workspaceWallVM.IsMatch(blockWall))
					{
						WorkspaceItems.Remove(item);
						break;
					}
				}
			}

			// Update all room edge adjacency and segment information.
			UpdateRoomEdgeAndWallAssociations();
		}

		private void removeAllWalls()
		{
			foreach (WorkspaceItem_VM item in WorkspaceItems.ToList())
			{
				if (item is WorkspaceWall_VM)
				{
					WorkspaceItems.Remove(item);
					SelectionManager.RemoveFromSelection(item);
				}
			}

			UpdateRoomEdgeAndWallAssociations();
		}

		/// <summary>
		/// The same pair of touching rooms is found from both rooms' edges, for example A's right
		/// edge and B's left edge. Both produce the same combined ROOM_ID mask, so the first one
		/// found is kept and later duplicates are dropped.
		/// </summary>
		private void addSegment(SEGMENT_ORIENTATION orientation, Rect segmentLocation, ROOM_ID combinableRooms)
		{
			// See if we already have one just like it.
			bool isMatch = false;
			foreach (WorkspaceItem_VM existingItem in WorkspaceItems)
			{
				if (existingItem is WorkspaceSegment_VM)
				{
					if ((existingItem as WorkspaceSegment_VM).CombinableRooms == combinableRooms)
					{
						isMatch = true;
						break;
					}
				}
			}

			// If not, add it in now.
			if (!isMatch)
			{
				// Appending keeps new segments at the tail.
				WorkspaceItems.Add(new WorkspaceSegment_VM(orientation, combinableRooms, segmentLocation, this));
			}
		}

		private void removeAllSegments()
		{
			// Walking backward from the end and stopping at the first item that is not a segment
			// removes exactly the tail block of segments. CleanUp runs on each one before it is
			// removed.
			for (int i = WorkspaceItems.Count - 1; i >= 0; i--)
			{
				if (!(WorkspaceItems[i] is WorkspaceSegment_VM))
				{
					break;
				}

				(WorkspaceItems[i] as WorkspaceSegment_VM).CleanUp();
				WorkspaceItems.RemoveAt(i);
			}
		}

		private void updateCommandAvailability()
		{
			IsRemoveEnabled = (SelectionManager.CurrentSelection.Count > 0);
		}

		/// <summary>
		/// Each edge of every room in the layout gets a fresh AdjacentRooms mask. The segment pass
		/// relies on these masks.
		/// </summary>
		private void updateAllRoomEdges_Adjacent()
		{
			WorkspaceRoom_VM workspaceRoomVM;

			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceRoom_VM)
				{
					workspaceRoomVM = item as WorkspaceRoom_VM;
					if (workspaceRoomVM.IsInLayout)
					{
						updateRoomEdge_Adjacent(workspaceRoomVM.LeftEdge);
						updateRoomEdge_Adjacent(workspaceRoomVM.TopEdge);
						updateRoomEdge_Adjacent(workspaceRoomVM.RightEdge);
						updateRoomEdge_Adjacent(workspaceRoomVM.BottomEdge);
					}
				}
			}
		}

		/// <summary>
		/// All segments are discarded and rebuilt from scratch, so their wall links are
		/// re-established only by updateAllExistingWallAssociations, which runs next.
		/// </summary>
		private void updateAllSegments()
		{
			// Clear out any existing segments (we're about to build new ones).
			removeAllSegments();

			// Attempt to create the potential link segments using the adjacent room information.
			WorkspaceItem_VM[] localWorkspaceItems = new WorkspaceItem_VM[WorkspaceItems.Count];
			WorkspaceItems.CopyTo(localWorkspaceItems, 0);
			WorkspaceRoom_VM workspaceRoomVM;
			foreach (WorkspaceItem_VM sourceRoom in localWorkspaceItems)
			{
				if (sourceRoom is WorkspaceRoom_VM)
				{
					workspaceRoomVM = sourceRoom as WorkspaceRoom_VM;
					if (workspaceRoomVM.IsInLayout)
					{
						addRoomEdgeSegment(localWorkspaceItems, workspaceRoomVM.LeftEdge);
						addRoomEdgeSegment(localWorkspaceItems, workspaceRoomVM.TopEdge);
						addRoomEdgeSegment(localWorkspaceItems, workspaceRoomVM.RightEdge);
						addRoomEdgeSegment(localWorkspaceItems, workspaceRoomVM.BottomEdge);
					}
				}
			}
		}

		// Find all walls that match existing segments.
		private void updateAllExistingWallAssociations()
		{
			// Walls with no matching segments are collected here and removed only after the loop,
			// so the walk over WorkspaceItems finishes before any removal starts.
			Collection<WorkspaceItem_VM> itemsToBeRemoved = new Collection<WorkspaceItem_VM>();
			WorkspaceWall_VM workspaceWallVM;
			Collection<WorkspaceSegment_VM> workspaceSegmentsForWall;

			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceWall_VM)
				{
					workspaceWallVM = item as WorkspaceWall_VM;

					// Once-per Wall:  Find the segments that match it (also sets the conbined rooms info).
					workspaceSegmentsForWall = findWallSegments(workspaceWallVM);
					if (workspaceSegmentsForWall.Count > 0)
					{
						double xPixelPos;
						double yPixelPos;
						double widthPixel;
						double heightPixel;
						// The wall is re-fitted to the bounding strip of its segments each time,
						// so moving or resizing rooms also moves and stretches the walls that lie
						// between them.
						calculateWallDimensions(workspaceSegmentsForWall, out xPixelPos, out yPixelPos, out widthPixel, out heightPixel);

						workspaceWallVM.XPixelPos = xPixelPos;
						workspaceWallVM.YPixelPos = yPixelPos;
						workspaceWallVM.WidthPixel = widthPixel;
						workspaceWallVM.HeightPixel = heightPixel;

						// A wall's orientation follows the segments it matched. That can differ
						// from its previous orientation when findWallSegments falls back to the
						// other direction.
						workspaceWallVM.Orientation = (workspaceSegmentsForWall[0].Orientation == SEGMENT_ORIENTATION.VERTICAL) ? WALL_ORIENTATION.VERTICAL : WALL_ORIENTATION.HORIZONTAL;

						workspaceWallVM.WorkspaceSegmentsForWall = workspaceSegmentsForWall;
						foreach (WorkspaceSegment_VM workspaceSegmentVM in workspaceSegmentsForWall)
						{
							workspaceSegmentVM.AssociatedWallVM = workspaceWallVM;
						}
					}
					else
					{
						// A wall that no longer sits on a matching set of segments is removed from
						// the layout, and RemoveItemFromLayout deletes it in the model.
						itemsToBeRemoved.Add(workspaceWallVM);
					}
				}
			}

			if (itemsToBeRemoved.Count > 0)
			{
				foreach (WorkspaceItem_VM item in itemsToBeRemoved)
				{
					RemoveItemFromLayout(item);
				}

				// This runs only when some wall was dropped, because the set of combined rooms has
				// then changed.
				RoomCombineBlockVM.UpdateRoomCombinations();
			}
		}

		// Update the sizing status of every wall.
		private void updateAllWallSizingStatus()
		{
			// This pass runs last, because sizing status depends on the segments each wall was
			// just given.
			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceWall_VM)
				{
					(item as WorkspaceWall_VM).UpdateSizingStatus();
				}
			}
		}

		/// <summary>
		/// A probe rectangle is built from the room's rectangle, shrunk by 5 pixels on every side,
		/// then pushed past the chosen edge. For a room at X 100 with width 99, shrinking gives 105
		/// to 194. For the left edge, X then drops by 10, giving 95 to 184, which reaches 5 pixels
		/// past the edge at 100. The shrink keeps rooms that only touch at a corner out of the
		/// result.
		/// </summary>
		private void updateRoomEdge_Adjacent(RoomEdge_VM edgeVM)
		{
			const int buffer = 5;
			Rect potentialEdgeArea = edgeVM.ParentRoom.ItemSize;
			potentialEdgeArea.Inflate(-buffer, -buffer);

			// Need to move the edge area off in the direction of the edge being evaluated.
			switch (edgeVM.Edge)
			{
				case ROOM_EDGE.LEFT:
					// For the left and top edges, only the origin moves, so the far side stays
					// inside the room. For the right and bottom edges, the size grows instead, so
					// the near side stays inside the room.
					potentialEdgeArea.X -= buffer + buffer;
					break;
				case ROOM_EDGE.TOP:
					potentialEdgeArea.Y -= buffer + buffer;
					break;
				case ROOM_EDGE.RIGHT:
					potentialEdgeArea.Width += buffer + buffer;
					break;
				case ROOM_EDGE.BOTTOM:
					potentialEdgeArea.Height += buffer + buffer;
					break;
			}

			// ROOM_ID is combined as a bit mask. The mask is cleared first, and the ID of each
			// other room in the layout that meets the probe is then OR-ed in. The room's own ID is
			// excluded.
			edgeVM.AdjacentRooms = ROOM_ID.NONE;

			WorkspaceRoom_VM roomVM;
			foreach (WorkspaceItem_VM workspaceItem in WorkspaceItems)
			{
				if (workspaceItem is WorkspaceRoom_VM)
				{
					roomVM = workspaceItem as WorkspaceRoom_VM;
					if (roomVM.IsInLayout && (edgeVM.ParentRoom.RoomID != roomVM.RoomID) && potentialEdgeArea.IntersectsWith(roomVM.ItemSize))
					{
						edgeVM.AdjacentRooms |= roomVM.RoomID;
					}
				}
			}
		}

		/// <summary>
		/// This returns the bounding strip of the segments, inset by the wall margin along their
		/// length and given the fixed wall thickness across it. It uses the first segment's
		/// orientation and cross-axis position for all of them, and returns all zeros for an empty
		/// collection.
		/// </summary>
		public void calculateWallDimensions(Collection<WorkspaceSegment_VM> wallSegments, out double x, out double y, out double width, out double height)
		{
			// Set default values.
			x = 0;
			y = 0;
			width = 0;
			height = 0;

			// If the collection is valid.
			if (wallSegments.Count > 0)
			{
				double wallThickness = RoomCombineUtil.GetWallThickness();
				double wallThicknessOffset = RoomCombineUtil.GetWallThickness_Offset();
				double wallMargin = RoomCombineUtil.GetWallMargin();

				if (wallSegments[0].Orientation == SEGMENT_ORIENTATION.HORIZONTAL)
				{
					double segmentXMin = wallSegments[0].XPixelPos;

					double segmentWidthCount = 0;
					foreach (WorkspaceSegment_VM segment in wallSegments)
					{
						segmentXMin = Math.Min(segmentXMin, segment.XPixelPos);
						segmentWidthCount += segment.WidthPixel;
					}
					// Neighbouring segments sit one pixel apart, so count minus one pixels are
					// added to the summed lengths.
					segmentWidthCount += wallSegments.Count - 1;  // One extra pixel per wall segment.

					x = segmentXMin + wallMargin;
					y = wallSegments[0].YPixelPos - wallThicknessOffset;
					// Example: two horizontal segments of width 99 at X 0 and 100 with a margin of
					// 4 give a summed width of 198 + 1 = 199. That yields X = 4 and width = 199 -
					// 8 + 2 = 193.
					width = segmentWidthCount - (wallMargin * 2) + 2;
					height = wallThickness;
				}
				else if (wallSegments[0].Orientation == SEGMENT_ORIENTATION.VERTICAL)
				{
					double segmentYMin = wallSegments[0].YPixelPos;

					double segmentHeightCount = 0;
					foreach (WorkspaceSegment_VM segment in wallSegments)
					{
						segmentYMin = Math.Min(segmentYMin, segment.YPixelPos);
						segmentHeightCount += segment.HeightPixel;
					}
					segmentHeightCount += wallSegments.Count - 1;  // One extra pixel per wall segment.

					x = wallSegments[0].XPixelPos - wallThicknessOffset;
					y = segmentYMin + wallMargin;
					width = wallThickness;
					height = segmentHeightCount - (wallMargin * 2) + 2;
				}
			}
		}

		/// <summary>
		/// For one edge, a segment is built for each room in the snapshot that the edge's adjacency
		/// mask covers. The segment covers only the stretch where the two rooms overlap along the
		/// edge and has a fixed thickness of 15.
		/// </summary>
		private void addRoomEdgeSegment(WorkspaceItem_VM[] localWorkspaceItems, RoomEdge_VM edgeVM)
		{
			WorkspaceRoom_VM adjacentWorkspaceRoomVM;
			ROOM_ID combinableRooms;
			SEGMENT_ORIENTATION orientation;
			Rect segmentLocation;

			foreach (WorkspaceItem_VM adjacentWorkspaceItem in localWorkspaceItems)
			{
				// A room qualifies when all bits of its RoomID are inside the edge's AdjacentRooms
				// mask.
				if (adjacentWorkspaceItem is WorkspaceRoom_VM)
				{
					// Can the rooms be combined?
					if (((adjacentWorkspaceItem as WorkspaceRoom_VM).RoomID & edgeVM.AdjacentRooms) == (adjacentWorkspaceItem as WorkspaceRoom_VM).RoomID)
					{
						adjacentWorkspaceRoomVM = adjacentWorkspaceItem as WorkspaceRoom_VM;
						// The segment is keyed by the union of the two room IDs. addSegment uses
						// this key to drop duplicates, and walls use it to find the segments they
						// cover.
						combinableRooms = adjacentWorkspaceRoomVM.RoomID | edgeVM.ParentRoom.RoomID;
						orientation = (((edgeVM.Edge == ROOM_EDGE.LEFT) || (edgeVM.Edge == ROOM_EDGE.RIGHT)) ? SEGMENT_ORIENTATION.VERTICAL : SEGMENT_ORIENTATION.HORIZONTAL);

						segmentLocation = new Rect();
						if (edgeVM.Edge == ROOM_EDGE.LEFT)
						{
							segmentLocation.X = edgeVM.ParentRoom.XPixelPos;
							segmentLocation.Y = Math.Max(edgeVM.ParentRoom.YPixelPos, adjacentWorkspaceRoomVM.YPixelPos);
							segmentLocation.Width = 15;
							// The length is the shared span: the later of the two tops to the
							// earlier of the two bottoms. For a parent at Y 0 with height 99 and a
							// neighbour at Y 50 with height 99, this gives Y 50 and height min(99,
							// 149) - 50 = 49.
							segmentLocation.Height = Math.Min((edgeVM.ParentRoom.YPixelPos + edgeVM.ParentRoom.HeightPixel), (adjacentWorkspaceRoomVM.YPixelPos + adjacentWorkspaceRoomVM.HeightPixel)) - segmentLocation.Y;
						}
						else if (edgeVM.Edge == ROOM_EDGE.RIGHT)
						{
							// Right and bottom segments start one pixel past the parent's far
							// edge, in the gap between rooms that are sized one pixel short of a
							// unit.
							segmentLocation.X = edgeVM.ParentRoom.XPixelPos + edgeVM.ParentRoom.WidthPixel + 1;
							segmentLocation.Y = Math.Max(edgeVM.ParentRoom.YPixelPos, adjacentWorkspaceRoomVM.YPixelPos);
							segmentLocation.Width = 15;
							segmentLocation.Height = Math.Min((edgeVM.ParentRoom.YPixelPos + edgeVM.ParentRoom.HeightPixel), (adjacentWorkspaceRoomVM.YPixelPos + adjacentWorkspaceRoomVM.HeightPixel)) - segmentLocation.Y;
						}
						else if (edgeVM.Edge == ROOM_EDGE.TOP)
						{
							segmentLocation.X = Math.Max(edgeVM.ParentRoom.XPixelPos, adjacentWorkspaceRoomVM.XPixelPos);
							segmentLocation.Y = edgeVM.ParentRoom.YPixelPos;
							segmentLocation.Width = Math.Min((edgeVM.ParentRoom.XPixelPos + edgeVM.ParentRoom.WidthPixel), (adjacentWorkspaceRoomVM.XPixelPos + adjacentWorkspaceRoomVM.WidthPixel)) - segmentLocation.X;
							segmentLocation.Height = 15;
						}
						else if (edgeVM.Edge == ROOM_EDGE.BOTTOM)
						{
							segmentLocation.X = Math.Max(edgeVM.ParentRoom.XPixelPos, adjacentWorkspaceRoomVM.XPixelPos);
							segmentLocation.Y = edgeVM.ParentRoom.YPixelPos + edgeVM.ParentRoom.HeightPixel + 1;
							segmentLocation.Width = Math.Min((edgeVM.ParentRoom.XPixelPos + edgeVM.ParentRoom.WidthPixel), (adjacentWorkspaceRoomVM.XPixelPos + adjacentWorkspaceRoomVM.WidthPixel)) - segmentLocation.X;
							segmentLocation.Height = 15;
						}

						addSegment(orientation, segmentLocation, combinableRooms);
					}
				}
			}
		}

		/// <summary>
		/// Each selected room is offset by the move on one axis. The move is rejected if that
		/// room's new X or Y would be negative or if it would overlap any room that is not
		/// selected. Selected rooms are ignored because they move together, and walls and segments
		/// are not checked.
		/// </summary>
		private bool isValidMoveOperation(bool horz, double movement)
		{
			bool retVal = true;
			Rect newPosition;
			double position;

			foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
			{
				if (item is WorkspaceRoom_VM)
				{
					newPosition = item.ItemSize;
					position = -1;

					if (horz)
					{
						newPosition.Offset(movement, 0);
						position = newPosition.X;
					}
					else
					{
						newPosition.Offset(0, movement);
						position = newPosition.Y;
					}

					if (position >= 0)
					{
						// See if the area intersects with any items currently in the WorkspaceItems collection.
						foreach (WorkspaceItem_VM item2 in WorkspaceItems)
						{
							if ((item2 is WorkspaceRoom_VM) && !item2.IsSelected && (newPosition.IntersectsWith(item2.ItemSize)))
							{
								retVal = false;
								break;
							}
						}
					}
					else
					{
						retVal = false;
					}

					if (!retVal)
					{
						break;
					}
				}
			}

			return retVal;
		}

		private bool isValidRoomSizeOperation(ROOM_EDGE edge, double xMovement, double yMovement)
		{
			// A zero step on the axis of the dragged edge is rejected before any room is tested.
			if ( 
				(((edge == ROOM_EDGE.LEFT) || (edge == ROOM_EDGE.RIGHT)) && (xMovement == 0)) ||
				(((edge == ROOM_EDGE.TOP) || (edge == ROOM_EDGE.BOTTOM)) && (yMovement == 0)) )
			{
				return false;
			}

			bool retVal = true;
			Rect newPosition;

			foreach (WorkspaceItem_VM item in SelectionManager.CurrentSelection)
			{
				if (item is WorkspaceRoom_VM)
				{
					newPosition = item.ItemSize;

					if (edge == ROOM_EDGE.LEFT)
					{
						double updatedXPos = newPosition.X + xMovement;
						// The left edge may move right only while at least one unit of width
						// remains. For X 0 with width 199 and a unit of 100, the maximum X is 0 +
						// 199 + 1 - 100 = 100. Moving by 100 leaves width 99, and a room of a
						// single unit (width 99) cannot shrink from the left at all.
						double maxXPos = item.ItemSize.X + item.ItemSize.Width + 1 - _xRoomUnits;

						if ((updatedXPos >= 0) && (updatedXPos <= maxXPos))
						{
							newPosition.X = updatedXPos;
							newPosition.Width = newPosition.Width - xMovement;
						}
						else
						{
							retVal = false;
						}
					}
					else if (edge == ROOM_EDGE.TOP)
					{
						double updatedYPos = newPosition.Y + yMovement;
						double maxYPos = item.ItemSize.Y + item.ItemSize.Height + 1 - _yRoomUnits;

						if ((updatedYPos >= 0) && (updatedYPos <= maxYPos))
						{
							newPosition.Y = updatedYPos;
							newPosition.Height = newPosition.Height - yMovement;
						}
						else
						{
							retVal = false;
						}
					}
					else if (edge == ROOM_EDGE.RIGHT)
					{
						double updatedWidth = newPosition.Width + xMovement;
						// Right and bottom growth only has to keep a positive size. A width of 99
						// with a step of -100 gives -1 and is rejected.
						if (updatedWidth > 0)
						{
							newPosition.Width = updatedWidth;
						}
						else
						{
							retVal = false;
						}
					}
					else if (edge == ROOM_EDGE.BOTTOM)
					{
						double updatedHeight = newPosition.Height + yMovement;
						if (updatedHeight > 0)
						{
							newPosition.Height = updatedHeight;
						}
						else
						{
							retVal = false;
						}
					}

					if (retVal)
					{
						// See if the area intersects with any items currently in the WorkspaceItems collection.
						foreach (WorkspaceItem_VM item2 in WorkspaceItems)
						{
							// Unlike a move, resizing checks against every other room, selected or
							// not, and excludes only the room itself by its BlockRoom.
							if ((item2 is WorkspaceRoom_VM) &&
								!(item2 as WorkspaceRoom_VM).IsMatch((item as WorkspaceRoom_VM).BlockRoom) &&
								(newPosition.IntersectsWith(item2.ItemSize)))
							{
								retVal = false;
								break;
							}
						}
					}

					if (!retVal)
					{
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// The wall's current orientation is tried first, and the other orientation only if that
		/// finds nothing. Several matched segments must also lie in one line with small gaps, and
		/// an empty result tells the caller to remove the wall.
		/// </summary>
		private Collection<WorkspaceSegment_VM> findWallSegments(WorkspaceWall_VM workspaceWallVM)
		{
			Collection<WorkspaceSegment_VM> workspaceSegmentsForWall = new Collection<WorkspaceSegment_VM>();
			if (workspaceWallVM.Orientation == WALL_ORIENTATION.HORIZONTAL)
			{
				bool foundMatchingSegments = findWallSegmentsByOrientation(workspaceWallVM, SEGMENT_ORIENTATION.HORIZONTAL, workspaceSegmentsForWall);
				if (!foundMatchingSegments)
				{
					workspaceSegmentsForWall.Clear();
					findWallSegmentsByOrientation(workspaceWallVM, SEGMENT_ORIENTATION.VERTICAL, workspaceSegmentsForWall);
				}
			}
			else
			{
				bool foundMatchingSegments = findWallSegmentsByOrientation(workspaceWallVM, SEGMENT_ORIENTATION.VERTICAL, workspaceSegmentsForWall);
				if (!foundMatchingSegments)
				{
					workspaceSegmentsForWall.Clear();
					findWallSegmentsByOrientation(workspaceWallVM, SEGMENT_ORIENTATION.HORIZONTAL, workspaceSegmentsForWall);
				}
			}

			// Make sure the base segments are positioned contiguously, or clear the
			//	base segment list to indicate that this wall should be removed from the layout.
			if (workspaceSegmentsForWall.Count > 1)
			{
				if (!areSegmentsContiguous(workspaceSegmentsForWall))
				{
					workspaceSegmentsForWall.Clear();
				}
			}

			return workspaceSegmentsForWall;
		}

		// NOTE:  This method uses the CombinableRooms as a bit-mask to locate segments.
		//	Sometimes a set of segments might match (0001 vs 1111 because both overlap the 0001 room), but 
		//	sometimes this creates a problem when a segment has more room associations (0001 combinations = 0011, 0111, 1011, 1111)
		//	since a larger set of segments might be better used to represent the wall, but is not being detected because
		//	the first match is used.
		private bool findWallSegmentsByOrientation(WorkspaceWall_VM workspaceWallVM, SEGMENT_ORIENTATION orientation, Collection<WorkspaceSegment_VM> workspaceSegmentsForWall)
		{
			// A segment is taken when its room mask is a subset of the wall's CombinedRooms. For a
			// wall of A|B|C, segments A|B and B|C are taken, and a segment of A|D is skipped.
			ROOM_ID combinableRooms = ROOM_ID.NONE;
			WorkspaceSegment_VM workspaceSegmentVM;
			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceSegment_VM)
				{
					workspaceSegmentVM = item as WorkspaceSegment_VM;
					if ((workspaceSegmentVM.Orientation == orientation) && ((workspaceSegmentVM.CombinableRooms & workspaceWallVM.CombinedRooms) == workspaceSegmentVM.CombinableRooms))
					{
						workspaceSegmentsForWall.Add(workspaceSegmentVM);
						combinableRooms |= workspaceSegmentVM.CombinableRooms;
					}
				}
			}

			// The union of the taken segments must equal the wall's rooms exactly, otherwise the
			// whole set is rejected. For example, finding only A|B for a wall of A|B|C yields
			// nothing.
			if (combinableRooms != workspaceWallVM.CombinedRooms)
			{
				workspaceSegmentsForWall.Clear();
			}

			return (workspaceSegmentsForWall.Count > 0);
		}

		/// <summary>
		/// Every segment must have exactly the same cross-axis coordinate as the first (Y for
		/// horizontal, X for vertical). The total of the gaps, which is the overall span minus the
		/// summed lengths, must be at most 30 pixels. A single segment or an empty list counts as
		/// contiguous.
		/// </summary>
		private bool areSegmentsContiguous(Collection<WorkspaceSegment_VM> workspaceSegmentsForWall)
		{
			bool retVal = true;

			if (workspaceSegmentsForWall.Count > 1)
			{
				// This starts as a large value, so the first segment's start always replaces it.
				double localXMin = 1000000;
				double localXMax = 0;
				double localSegmentValidLength = 0;
				SEGMENT_ORIENTATION localOrientation = workspaceSegmentsForWall[0].Orientation;
				double localConstantValue = (localOrientation == SEGMENT_ORIENTATION.HORIZONTAL) ? workspaceSegmentsForWall[0].YPixelPos : workspaceSegmentsForWall[0].XPixelPos;

				foreach (WorkspaceSegment_VM segment in workspaceSegmentsForWall)
				{
					if (localOrientation == SEGMENT_ORIENTATION.HORIZONTAL)
					{
						if (segment.YPixelPos != localConstantValue)
						{
							retVal = false;
							break;
						}
						else
						{
							localXMin = Math.Min(localXMin, segment.XPixelPos);
							localXMax = Math.Max(localXMax, segment.XPixelPos + segment.WidthPixel);
							localSegmentValidLength += segment.WidthPixel;
						}
					}
					else
					{
						if (segment.XPixelPos != localConstantValue)
						{
							retVal = false;
							break;
						}
						else
						{
							localXMin = Math.Min(localXMin, segment.YPixelPos);
							localXMax = Math.Max(localXMax, segment.YPixelPos + segment.HeightPixel);
							localSegmentValidLength += segment.HeightPixel;
						}
					}
				}

				if (retVal)
				{
					// The total gap between the segments must not exceed the allowed amount.
					double pixelCount = localXMax - localXMin;

					// Segments at 0–99 and 100–199 span 199 with lengths 198, a gap of 1, so they
					// pass. Segments at 0–99 and 200–299 span 299, a gap of 101, so they fail.
					if (pixelCount - localSegmentValidLength > 30)
					{
						retVal = false;
					}
				}
			}

			return retVal;
		}

		private void updateMiniRoomOffsets()
		{
			// The offsets start at 50 units and are lowered to the smallest room X and Y. With a
			// unit of 100 and rooms at X 300 and 500, xOffset becomes 300, and with no rooms it
			// stays at 5000.
			double xOffset = RoomCombineUtil.GetRoomUnits_Horz() * 50;
			double yOffset = RoomCombineUtil.GetRoomUnits_Vert() * 50;

			foreach (WorkspaceItem_VM item in WorkspaceItems)
			{
				if (item is WorkspaceRoom_VM)
				{
					xOffset = Math.Min(xOffset, item.XPixelPos);
					yOffset = Math.Min(yOffset, item.YPixelPos);
				}
			}

			foreach (MiniRoom_VM miniRoom in MiniRooms)
			{
				miniRoom.XOffset = xOffset;
				miniRoom.YOffset = yOffset;
			}
		}

		#endregion // Item Table Operations

		#region IDropTarget Members

		/// <summary>
		/// Drags are recognised by the source name. Rooms from the room palette are checked against
		/// the snapped drop cell, walls from the wall palette are accepted without a position
		/// check, and all other sources are refused.
		/// </summary>
		public virtual void DragOver( DropTargetInfo dropInfo ) 
		{
			if( dropInfo.DragSourceInfo == null ) return;

			// Drag Source is a Room.
			if (String.Compare(dropInfo.DragSourceInfo.Name, "RoomCombine_ROOM_Palette") == 0)
			{
				Point point = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);
				// The position is relative to the drop target, so a point above or left of its
				// origin is invalid.
				bool isValid = ((point.X >= 0) && (point.Y >= 0));

				// Make sure this wouldn't intersect with an existing room in the workspace.
				if (isValid)
				{
					foreach(WorkspaceItem_VM item in WorkspaceItems)
					{
						if (item is WorkspaceRoom_VM)
						{
							// The candidate cell is snapped to the nearest room-unit boundary and
							// sized like a dropped room, so the test matches exactly what Drop
							// would create.
							if (item.ItemSize.IntersectsWith(new Rect(RoomCombineUtil.RoundToClosestRoomUnitBoundry_Horz(point.X), RoomCombineUtil.RoundToClosestRoomUnitBoundry_Vert(point.Y), _xRoomSize, _yRoomSize)))
							{
								isValid = false;
								break;
							}
						}
					}
				}

				if (isValid)
				{
					// On a valid cell, the preview moves to the snapped position.
					dropInfo.DragSourceInfo.Operation = Elsalix.BridaNix.DnD.DragDropOp.Move | Elsalix.BridaNix.DnD.DragDropOp.Copy;

					RoomDropTargetVM.UpdatePosition(RoomCombineUtil.RoundToClosestRoomUnitBoundry_Horz(point.X), RoomCombineUtil.RoundToClosestRoomUnitBoundry_Vert(point.Y));
				}
				else
				{
					dropInfo.DragSourceInfo.Operation = Elsalix.BridaNix.DnD.DragDropOp.None;
				}
				// The result is stored so that Drop can act only on a location that the last
				// DragOver approved.
				RoomDropTargetVM.IsValidDropLocation = isValid;
			}
			// Drag Source is a Wall.
			else if (String.Compare(dropInfo.DragSourceInfo.Name, "RoomCombine_WALL_Palette") == 0)
			{
				dropInfo.DragSourceInfo.Operation = Elsalix.BridaNix.DnD.DragDropOp.Copy | Elsalix.BridaNix.DnD.DragDropOp.Move | Elsalix.BridaNix.DnD.DragDropOp.None;
			}
			// Don't allow drag.
			else
			{
				dropInfo.DragSourceInfo.Operation = Elsalix.BridaNix.DnD.DragDropOp.None;
			}
		}

		/// <summary>
		/// Only room-palette drops onto a location that DragOver last marked valid are acted on.
		/// The data must be a RoomPaletteItem_VM, and any other payload is ignored.
		/// </summary>
		public virtual void Drop( DropTargetInfo dropInfo ) 
		{
			if( dropInfo.DragSourceInfo == null ) return;

			if ((String.Compare(dropInfo.DragSourceInfo.Name, "RoomCombine_ROOM_Palette") == 0) && RoomDropTargetVM.IsValidDropLocation)
			{
				RoomPaletteItem_VM item = dropInfo.Data as RoomPaletteItem_VM;

				if (item != null)
				{
					// Hide the drag target.
					RoomDropTargetVM.Hide();

					Point point = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);

					// The new room view wraps the palette item's BlockRoom. It gets the snapped
					// position and the default size and is marked as in the layout before addRoom,
					// because addRoom ignores rooms that are not in the layout.
					WorkspaceRoom_VM workspaceRoomVM = new WorkspaceRoom_VM(item.BlockRoom, this);
					workspaceRoomVM.XPixelPos = RoomCombineUtil.RoundToClosestRoomUnitBoundry_Horz(point.X);
					workspaceRoomVM.YPixelPos = RoomCombineUtil.RoundToClosestRoomUnitBoundry_Vert(point.Y);
					workspaceRoomVM.WidthPixel = _xRoomSize;
					workspaceRoomVM.HeightPixel = _yRoomSize;
					workspaceRoomVM.IsInLayout = true;

					addRoom(workspaceRoomVM);
				}
			}
		}

		/// <summary>
		/// The preview is hidden whenever the drag leaves, whatever the source.
		/// </summary>
		public virtual void DragLeave(DropTargetInfo dropInfo)
		{
			RoomDropTargetVM.Hide();
		}

		#endregion // IDropTarget Members

		#endregion // Private Functions

		#region Data

		/// <summary>
		/// Moves and room resizes are snapped to these units, and the mini-room offsets start from
		/// 50 of them.
		/// </summary>
		private double		_xRoomUnits = RoomCombineUtil.GetRoomUnits_Horz();		// Local reference to my max unit size horz.
		private double		_yRoomUnits = RoomCombineUtil.GetRoomUnits_Vert();		// Local reference to my max unit size vert.
		/// <summary>
		/// A dropped room is one pixel smaller than a unit. WPF's Rect.IntersectsWith counts
		/// touching edges as overlap, so a room at X 0 with width 99 can sit beside one at X 100
		/// without failing the overlap tests.
		/// </summary>
		private double		_xRoomSize = RoomCombineUtil.GetRoomUnits_Horz() - 1;	// Local referenc eto my basic drag and drop room size.
		private double		_yRoomSize = RoomCombineUtil.GetRoomUnits_Vert() - 1;	// Local referenc eto my basic drag and drop room size.

		/// <summary>
		/// Both flags persist across delta calls for the whole drag and are cleared only in
		/// MoveSelectedItemsCompleted.
		/// </summary>
		private bool _itemsMovedX = false;		// Flag for detemrining whether a successful horz movement occurred.
		private bool _itemsMovedY = false;      // Flag for detemrining whether a successful vert movement occurred.

		private bool _isRemoveEnabled;
		private bool _isRoomDragInProgress;
		private bool _isWallDragInProgress;
		private bool _isLayoutLocked;

		private RelayCommand _removeItemsFromLayoutCommand = null;
		private RelayCommand _selectAllItems = null;

		#endregion // Data
	}
}
