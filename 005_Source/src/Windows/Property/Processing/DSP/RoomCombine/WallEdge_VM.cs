using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.DnD;
using System.Windows;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// One edge of a workspace wall. It records the segment a resize could grow into
    /// (IncreaseSizeSegment) and the segment of this wall a shrink would give up
    /// (DecreaseSizeSegment).
    /// </summary>
    public class WallEdge_VM : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WallEdge_VM"/> class.
        /// </summary>
        /// <param name="edge">The edge.</param>
        /// <param name="workspaceWallVM">The workspace wall VM.</param>
        public WallEdge_VM(WALL_EDGE edge, WorkspaceWall_VM workspaceWallVM)
        {
            Edge = edge;
            ParentWall = workspaceWallVM;
        }

        /// <summary>
        /// Updates the sizing status.
        /// </summary>
        public void UpdateSizingStatus()
        {
            // Both searches reset their segment to null first, so each holds only this pass's
            // result. IsSizingEnabled is derived from both, so the change is raised after they
            // run.
            isEdgeExpandable();
            isEdgeCollapsable();
            RaisePropertyChanged("IsSizingEnabled");
        }

        /// <summary>
        /// Gets the edge.
        /// </summary>
        public WALL_EDGE Edge { get; private set; }

        /// <summary>
        /// Gets the parent wall.
        /// </summary>
        public WorkspaceWall_VM ParentWall { get; private set; }

        /// <summary>
        /// Gets or sets the decrease size segment.
        /// </summary>
        public WorkspaceSegment_VM DecreaseSizeSegment { get; set; }

        /// <summary>
        /// Gets or sets the increase size segment.
        /// </summary>
        public WorkspaceSegment_VM IncreaseSizeSegment { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is sizing enabled.
        /// </summary>
        public bool IsSizingEnabled
        {
            // Only the end edges can size: left or right of a horizontal wall, top or bottom of a
            // vertical one. Even then, a segment must have been found in one direction.
            get
            {
                bool result = false;
                // Check that extreme walls have applicable edges with segments.
                if ((ParentWall.Orientation == WALL_ORIENTATION.HORIZONTAL &&
                     (Edge == WALL_EDGE.LEFT || Edge == WALL_EDGE.RIGHT)) ||
                    (ParentWall.Orientation == WALL_ORIENTATION.VERTICAL &&
                     (Edge == WALL_EDGE.TOP || Edge == WALL_EDGE.BOTTOM)))
                {
                    if (DecreaseSizeSegment != null || IncreaseSizeSegment != null)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Probes a strip 10 pixels thick, set wall thickness + 15 inside the given edge. Example
        /// with thickness T, a wall at X 100 and width 300: the LEFT strip starts at 115 + T, and
        /// the RIGHT strip starts at 375 - T.
        /// </summary>
        private void isEdgeCollapsable()
        {
            DecreaseSizeSegment = null;

            // Only check for wall/segment overlap if wall can be re-adjusted without dissolution.
            if (RoomCombineUtil.RoomIDToRoomCount(ParentWall.CombinedRooms) > 2)
            {
                Rect testSample = ParentWall.ItemSize;
                double margin = (RoomCombineUtil.GetWallThickness() + 15);
                double testThickness = 10;
                // Only the sizing axis is changed; the strip keeps the wall's full extent on the
                // other axis.
                if (Edge == WALL_EDGE.LEFT)
                {
                    testSample.X += margin;
                    testSample.Width = testThickness;
                }
                else if (Edge == WALL_EDGE.TOP)
                {
                    testSample.Y += margin;
                    testSample.Height = testThickness;
                }
                else if (Edge == WALL_EDGE.RIGHT)
                {
                    Rect parentWallSize = ParentWall.ItemSize;
                    testSample.X = (parentWallSize.Right - margin - testThickness);
                    testSample.Width = testThickness;
                }
                else if (Edge == WALL_EDGE.BOTTOM)
                {
                    testSample.Y = (ParentWall.ItemSize.Bottom - margin - testThickness);
                    testSample.Height = testThickness;
                }

                // The first intersecting segment wins, so the order of WorkspaceSegmentsForWall
                // decides between several hits.
                foreach (WorkspaceSegment_VM testSegment in ParentWall.WorkspaceSegmentsForWall)
                {
                    if (testSample.IntersectsWith(testSegment.ItemSize))
                    {
                        DecreaseSizeSegment = testSegment;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shifts the whole wall rectangle 20 pixels past the edge. It then looks for unused
        /// segments perpendicular to the edge's axis, and gathers the used ones along it.
        /// </summary>
        private void isEdgeExpandable()
        {
            IncreaseSizeSegment = null;

            // Note:  Since this is based on segment overlap, and this always returns TRUE no matter what edge is chosen for 
            // tail or head walls, this can effectively convert the wall into an interior wall (we can tell because the child 
            // wall of this head/tail wall will also allow growth on the same edge when it shouldn't). To prevent this, we use
            // a list of wall segments for this process, and then check to see if the determined segment is associated with
            // the head wall.  We then test again to make sure it isn't the head wall's child.
            double buffer = 20;
            Rect testSample = ParentWall.ItemSize;
            if (Edge == WALL_EDGE.LEFT)
            {
                testSample.X -= buffer;
            }
            else if (Edge == WALL_EDGE.TOP)
            {
                testSample.Y -= buffer;
            }
            else if (Edge == WALL_EDGE.RIGHT)
            {
                testSample.X += buffer;
            }
            else if (Edge == WALL_EDGE.BOTTOM)
            {
                testSample.Y += buffer;
            }

            Collection<WorkspaceSegment_VM> overlappingSegments = new Collection<WorkspaceSegment_VM>();

            // Scans every workspace item, not only this wall's segments. The loop never breaks, so
            // the last matching unused segment wins.
            foreach (WorkspaceItem_VM testItem in ParentWall.RoomCombineWorkspaceVM.WorkspaceItems)
            {
                if (testItem is WorkspaceSegment_VM)
                {
                    WorkspaceSegment_VM testSegment = testItem as WorkspaceSegment_VM;
                    if (testSample.IntersectsWith(testSegment.ItemSize))
                    {
                        // Check for parallel segment orientation alignment.  If not aligned, then we have an overlapping segment.
                        if (Edge == WALL_EDGE.LEFT || Edge == WALL_EDGE.RIGHT)
                        {
                            if (testSegment.Orientation == SEGMENT_ORIENTATION.HORIZONTAL &&
                                testSegment.IsUsed == false)
                            {
                                IncreaseSizeSegment = testSegment;
                            }
                            // Used parallel segments.
                            else if (testSegment.Orientation == SEGMENT_ORIENTATION.VERTICAL &&
                                     testSegment.IsUsed)
                            {
                                overlappingSegments.Add(testSegment);
                            }
                        }
                        else if (Edge == WALL_EDGE.TOP || Edge == WALL_EDGE.BOTTOM)
                        {
                            if (testSegment.Orientation == SEGMENT_ORIENTATION.VERTICAL &&
                                testSegment.IsUsed == false)
                            {
                                IncreaseSizeSegment = testSegment;
                            }
                            // Used parallel segments.
                            else if (testSegment.Orientation == SEGMENT_ORIENTATION.HORIZONTAL &&
                                     testSegment.IsUsed)
                            {
                                overlappingSegments.Add(testSegment);
                            }
                        }
                    }
                }
            }

            // Growth is blocked only when exactly two used segments were gathered and both belong
            // to the same non-null wall. Any other count keeps the found segment.
            if ((IncreaseSizeSegment != null) &&
                (overlappingSegments.Count == 2))
            {
                // Check to see if both overlapping segments are from the same wall as the one being checked.
                // If they are, the growth should not be allowed.
                if ((overlappingSegments[0].AssociatedWallVM != null) && 
                    (overlappingSegments[0].AssociatedWallVM == overlappingSegments[1].AssociatedWallVM))
                {
                    IncreaseSizeSegment = null;
                }
            }
        }
    }
}
