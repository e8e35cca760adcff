/*
 * Connects a DR device's backlight minimum and maximum to integer properties for the hardware
 * property window, using the base class's divide-by-ten conversions. This happens only when the
 * device view model reports backlight settings and the device really is a DR. In that case the
 * constructor seeds both values, builds a spinner view model and observes the model, so outside
 * changes reach the properties. The setters push edits back to the model only when the converted
 * values differ. They report model exceptions through GH.Oops and do not rethrow them.
 */
using System;

using GalaSoft.MvvmLight;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class BaseDRProperty_VM : BaseHardwareProperty_VM
    {
        #region Private Member Variables

        private DR _deviceDR;

        private readonly PropertyObserver<DR> _observerDR = null;
        private PropertyObserver<BackLightSpinner_VM> _observerBacklightSpinner = null;

        private int _backlightMin;
        private int _backlightMax;
        #endregion // Private Member Variables

        #region Constructor
        
        public BaseDRProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            _deviceDR = DeviceVM.Device as DR;

            // This is a flag test on the property set. If backlight support is missing or the
            // device is not a DR, the spinner and observer stay null and both values stay 0.
            if ((DeviceVM.PropertySet & DEVICE_PROPERTYSET.BacklightSettings) == DEVICE_PROPERTYSET.BacklightSettings && 
                _deviceDR != null)
            {
                BacklightMin = BacklightMinMax_MToVM(_deviceDR.BacklightMin);
                BacklightMax = BacklightMinMax_MToVM(_deviceDR.BacklightMax);

                BacklightSpinnerVM = new BackLightSpinner_VM(_deviceDR);

                _observerDR = new PropertyObserver<DR>(_deviceDR)
                    .RegisterHandler(n => n.BacklightMin, n =>
                    {
                        BacklightMin = BacklightMinMax_MToVM(n.BacklightMin);
                    })
                    .RegisterHandler(n => n.BacklightMax, n =>
                    {
                        BacklightMax = BacklightMinMax_MToVM(n.BacklightMax);
                    });
            }

            HelpTopicID = 1283;
        }

        #endregion // Constructor

        #region Specific Interface

        public BackLightSpinner_VM BacklightSpinnerVM { get; private set; }

        public int BacklightMin
        {
            get
            {
                return _backlightMin;
            }

            set
            {
                // An unchanged value returns at once, so the observer handler setting the same
                // value again does nothing.
                if (value != _backlightMin)
                {
                    _backlightMin = value;
                    RaisePropertyChanged("BacklightMin");

                    try
                    {
                        // The comparison is made in view-model units. A model value of 55.0 gives
                        // 5, so entering 5 writes nothing, while entering 6 writes 60.0.
                        if (_backlightMin != BacklightMinMax_MToVM(_deviceDR.BacklightMin))
                        {
                            _deviceDR.BacklightMin = BacklightMinMax_VMToM(_backlightMin);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The new view-model value is kept even when the model throws. The error
                        // is shown as an alert and execution continues.
                        GH.Oops("Model",
                                "DR",
                                "BacklightMin",
                                "",
                                ex,
                                OOPS.Alert | OOPS.Continue);
                    }
                }
            }
        }
        
        public int BacklightMax
        {
            get
            {
                return _backlightMax;
            }

            set
            {
                if (value != _backlightMax)
                {
                    _backlightMax = value;
                    RaisePropertyChanged("BacklightMax");
                    try
                    {
                        // Uses the same unit comparison as BacklightMin. For example, a model
                        // value of 99.0 gives 9, and entering 10 writes 100.0.
                        if (_backlightMax != BacklightMinMax_MToVM(_deviceDR.BacklightMax))
                        {
                            _deviceDR.BacklightMax = BacklightMinMax_VMToM(_backlightMax);
                        }
                    }
                    catch (Exception ex)
                    {
                        GH.Oops("Model",
                                "DR",
                                "BacklightMax",
                                "",
                                ex,
                                OOPS.Alert | OOPS.Continue);
                    }
                }
            }
        }

        #endregion // Specific Interface
    }
}
