/*
 * Exposes an SBR device's LED intensity and off-at-minimum flag for editing, kept in step with the
 * model in both directions. The model is read and observed only when the device's property set
 * includes LEDSettings and the device is an SBR. Intensity crosses between model and view scales
 * through LEDIntensity_MToVM and LEDIntensity_VMToM. Both setters write back only when the model
 * differs and report exceptions through GH.Oops.
 */
using System;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class SBRProperty_VM : BaseHardwareProperty_VM
    {
        public SBRProperty_VM
        (
            Device_VM deviceVM
        ):
        base(deviceVM)
        {
            // The as cast yields null for a device that is not an SBR.
            _deviceSBR = this.DeviceVM.Device as SBR;

            if
            (
                ((DeviceVM.PropertySet & DEVICE_PROPERTYSET.LEDSettings) == DEVICE_PROPERTYSET.LEDSettings) &&
                (_deviceSBR != null)
            )
            {
                // The setter runs here, but the model already holds the same value, so nothing is
                // written back.
                this.LEDIntensity = this.LEDIntensity_MToVM(_deviceSBR.LEDIntensity);
                this.LEDOffAtMin = _deviceSBR.LEDOffAtMin;
                
                _observerSBR =
                new PropertyObserver<SBR>(_deviceSBR)
                .RegisterHandler
                (
                    n => n.LEDIntensity,
                    n => this.LEDIntensity = this.LEDIntensity_MToVM(n.LEDIntensity)
                )
                .RegisterHandler
                (
                    n => n.LEDOffAtMin,
                    n => this.LEDOffAtMin = n.LEDOffAtMin
                );
            }

            this.HelpTopicID = HelpTopicIdDef.Hardware_SBRLED;
        }
        
        private int _ledIntensity;
        public int LEDIntensity
        {
            get
            {
                return _ledIntensity;
            }
            set
            {
                if(value != _ledIntensity)
                {
                    _ledIntensity = value;
                    RaisePropertyChanged("LEDIntensity");

                    try
                    {
                        // Compares on the view scale so observer updates are not converted and
                        // written back. When _deviceSBR is null, this access throws. The exception
                        // goes to GH.Oops while the local value and its notification still change.
                        if(_ledIntensity != LEDIntensity_MToVM(this._deviceSBR.LEDIntensity))
                        {
                            _deviceSBR.LEDIntensity = this.LEDIntensity_VMToM(_ledIntensity);
                        }
                    }
                    catch(Exception ex)
                    {
                        GH.Oops("Model", "SBR", "LEDIntensity", "", ex);
                    }
                }
            }
        }

        private bool _ledOffAtMin;
        public bool LEDOffAtMin
        {
            get
            {
                return _ledOffAtMin;
            }
            set
            {
                if(value != _ledOffAtMin)
                {
                    _ledOffAtMin = value;
                    RaisePropertyChanged("LEDOffAtMin");

                    try
                    {
                        // Same pattern as LEDIntensity: the model is written only on a difference,
                        // and a null device ends in GH.Oops.
                        if(_ledOffAtMin != this._deviceSBR.LEDOffAtMin)
                        {
                            _deviceSBR.LEDOffAtMin = _ledOffAtMin;
                        }
                    }
                    catch(Exception ex)
                    {
                        GH.Oops("Model", "SBR", "LEDOffAtMin", "", ex);
                    }
                }
            }
        }

    #region Data

        private SBR _deviceSBR;
        /// <summary>
        /// Stays null when the LED settings condition in the constructor fails.
        /// </summary>
        private readonly PropertyObserver<SBR> _observerSBR;
        
    #endregion //Data
    }
}
