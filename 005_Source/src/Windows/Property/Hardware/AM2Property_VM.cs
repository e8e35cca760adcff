/*
 * Property window view model for an AM2 device. The base class stores the device view model and
 * sets the window title, and this class only keeps a typed AM2 reference and sets the help topic.
 */
using GalaSoft.MvvmLight;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class AM2Property_VM : BaseHardwareProperty_VM
    {
        #region Private Member Variables

        private AM2 _deviceAM2;

        private readonly PropertyObserver<AM2> _observerAM2 = null;
        #endregion // Private Member Variables
        #region Constructor

        public AM2Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // The 'as' cast gives null when the device is not an AM2.
            _deviceAM2 = DeviceVM.Device as AM2;

            HelpTopicID = 1301;
        }

        #endregion // Constructor
    }
}
