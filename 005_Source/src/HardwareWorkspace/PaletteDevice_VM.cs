/*
 * View models for entries of the hardware palette, the items a user drags onto ports in the
 * hardware workspace. The base class holds family, model and name, and acts as the drag source.
 * Starting a drag tags it "HardwarePalette", carries this object as data, sets the global drag
 * flag and asks the host device to highlight drop targets for this family; ending a drag clears
 * both. The EXP, RAD and DR subclasses set their family in the constructor, return a fixed cursor
 * type and build their description strings on first read from the model name.
 */
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;
using Elsalix.BridaNix.DnD;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class HardwarePaletteDevice_VM : GalaSoft.MvvmLight.ViewModelBase, IDragSource
    {
        #region Private Variables
        private string _name = string.Empty;
        private FAMILY_TYPE _family;
        private DEVICE_MODEL _model;
        #endregion Private Variables

        #region Public Properties
        public FAMILY_TYPE Family
        {
            get { return _family; }
            set
            {
                _family = value;
                RaisePropertyChanged("Family");
            }
        }

        public DEVICE_MODEL Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // Name follows Model. A Name set afterwards overrides it until the next Model set.
                Name = _model.ToString();
                RaisePropertyChanged("Model");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        #endregion Public Properties

        #region DnD Methods
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // The operation starts as none; Port_VM.DragOver later chooses copy when the pointer
            // is over a hovered target. Port_VM.DragOver and Drop compare against the name
            // "HardwarePalette" to tell palette drags from workspace drags.
            dragSourceInfo.Operation = DragDropOp.DNDNone;
            dragSourceInfo.Name = "HardwarePalette";
            dragSourceInfo.Data = this;
            VMLocator.MainStatic.IsDragInProgress = true;
            // A null source port and a false RAD-port flag mark this as a palette drag rather than
            // a drag from an existing port.
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.HighlightDropTargets("HardwarePalette", Family, null, false);
        }

        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            VMLocator.MainStatic.IsDragInProgress = false;
            // Mirrors StartDrag, so the drag flag and target highlights do not stay set after the
            // drag ends.
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.UnhighlightDropTargets();
        }
        #endregion
    }

    public class HardwarePaletteEXP_VM : HardwarePaletteDevice_VM
    {
        #region Private Variables
        private string _functionality = string.Empty;
        #endregion Private Variables

        #region Constructors
        public HardwarePaletteEXP_VM()
            : base()
        {
            Family = FAMILY_TYPE.EXP;
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// For default cursor, set this to ElsalixCursorType.NULL
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get { return ElsalixCursorType.EXP; }
        }

        public string Functionality
        {
            get
            {
                // Built on first read. The format text from SH.Get for the Functionality key goes
                // to SH.Format with the model name, and that result goes to SH.Get again. The
                // cache test is IsNullOrEmpty, so an empty result is rebuilt on every read. The
                // getter raises no change notification, and a Model set after the first read
                // leaves the old text in place.
                if (string.IsNullOrEmpty(_functionality))
                {
                    _functionality = SH.Get(SH.Format(SH.Get(@"String.Hardware.ModelPicker.Functionality_Format"), this.Model.ToString()));
                }
                return _functionality;
            }
            set
            {
                _functionality = value;
                RaisePropertyChanged("Functionality");
            }
        }
        #endregion Public Properties
    }

    public class HardwarePaletteRAD_VM : HardwarePaletteDevice_VM
    {
        #region Private Variables
        private string _input = string.Empty;
        private string _output = string.Empty;
        private string _control = string.Empty;
        #endregion Private Variables

        #region Constructors
        public HardwarePaletteRAD_VM()
            : base()
        {
            Family = FAMILY_TYPE.RAD;
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// For default cursor, set this to ElsalixCursorType.NULL
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get { return ElsalixCursorType.RAD; }
        }

        public string Input
        {
            get
            {
                // Same two-step build and caching as the EXP Functionality text, using the Input
                // format key.
                if (string.IsNullOrEmpty(_input))
                {
                    _input = SH.Get(SH.Format(SH.Get(@"String.Hardware.ModelPicker.Input_Format"), this.Model.ToString()));
                }
                return _input;
            }
            set
            {
                _input = value;
                RaisePropertyChanged("Input");
            }
        }

        public string Output
        {
            get
            {
                // Same as Input, using the Output format key.
                if (string.IsNullOrEmpty(_output))
                {
                    _output = SH.Get(SH.Format(SH.Get(@"String.Hardware.ModelPicker.Output_Format"), this.Model.ToString()));
                }
                return _output;
            }
            set
            {
                _output = value;
                RaisePropertyChanged("Output");
            }
        }

        public string Control
        {
            get
            {
                // Same as Input, using the Control format key.
                if (string.IsNullOrEmpty(_control))
                {
                    _control = SH.Get(SH.Format(SH.Get(@"String.Hardware.ModelPicker.Control_Format"), this.Model.ToString()));
                }
                return _control;
            }
            set
            {
                _control = value;
                RaisePropertyChanged("Control");
            }
        }
        #endregion
    }

    public class HardwarePaletteDR_VM : HardwarePaletteDevice_VM
    {
        #region Private Variables
        private string _control = string.Empty;
        #endregion Private Variables

        #region Constructors
        public HardwarePaletteDR_VM()
            : base()
        {
            Family = FAMILY_TYPE.DR; ;
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// For default cursor, set this to ElsalixCursorType.NULL
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get { return ElsalixCursorType.DR; }
        }

        public string Control
        {
            get
            {
                if (string.IsNullOrEmpty(_control))
                {
                    // Same build and caching as the RAD Control text, with the same Control format
                    // key. A RAD and a DR palette entry of the same model therefore get the same
                    // text.
                    _control = SH.Get(SH.Format(SH.Get(@"String.Hardware.ModelPicker.Control_Format"), this.Model.ToString()));
                }
                return _control;
            }
            set
            {
                _control = value;
                RaisePropertyChanged("Control");
            }
        }
        #endregion
    }
}
