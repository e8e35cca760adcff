/*
 * Drives a gate meter from a Meter model. The base class's observer copies Meter1DataValue
 * straight into SidechainValue and turns Meter2DataValue into the Gated flag. When the meter is
 * disabled, the enable callback parks the sidechain reading at 0.
 */
using System;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class GateMeter_VM:MeterBase_VM
    {
        #region Constructors
        public GateMeter_VM(Meter meter)
            : base(meter, true)
        {
            // Gated is true whenever the second reading is below -0.1. For example, -0.5 gives
            // true, while -0.1 or 0 gives false.
            _observer.RegisterHandler(n => n.Meter1DataValue, n => SidechainValue = n.Meter1DataValue).RegisterHandler(n => n.Meter2DataValue, n => Gated = (n.Meter2DataValue < _gateThreshold));
            _onEnabledChanged = handleEnableChanges;
        }
        #endregion

        #region Properties
        public double SidechainValue
        {
            get
            {
                return _sidechainValue;
            }
            set
            {
                if (this._sidechainValue != value)
                {
                    this._sidechainValue = value;
                    this.RaisePropertyChanged("SidechainValue");
                }
            }
        }

        public bool Gated
        {
            get
            {
                return _gated;
            }
            set
            {
                if (_gated != value)
                {
                    _gated = value;
                    this.RaisePropertyChanged("Gated");
                }
            }
        }
        #endregion

        #region Methods

        private void handleEnableChanges(bool enabled)
        {
            if(!enabled)
            {
                // Only the disable transition resets anything. Gated keeps its last value, and
                // re-enabling just waits for the next reading.
                SidechainValue = _disabledSidechainValue;
            }
        }
        #endregion

        #region Member Variables

        private const Double _disabledSidechainValue = 0;
        private const Double _gateThreshold = -0.1;

        private Double _sidechainValue;
        private Boolean _gated;
        #endregion
    }
}
