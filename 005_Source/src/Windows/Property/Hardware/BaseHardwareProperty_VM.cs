/*
 * Base for hardware property window view models. It holds the device view model and titles the
 * window from that device's name. It also provides conversions between model and view-model values
 * for the backlight range, the backlight timeout and the LED intensity.
 */
using GalaSoft.MvvmLight;

using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.Utilities;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class BaseHardwareProperty_VM : BaseProperty_VM
    {
        #region Private Member Variables

        private Device_VM _deviceVM;

        #endregion // Private Member Variables

        #region Specific Interface

        public Name_VM NameVM { get; private set; }
        
        public BaseHardwareProperty_VM(Device_VM deviceVM)
            : base(WINDOW_OWNER.HARDWARE)
        {
            DeviceVM = deviceVM;
        }

        public Device_VM DeviceVM
        {
            get
            {
                return _deviceVM;
            }

            set
            {
                _deviceVM = value;

                // The title changes only when a name is available; a null device keeps the earlier
                // title.
                if (_deviceVM != null && _deviceVM.NameVM != null)
                {
                    this.PropertyWindowTitle = _deviceVM.NameVM.Name;
                }
            }
        }

        /// <summary>
        /// Divides by 10 and truncates, and any value of zero or below gives 0. For example, 47.9
        /// gives 4.
        /// </summary>
        public int BacklightMinMax_MToVM(float value)
        {
            float tmp = (float)value;
            int rVal = 0;
            if (tmp <= 0)
            {
                rVal = 0;
            }
            else
            {
                rVal = (int)(tmp / 10);
            }

            return rVal;
        }

        /// <summary>
        /// Multiplies by 10, and any value of zero or below gives 0.0. So 4 gives 40.0, which means
        /// converting 47.9 and back yields 40.0.
        /// </summary>
        public float BacklightMinMax_VMToM(int value)
        {
            int tmp = (int)value;
            float retVal = 0.0f;
            if (tmp <= 0)
            {
                retVal = 0.0f;
            }
            else
            {
                retVal = tmp * 10.0f;
            }

            return retVal;
        }

        /// <summary>
        /// Uses integer division by 1000, which truncates: 2500 gives 2 and 0 gives 0.
        /// </summary>
        public int BacklightTimeout_MToVM(uint value)
        {
            if (value > 0)
            {
                return (int)value / 1000;
            }

            return 0;
        }

        /// <summary>
        /// Shifts the model value down by one, so 1 gives 0 and 0 gives -1.
        /// </summary>
        public int LEDIntensity_MToVM(uint value)
        {
            return (int)value - 1;
        }

        /// <summary>
        /// Adds the one back, so 0 gives 1.
        /// </summary>
        public uint LEDIntensity_VMToM(int value)
        {
            return ((uint)value) + 1;
        }

        #endregion // Specific Interface
    }
}
