/*
 * Mirrors a room block's position, size and room ID for drawing, and a property observer on the
 * block keeps them current. XOffset and YOffset shift the reported position without changing the
 * stored block coordinates, so a view can draw the room relative to another origin. IsMatch finds
 * the view model for a given block by reference.
 */
using Elsalix.VelveTia.MVVM;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    public class MiniRoom_VM : ViewModelBase
    {
        #region CTORS

        public MiniRoom_VM(Block block)
        {
			_block = block;
            if (_block != null)
            {
                XPixelPos = _block.X;
                YPixelPos = _block.Y;
                WidthPixel = _block.Width;
                HeightPixel = _block.Height;

                // A non-null block is expected to be a BlockRoom here, because BlockRoom is
                // dereferenced.
                RoomID = BlockRoom.RoomID;

                _observerBlockRoom = new PropertyObserver<BlockRoom>(BlockRoom)
                    .RegisterHandler(n => n.X, n => XPixelPos = (n as Block).X)
                    .RegisterHandler(n => n.Y, n => YPixelPos = (n as Block).Y)
                    .RegisterHandler(n => n.Width, n => WidthPixel = (n as Block).Width)
                    .RegisterHandler(n => n.Height, n => HeightPixel = (n as Block).Height)
                    .RegisterHandler(n => n.RoomID, n => RoomID = n.RoomID);
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Compares by reference, not by block content.
        /// </summary>
        public bool IsMatch(Block block)
        {
            if (_block != block)
                return false;
            return true;
        }

        public BlockRoom BlockRoom
        {
            get { return _block as BlockRoom; }
        }
		
        public double XOffset
        {
            get { return _xOffset; }
            set
            {
                // XPixelPos is raised because its returned value depends on the offset.
                _xOffset = value;
                RaisePropertyChanged("XPixelPos");
            }
        }
        public double YOffset
        {
            get { return _yOffset; }
            set
            {
                _yOffset = value;
                RaisePropertyChanged("YPixelPos");
            }
        }
        public double XPixelPos
        {
	        // Returns the block coordinate minus the offset, so X of 120 with XOffset 20 reads as
	        // 100. The setter takes and compares the raw block coordinate, so an unchanged block X
	        // raises nothing.
	        get { return _xPixelPos - _xOffset; }
	        set
	        {
		        if (value != _xPixelPos)
		        {
			        _xPixelPos = value;
					RaisePropertyChanged("XPixelPos");
		        }
	        }
        }
        public double YPixelPos
        {
	        get { return _yPixelPos - _yOffset; }
	        set
	        {
		        if (value != _yPixelPos)
		        {
			        _yPixelPos = value;
					RaisePropertyChanged("YPixelPos");
		        }
	        }
        }
        public double WidthPixel
        {
	        get { return _widthPixel; }
	        set
	        {
		        if (value != _widthPixel)
		        {
			        _widthPixel = value;
					RaisePropertyChanged("WidthPixel");
		        }

	        }
        }
        public double HeightPixel
        {
	        get { return _heightPixel; }
	        set
	        {
		        if (value != _heightPixel)
		        {
			        _heightPixel = value;
					RaisePropertyChanged("HeightPixel");
		        }
	        }
        }
        /// <summary>
        /// Unlike the size and position setters, this raises a change even when the value is the
        /// same.
        /// </summary>
        public ROOM_ID RoomID
        {
            get { return _roomID; }
            set
            {
                _roomID = value;
                RaisePropertyChanged("RoomID");
            }
        }

        #endregion

        #region MEMBERS

        /// <summary>
        /// Protected, so derived classes share the same block. A null block leaves every value at
        /// its default and sets up no observer.
        /// </summary>
        protected Block _block;

        private PropertyObserver<BlockRoom> _observerBlockRoom;

        private double _xOffset;
        private double _yOffset;
        private double _xPixelPos;
        private double _yPixelPos;
        private double _widthPixel;
        private double _heightPixel;

        private ROOM_ID _roomID;

        #endregion


    }

}
