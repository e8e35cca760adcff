/*
 * Property view model for a meter block. It wraps the entry at index 0 of _meterGroup in a
 * StandardMeter_VM and lets callers show or hide that meter.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class MeterProperty_VM : BaseDSPBlockProperty_VM
    {
        #region private variables
        private const int _meterIndex = 0;
        #endregion

        #region initialization
        public MeterProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            Meter = new StandardMeter_VM(_meterGroup[_meterIndex]);
        }
        #endregion

        #region Public Properties
        public StandardMeter_VM Meter { get; private set; }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Only the meter's visibility changes. The meter view model itself is kept, so hiding and
        /// showing it again reuses the same object.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            Meter.IsVisible = enabled;
        }
        #endregion
    }
}
