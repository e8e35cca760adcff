using System;
using GalaSoft.MvvmLight;
using System.Windows;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// View model for the drop rectangle shown while dragging. It is hidden by moving it offscreen,
    /// not by collapsing it, and it starts hidden.
    /// </summary>
    public class RoomDropTarget_VM : ViewModelBase
    {
        // -1000 is offscreen such that the drop target is not visible
        private Thickness _xyPixelPos = new Thickness(-1000, -1000, 0, 0);
        /// <summary>
        /// Width and height default to one room unit each. Their setters raise a change every time,
        /// even for the same value.
        /// </summary>
        private Double _width = RoomCombineUtil.GetRoomUnits_Horz();
        private Double _height = RoomCombineUtil.GetRoomUnits_Vert();
        private Boolean _isValidDropLocation = true;

        public RoomDropTarget_VM()
        {
            // Hide also sets IsValidDropLocation to false. So although the field starts true, a
            // new target stays disabled until something enables it again.
            Hide();
        }

        // Update the coordinates of the drop target
        public void UpdatePosition(Double x, Double y)
        {
            // Top left corner is offset by one pixel up and left
            this.XYPixelPos = new Thickness(x - 1, y - 1, 0, 0);
        }

        // Move the drop target off screen to hide it
        public void Hide()
        {
            // -1000 puts the drop target offscreen
            this.XYPixelPos = new Thickness(-1000, -1000, 0, 0);

            // False disables the drop target while offscreen
            this.IsValidDropLocation = false;
        }

        public Thickness XYPixelPos
        {
            get
            {
                return _xyPixelPos;
            }
            set
            {
                // Thickness compares by value, so sending the same position twice raises no
                // change.
                if (value != _xyPixelPos)
                {
                    _xyPixelPos = value;
                    this.RaisePropertyChanged("XYPixelPos");
                }
            }
        }

        public Double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                this.RaisePropertyChanged("Width");
            }
        }

        public Double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                this.RaisePropertyChanged("Height");
            }
        }

        // Meant to be used as enable switch for interaction behaviors
        public Boolean IsValidDropLocation
        {
            get
            {
                return _isValidDropLocation;
            }
            set
            {
                if (_isValidDropLocation != value)
                {
                    _isValidDropLocation = value;
                    this.RaisePropertyChanged("IsValidDropLocation");
                }
            }
        }
    }
}
