using System;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using System.Windows;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// Drop zone for walls. It has no block of its own (the base gets null) and carries its pixel
    /// rectangle and the rooms a wall placed on it would combine.
    /// </summary>
    public class WorkspaceSegment_VM : WorkspaceItem_VM, IDropTarget, IDragDropBehavior
    {
        private SEGMENT_ORIENTATION _orientation;
        private WorkspaceWall_VM _associatedWallVM;
        private ROOM_ID _combinableRooms;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkspaceSegment_VM"/> class.
        /// </summary>
        /// <param name="orientation">The orientation.</param>
        /// <param name="combinableRooms">The combinable rooms.</param>
        /// <param name="segmentLocation">The segment location.</param>
        /// <param name="roomCombineWorkspaceVM">The room combine workspace VM.</param>
        public WorkspaceSegment_VM(SEGMENT_ORIENTATION orientation, 
                                   ROOM_ID combinableRooms, 
                                   Rect segmentLocation, 
                                   RoomCombineWorkspace_VM roomCombineWorkspaceVM) : 
            base(null, roomCombineWorkspaceVM)
        {
            Orientation = orientation;
            CombinableRooms = combinableRooms;

            XPixelPos = segmentLocation.X;
            YPixelPos = segmentLocation.Y;
            WidthPixel = segmentLocation.Width;
            HeightPixel = segmentLocation.Height;

            // A non-null payload Parameter marks a drag in progress and lights the segment up as a
            // valid target. CleanUp is the matching unregister.
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Drag Drop State Change", handleDragDropStateChange);
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        public void CleanUp()
        {
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, this.handleDragDropStateChange);
        }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        public SEGMENT_ORIENTATION Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                RaisePropertyChanged("Orientation");
            }
        }

        /// <summary>
        /// Gets or sets the associated wall VM.
        /// </summary>
        public WorkspaceWall_VM AssociatedWallVM
        {
            get { return _associatedWallVM; }
            set
            {
                _associatedWallVM = value;
                RaisePropertyChanged("AssociatedWallVM");
                RaisePropertyChanged("IsUsed");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is used.
        /// </summary>
        public bool IsUsed
        {
            // Derived from AssociatedWallVM, which is why that setter raises IsUsed as well.
            get { return (_associatedWallVM != null); }
        }

        /// <summary>
        /// Gets or sets the combinable rooms.
        /// </summary>
        public ROOM_ID CombinableRooms
        {
            get { return _combinableRooms; }
            set
            {
                _combinableRooms = value;
                RaisePropertyChanged("CombinableRooms");
            }
        }

        /// <summary>
        /// Calculates the wall dimensions.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void calculateWallDimensions(out double x, out double y, out double width, out double height)
        {
            // Builds the wall rectangle: thickness across the segment line, shifted back by the
            // offset, and inset by the margin at both ends along it. Example for a vertical
            // segment at X=200, Y=50, Height=100, with margin 5, offset 4 and thickness 8: x=196,
            // y=55, width=8, height=100-10+2=92.
            double wallThickness = RoomCombineUtil.GetWallThickness();
            double wallThickness_Offset = RoomCombineUtil.GetWallThickness_Offset();
            double wallMargin = RoomCombineUtil.GetWallMargin();

            switch (this.Orientation)
            {
                case SEGMENT_ORIENTATION.VERTICAL:
                    x = (this.XPixelPos - wallThickness_Offset);
                    y = (this.YPixelPos + wallMargin);
                    width = wallThickness;
                    height = ((this.HeightPixel - wallMargin*2) + 2);
                    break;
                case SEGMENT_ORIENTATION.HORIZONTAL:
                    x = (this.XPixelPos + wallMargin);
                    y = (this.YPixelPos - wallThickness_Offset);                    
                    width = ((this.WidthPixel - wallMargin*2) + 2);
                    height = wallThickness;
                    break;
                // An unknown orientation yields an empty rectangle at the origin.
                default:
                    x = 0;
                    y = 0;
                    width = 0;
                    height = 0;
                    break;
            }
        }

        /// <summary>
        /// Only whether Parameter is null matters here.
        /// </summary>
        private void handleDragDropStateChange(MessagingPayload payload)
        {
            if (payload.Parameter != null)
            {
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            }
            else
            {
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
            }
        }

        #region IDropTarget Members

        /// <summary>
        /// This is called when something is dragged over the drop target.  It determines what
        /// can be dropped and what DoDragDrop effects are legal.
        /// </summary>
        /// <param name="dropInfo">The drop information.</param>
        public virtual void DragOver(DropTargetInfo dropInfo)
        {
            // With no source info the operation is left untouched.
            if (dropInfo.DragSourceInfo == null)
                return;

            //first time we've seen this drop attempt
            //see if drop still in bounds            
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID)
            {
                // Drops are accepted only while a drag is in progress (VALID, set by the
                // broadcast). The first DragOver promotes the segment to HOVER, and DragLeave
                // drops it back to VALID.
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER;
            }

            // In HOVER only the wall palette is accepted, matched by exact source name. Any other
            // source, or a segment that is still NORMAL, gets None.
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                //Do the drop stuff here
                if (String.Compare(dropInfo.DragSourceInfo.Name, "RoomCombine_WALL_Palette") == 0)
                {
                    dropInfo.DragSourceInfo.Operation = (DragDropOp.Copy | DragDropOp.Move);
                }
                else
                {
                    dropInfo.DragSourceInfo.Operation = DragDropOp.None;
                }
            }
            else
            {
                //Exit here if we have a bad drop
                dropInfo.DragSourceInfo.Operation = DragDropOp.None;
            }
        }

        /// <summary>
        /// This is an event to notify the drop target that the item has been dropped on it.
        /// </summary>
        /// <param name="dropInfo">The drop information.</param>
        public virtual void Drop(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null)
                return;

            // AddWall takes width and height before x and y. The wall combines this segment's
            // CombinableRooms.
            if (String.Compare(dropInfo.DragSourceInfo.Name, "RoomCombine_WALL_Palette") == 0)
            {
                // Create and add wall.
                double x, y, width, height;
                calculateWallDimensions(out x, out y, out width, out height);
                RoomCombineWorkspaceVM.RoomCombineBlockVM.BlockRoomCombine.AddWall(width, height, x, y, this.CombinableRooms);
                // Tell all Combine Blocks Connected to this Block to update the RoomCombinations.
                RoomCombineWorkspaceVM.RoomCombineBlockVM.UpdateRoomCombinations();
            }

        }

        /// <summary>
        /// This is called when the item being dragged leaves the drop target.
        /// </summary>
        /// <param name="dropInfo">The drop information.</param>
        public virtual void DragLeave(DropTargetInfo dropInfo)
        {
            // Returning to VALID keeps the highlight for the rest of the drag. A NORMAL segment
            // stays NORMAL.
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            }
        }

        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;
        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get
            {
                return _dndHighlightState;
            }
            set
            {
                // Repeated DragOver calls set the same state, so the guard keeps notifications to
                // real changes.
                if (value != _dndHighlightState)
                {
                    _dndHighlightState = value;
                    RaisePropertyChanged("DnDHighlightState");
                }
            }
        }

        #endregion
    }
}
