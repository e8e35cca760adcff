/*
 * Presents a wall in the room-combine workspace with four sizing edges, an Open toggle bound to
 * the wall's open parameter, and the set of rooms it joins. CombinedRooms is synced both ways with
 * BlockWall.Combined: an observer pulls model changes in, and the setter writes local changes
 * back. The Recalculate methods rebuild that set as the bitwise union of the CombinableRooms of
 * the segments listed for the wall.
 */
using System.Collections.ObjectModel;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
	public class WorkspaceWall_VM : WorkspaceItem_VM
	{
		// Private Member Variables
		private PropertyObserver<BlockWall> _observerWall;
		private ROOM_ID _combinedRooms;
		private WALL_ORIENTATION _orientation;

		#region Constructors
		public WorkspaceWall_VM( Block block, RoomCombineWorkspace_VM roomCombineWorkspaceVM )
			:base( block, roomCombineWorkspaceVM )
		{
			// With a null block, Edges, Open and the observer stay unset, so the edge accessors
			// and UpdateSizingStatus cannot be used.
			if( _block != null )
			{
				Edges = new WallEdgeCollection();

				Edges.Add( new WallEdge_VM( WALL_EDGE.LEFT, this ) );
				Edges.Add( new WallEdge_VM( WALL_EDGE.TOP, this ) );
				Edges.Add( new WallEdge_VM( WALL_EDGE.RIGHT, this ) );
				Edges.Add( new WallEdge_VM( WALL_EDGE.BOTTOM, this ) );

				Open = new Bool_VM( BlockWall.OpenParameter );
				
				CombinedRooms = BlockWall.Combined;
				_observerWall = new PropertyObserver<BlockWall>( BlockWall )
					.RegisterHandler( n => n.Combined, n => { this.CombinedRooms = n.Combined; } );

				// Width less than height counts as vertical, for example 10 by 80. Equal sides, or
				// a wider wall, count as horizontal.
				Orientation = ( this.WidthPixel < this.HeightPixel ? WALL_ORIENTATION.VERTICAL : WALL_ORIENTATION.HORIZONTAL );
			}
		}
		#endregion

		#region Accessor Properties
		public BlockWall BlockWall
		{
			get { return _block as BlockWall; }
		}

		/// <summary>
		/// Not created here; it must be assigned before either Recalculate method is called.
		/// </summary>
		public Collection<WorkspaceSegment_VM> WorkspaceSegmentsForWall { get; set; }
		
		public WallEdgeCollection Edges { get; private set; }

		public Bool_VM Open { get; private set; }

		public WallEdge_VM LeftEdge
		{
			// Edges is indexed by WALL_EDGE, and each of the four values is added in the
			// constructor.
			get { return Edges[ WALL_EDGE.LEFT ]; }
		}

		public WallEdge_VM TopEdge
		{
			get { return Edges[ WALL_EDGE.TOP ]; }
		}

		public WallEdge_VM RightEdge
		{
			get { return Edges[ WALL_EDGE.RIGHT ]; }
		}

		public WallEdge_VM BottomEdge
		{
			get { return Edges[ WALL_EDGE.BOTTOM ]; }
		}

		public ROOM_ID CombinedRooms
		{
			get { return _combinedRooms; }
			set
			{
				if( value != _combinedRooms )
				{
					_combinedRooms = value;
					// The write-back happens only when the model differs. When the observer pushes
					// a model value in, the values already match, so no change is sent back to the
					// model.
					if( _combinedRooms != BlockWall.Combined )
					{
						BlockWall.Combined = _combinedRooms;
					}
					RaisePropertyChanged( "CombinedRooms" );
				}
			}
		}

		public WALL_ORIENTATION Orientation
		{
			get { return _orientation; }
			set
			{
				_orientation = value;
				RaisePropertyChanged( "Orientation" );
			}
		}
		#endregion
		#region Public Methods
		public void UpdateSizingStatus()
		{
			Edges[ WALL_EDGE.LEFT ].UpdateSizingStatus();
			Edges[ WALL_EDGE.TOP ].UpdateSizingStatus();
			Edges[ WALL_EDGE.RIGHT ].UpdateSizingStatus();
			Edges[ WALL_EDGE.BOTTOM ].UpdateSizingStatus();
		}

		/// <summary>
		/// Reference comparison against the wrapped block.
		/// </summary>
		public bool IsMatch( Block block )
		{
			if( _block != block )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The union is rebuilt over every listed segment. For example, segments with A and with B
		/// give A | B; a segment added twice leaves the result unchanged.
		/// </summary>
		public void RecalculateCombinedRoomsAddingTheSpecifiedSegment( WorkspaceSegment_VM segmentToAdd )
		{
			var combinedRooms = ROOM_ID.NONE;

			WorkspaceSegmentsForWall.Add( segmentToAdd );

			foreach( var segment in this.WorkspaceSegmentsForWall )
			{
				combinedRooms |= segment.CombinableRooms;
			}

			CombinedRooms = combinedRooms;
		}

		/// <summary>
		/// The union is rebuilt from scratch because an OR cannot be undone. For example, removing
		/// the segment with B from A and B segments leaves A unless another segment also has B.
		/// Removing an absent segment changes nothing.
		/// </summary>
		public void RecalculateCombinedRoomsLessTheSpecifiedSegment( WorkspaceSegment_VM segmentToRemove )
		{
			var combinedRooms = ROOM_ID.NONE;

			WorkspaceSegmentsForWall.Remove( segmentToRemove );

			foreach( var segment in this.WorkspaceSegmentsForWall )
			{
				combinedRooms |= segment.CombinableRooms;
			}

			CombinedRooms = combinedRooms;
		}
		#endregion
	}
}
