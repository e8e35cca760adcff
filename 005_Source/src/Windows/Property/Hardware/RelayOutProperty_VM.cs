/*
 * Mirrors a logic relay control's selected mode index as a RELAYOUT_CONTROL_MODE for the property
 * window. The constructor seeds ControlMode from the control and observes SelectedModeIndex, so
 * outside changes flow in. The setter writes back only when the index differs, which ends the
 * observer round trip. The device view model must be a LogicRelayIO_VM, because each access uses a
 * direct cast that throws for any other type.
 */
using System.Resources;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class RelayOutProperty_VM : BaseHardwareProperty_VM
    {
        #region Private Members

        private readonly PropertyObserver<DeviceControl> _observerDeviceControl = null;

        private RELAYOUT_CONTROL_MODE _controlMode;
        #endregion // Private Members
        #region Constructor

        public RelayOutProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // The enum value is the raw index, so an index with no named member still converts
            // without error.
            ControlMode = (RELAYOUT_CONTROL_MODE)(((LogicRelayIO_VM)DeviceVM).DeviceControl.SelectedModeIndex);

            _observerDeviceControl = new PropertyObserver<DeviceControl>(((LogicRelayIO_VM)DeviceVM).DeviceControl)
                .RegisterHandler(n => n.SelectedModeIndex, n =>
                {
                    ControlMode = (RELAYOUT_CONTROL_MODE)(n.SelectedModeIndex);
                });

            HelpTopicID = 1480;
        }
        #endregion // Constructor
        #region Specific Interface
        
        public RELAYOUT_CONTROL_MODE ControlMode
        {
            get
            {
                return _controlMode;
            }
            
            set
            {
                // An equal value returns at once, so the observer handler reassigning the same
                // mode raises nothing.
                if (value != _controlMode)
                {
                    _controlMode = value;
                    RaisePropertyChanged("ControlMode");

                    // The model is written only on a real difference, which stops a model change
                    // from echoing back.
                    if ((uint)_controlMode != ((LogicRelayIO_VM)DeviceVM).DeviceControl.SelectedModeIndex)
                    {
                        ((LogicRelayIO_VM)DeviceVM).DeviceControl.SelectedModeIndex = (uint)_controlMode;
                    }
                }
            }
        }
        #endregion // Specific Interface
    }
}
