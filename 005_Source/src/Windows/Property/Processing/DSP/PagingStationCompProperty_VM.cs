/*
 * Property view model for a compressor block. The constructor binds Threshold, Ratio and Gain
 * editors to fixed slots of the ECM parameter group provided by the base class, and binds two
 * meter view models to fixed slots of the meter group. It then ties the block's bypass checkbox to
 * another ECM slot. The index constants must match the order in which the block stores its
 * parameters and meters; a wrong index silently binds a control to a different parameter.
 * EnableMeters shows or hides both meters together.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PagingStationCompProperty_VM : BaseDSPBlockProperty_VM, IBaseCompressor
    {
        #region Constructors
        /// <summary>
        /// The base constructor runs first; the ECM parameter group and meter group indexed below
        /// are read only after it has finished.
        /// </summary>
        public PagingStationCompProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            //ECM parameters
            Threshold = new SystemLevel_VM(this._paramGroupECM[_thresholdECMIndex], SYSTEMLEVEL_UNITS.DBFS, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            Ratio = new SystemLevel_VM(this._paramGroupECM[_ratioECMIndex], SYSTEMLEVEL_UNITS.NTO1, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            Gain = new SystemLevel_VM(this._paramGroupECM[_gainECMIndex], SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);

            //Meters
            this.OutputMeter = new StandardMeter_VM(this._meterGroup[_outputMTRIndex]);
            // A CompressorLimiterMeter_VM, unlike the plain StandardMeter_VM used for the output,
            // is built on meter slot 1.
            this.CompressorDynamicsMeter = new CompressorLimiterMeter_VM(this._meterGroup[_compressorDynamicsMTRIndex]);

            //BlockStateCheckbox
            SetupBlockStateCheckbox(this._paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS);
        }
        #endregion Constructors

        #region public Properties
        public SystemLevel_VM Threshold { get; private set; }
        public SystemLevel_VM Ratio { get; private set; }
        public SystemLevel_VM Gain { get; private set; }
        public StandardMeter_VM OutputMeter { get; private set; }
        public CompressorLimiterMeter_VM CompressorDynamicsMeter { get; private set; }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Sets the same visibility on both meters, so they are always shown or hidden as a pair.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            OutputMeter.IsVisible = enabled;
            CompressorDynamicsMeter.IsVisible = enabled;
        }
        #endregion Methods

        #region Constants
        //ECM
        private const int _thresholdECMIndex = 2;
        /// <summary>
        /// Slots within the ECM parameter group. Gain sits at slot 14, apart from the others, and
        /// the bypass flag at slot 4 feeds the block-state checkbox.
        /// </summary>
        private const int _ratioECMIndex = 3;
        private const int _bypassECMIndex = 4;
        private const int _gainECMIndex = 14;

        //Meter
        private const int _outputMTRIndex = 0;
        /// <summary>
        /// Slots within the meter group: output at 0, compressor dynamics at 1.
        /// </summary>
        private const int _compressorDynamicsMTRIndex = 1;
        #endregion
    }
}
