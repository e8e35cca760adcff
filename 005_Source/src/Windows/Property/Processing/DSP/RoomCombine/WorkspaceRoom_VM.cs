/*
 * View model for one room block in the room-combine workspace. When it wraps a block, it builds
 * the four edge view models in a keyed collection and copies RoomID and IsInLayout from the
 * BlockRoom model. A PropertyObserver then keeps both in step with the model. IsInLayout also
 * writes back to the model, so that flag flows both ways.
 */
using System;
using System.Windows;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class WorkspaceRoom_VM : WorkspaceItem_VM
    {
        #region Constructor

        public WorkspaceRoom_VM(Block block, RoomCombineWorkspace_VM roomCombineWorkspaceVM)
            : base(block, roomCombineWorkspaceVM)
        {

            // With a null block nothing below runs, so Edges stays null and the edge getters and
            // UpdateSizingAvailablity cannot be used.
            if (_block != null)
            {
                this.Edges = new RoomEdgeCollection();

                this.Edges.Add(new RoomEdge_VM(ROOM_EDGE.LEFT, this));
                this.Edges.Add(new RoomEdge_VM(ROOM_EDGE.TOP, this));
                this.Edges.Add(new RoomEdge_VM(ROOM_EDGE.RIGHT, this));
                this.Edges.Add(new RoomEdge_VM(ROOM_EDGE.BOTTOM, this));


                // BlockRoom is _block cast with as, so a block that is not a BlockRoom makes this
                // line throw.
                this.RoomID = this.BlockRoom.RoomID;
                this.IsInLayout = this.BlockRoom.IsInLayout;

                    //  Update this parameter when the model property changes
                _observerBlockRoom = new PropertyObserver<BlockRoom>(this.BlockRoom).RegisterHandler(n => n.RoomID, n => this.RoomID = n.RoomID).RegisterHandler(n => n.IsInLayout, n => this.IsInLayout = n.IsInLayout);
            }
        }
        #endregion

        #region Properties and Associated Member Variables
        public BlockRoom BlockRoom
        {
            get
            {
                return _block as BlockRoom;
            }
        }
        public RoomEdgeCollection Edges { get; private set; }
        public RoomEdge_VM LeftEdge
        {
            get
            {
                return this.Edges[ROOM_EDGE.LEFT];
            }
        }
        public RoomEdge_VM TopEdge
        {
            get
            {
                return this.Edges[ROOM_EDGE.TOP];
            }
        }
        public RoomEdge_VM RightEdge
        {
            get
            {
                return this.Edges[ROOM_EDGE.RIGHT];
            }
        }
        public RoomEdge_VM BottomEdge
        {
            get
            {
                return this.Edges[ROOM_EDGE.BOTTOM];
            }
        }
        public ROOM_ID RoomID
        {
            get
            {
                return _roomID;
            }
            set
            {
                // Unlike IsInLayout, this raises a notification on every set, even an unchanged
                // one, and never writes back to the model.
                _roomID = value;
                this.RaisePropertyChanged("RoomID");
            }
        }
        public Boolean IsInLayout
        {
            get { return _isInLayout; }
            set
            {
                if (value != _isInLayout)
                {
                    _isInLayout = value;
                    // Pushes the new value into the BlockRoom before notifying. Because the
                    // observer also feeds model changes back through this setter, the equality
                    // check above stops that echo.
                    this.BlockRoom.IsInLayout = _isInLayout;

                    this.RaisePropertyChanged("IsInLayout");
                }
            }
        }
        #endregion

        #region Methods

        public Boolean IsMatch(Block block)
        {
            if (_block != block)
                return false;

            return true;
        }

        /// <summary>
        /// Refreshes the left, top, right and bottom edges in that order; each edge works out its
        /// own availability.
        /// </summary>
        public void UpdateSizingAvailablity()
        {
            this.LeftEdge.UpdateSizingAvailablity();
            this.TopEdge.UpdateSizingAvailablity();
            this.RightEdge.UpdateSizingAvailablity();
            this.BottomEdge.UpdateSizingAvailablity();
        }
        #endregion

        #region Variables

        /// <summary>
        /// Holds the observer built in the constructor, which keeps RoomID and IsInLayout following
        /// the model.
        /// </summary>
        PropertyObserver<BlockRoom> _observerBlockRoom;

        private ROOM_ID _roomID;
        private Boolean _isInLayout;
        #endregion
    }
}
