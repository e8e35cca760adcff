/*
 * Wraps one detected-device model for the view, copying its model ID, locate flag and serial
 * number into bindable properties and passing its health status on to the configured Device_VM.
 * The constructor seeds every property from the model and then registers a handler for each model
 * property, so later model changes keep the view model in step. Status is pushed to the configured
 * device at three points: when ConfiguredDeviceVM is set, when DeviceModel changes, and when the
 * model's Status changes. IsInLocate is the one property that also writes back to the model.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Model = Elsalix.Rooster.Model;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class DetectedDevice_VM : ViewModelBase
    {
        private Model.DetectedDevice _detectedDevice;
        private readonly PropertyObserver<Model.DetectedDevice> _observerDetectedDevice;

        private Device_VM _configuredDeviceVM;
        private DEVICE_MODEL _deviceModel;
        private bool _isInLocate;
        private bool _isDeviceDetected;
        private string _serialNumber = string.Empty;

        public DetectedDevice_VM(Device_VM deviceVM, Model.DetectedDevice detectedDevice)
        {
            // The model must be stored before ConfiguredDeviceVM is set, because that setter only
            // pushes the status when _detectedDevice is non-null.
            _detectedDevice = detectedDevice;

            ConfiguredDeviceVM = deviceVM;

            // Setting DeviceModel also derives IsDeviceDetected and may push the status again, so
            // the configured device sees the derived flag from the start.
            DeviceModel = Model_IDConverters.GetModelFromModelId(_detectedDevice.ModelID);
            IsInLocate = _detectedDevice.Locate;
            SerialNumber= _detectedDevice.SerialNumber;
            
            _observerDetectedDevice = new PropertyObserver<Model.DetectedDevice>(_detectedDevice)
                .RegisterHandler(n=>n.ModelID, n=>DeviceModel = Model_IDConverters.GetModelFromModelId(n.ModelID))
                .RegisterHandler(n=>n.Locate, n=>{IsInLocate=n.Locate;})
                .RegisterHandler(n => n.SerialNumber, n => { SerialNumber = n.SerialNumber; })
                .RegisterHandler(n => n.Status, n => updateDeviceStatus(n.Status));
        }

        /// <summary>
        /// Passes this along so Device_VM can read IsDeviceDetected and DeviceFamily. While no
        /// configured device is attached, status updates are dropped.
        /// </summary>
        private void updateDeviceStatus(Model.DeviceHealth? deviceHealth)
        {
            if (ConfiguredDeviceVM != null)
            {
                ConfiguredDeviceVM.UpdateDeviceStatus(deviceHealth, this);
            }
        }

        public Device_VM ConfiguredDeviceVM
        {
            get { return _configuredDeviceVM; }
            set
            {
                _configuredDeviceVM = value;

                if (_detectedDevice != null)
                {
                    updateDeviceStatus(_detectedDevice.Status);
                }
            }
        }

        public DEVICE_MODEL DeviceModel
        {
            get { return _deviceModel; }
            set
            {
                if (value != _deviceModel)
                {
                    _deviceModel = value;
                    RaisePropertyChanged("DeviceModel");
                    // DeviceFamily has no field of its own and is computed from the same model ID,
                    // so its bindings are refreshed together with DeviceModel.
                    RaisePropertyChanged("DeviceFamily");
                    // Any model other than DEFAULT counts as detected. This runs before the status
                    // push below, so Device_VM.UpdateDeviceStatus reads the new value.
                    IsDeviceDetected = _deviceModel == DEVICE_MODEL.DEFAULT ? false : true;
                    if (_detectedDevice != null)
                    {
                        updateDeviceStatus(_detectedDevice.Status);
                    }                   
                }
            }
        }

        public FAMILY_TYPE DeviceFamily
        {
            get
            {
                // Computed from the model ID on every read rather than cached.
                return Model_IDConverters.GetFamilyFromModelId(_detectedDevice.ModelID);
            }
        }

        public bool IsInLocate
        {
            get { return _isInLocate; }
            set
            {
                if (value != _isInLocate)
                {
                    _isInLocate = value;
                    RaisePropertyChanged("IsInLocate");

                    // The value is written back only when it differs, so a change that came from
                    // the model's own Locate handler is not sent back to the model.
                    if (_isInLocate != _detectedDevice.Locate)
                    {
                        _detectedDevice.Locate = _isInLocate;
                    }
                }
            }
        }

        public bool IsDeviceDetected
        {
            get { return _isDeviceDetected; }
            set
            {
                if (value != _isDeviceDetected)
                {
                    _isDeviceDetected = value;
                    RaisePropertyChanged("IsDeviceDetected");
                }
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                // Unlike the other setters, this one has no equality check, so it raises a change
                // on every assignment.
                _serialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }
    }
}
