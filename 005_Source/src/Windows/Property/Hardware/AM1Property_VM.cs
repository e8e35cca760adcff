/*
 * Property window view model for an AM1 device. The base class stores the device view model and
 * sets the window title, and this class only keeps a typed AM1 reference and sets the help topic.
 */
using GalaSoft.MvvmLight;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class AM1Property_VM : BaseHardwareProperty_VM
    {
        #region Private Member Variables

        private AM1 _deviceAM1;

        private readonly PropertyObserver<AM1> _observerAM1 = null;
        #endregion // Private Member Variables
        #region Constructor

        public AM1Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // The 'as' cast gives null when the device is not an AM1.
            _deviceAM1 = DeviceVM.Device as AM1;

            HelpTopicID = 1301;
        }

        #endregion // Constructor
    }
}
