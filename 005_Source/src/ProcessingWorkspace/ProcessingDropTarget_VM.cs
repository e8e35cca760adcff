/*
 * Tracks a drop-target marker for drag and drop in the processing workspace. It holds a pixel
 * position exposed as a Thickness, the view model the marker is over, and the block type it shows.
 * Callers move the marker with UpdatePosition and set its target with UpdateType. Hide parks the
 * marker at (-1000, -1000) and resets the type to DEFAULT, which lets UpdateType pick a type from
 * the next target. AudioDeviceName reads the parent device name of an audio-port target.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    public class ProcessingDropTarget_VM : ViewModelBase
    {
        #region private variables
        private BLOCK_TYPE _type;
        private ViewModelBase _vmb;
        /// <summary>
        /// Starts at the same parked position that Hide uses; the constructor also calls Hide, so
        /// Type starts at DEFAULT too.
        /// </summary>
        private Thickness _xyPixelPos = new Thickness(-1000, -1000, 0, 0);
        #endregion private variables
        #region public variables


        #endregion public variables


        #region public methods
        public ProcessingDropTarget_VM()
        {
            this.Hide();
        }

        public void UpdateType(ViewModelBase targetVM)
        {
            this.TargetVM = targetVM;
            // A type is chosen only while Type is still DEFAULT, so the first matching target
            // after Hide fixes the type. TargetVM is still replaced on every call. A target that
            // is neither kind, or a port with no AudioPort, leaves the type at DEFAULT.
            if (Type == BLOCK_TYPE.DEFAULT)
            {
                if (targetVM is ProcessingPalette_HostProcessing_Block_VM)
                    this.Type = (targetVM as ProcessingPalette_HostProcessing_Block_VM).Type;
                else  if ((targetVM is AudioPort_VM) && ((targetVM as AudioPort_VM).AudioPort) != null)
                {
                    this.Type = Model_IDConverters.GetBlockTypeFromBlockTypeId((targetVM as AudioPort_VM).AudioPort.BlockTypeID);
                }
           
            }
        }

        public void UpdatePosition(double x, double y)
        {
            this.XYPixelPos = new Thickness(x, y, 0d, 0d);
        }

        public void Hide()
        {
            this.XYPixelPos = new Thickness(-1000, -1000, 0, 0);
            this.Type = BLOCK_TYPE.DEFAULT;
        }
        #endregion public methods


        #region public properties


        public Thickness XYPixelPos
        {
            get
            {
                return _xyPixelPos;
            }
            set
            {
                // Thickness equality compares all four sides, so only a real move raises
                // XYPixelPos.
                if (value != _xyPixelPos)
                {
                    _xyPixelPos = value;
                    base.RaisePropertyChanged("XYPixelPos");
                }
            }
        }

        public BLOCK_TYPE Type
        {
            get
            {
                return _type;
            }
            set
            {
                // Unlike XYPixelPos, this raises a change even when the same type is set again, as
                // Hide does on each call.
                _type = value;
                base.RaisePropertyChanged("Type");             
            }
        }

        public ViewModelBase TargetVM
        {
            get
            {
                return _vmb;
            }
            set
            {
                _vmb = value;
                base.RaisePropertyChanged("TargetVM");
            }
        }


        public string AudioDeviceName
        {
            get
            {
                string name = string.Empty;
                try
                {
                    // This throws when TargetVM is not an AudioPort_VM (the as-cast yields null),
                    // when the port or its parent device is missing, or when the parent is not an
                    // ObservableRenamable. Each of these cases lands in the catch and returns the
                    // fixed name.
                    name = ((ObservableRenamable)(this.TargetVM as AudioPort_VM).AudioPort.ParentDevice).Name;
                }
                catch (Exception)
                {
                    //HACK: Used to asign the drag hints when the TargetVM is null
                    name = "RAD1 (1)";
                }
                return name;
            }
        }

        #endregion public properties


        #region event handlers
   
        #endregion event handlers
    }
}
