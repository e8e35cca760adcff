using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Provides VM for controlling a compressor.  Control over threshold, ratio,
    /// soft knee, attack time, release time, gain, auto mode and bypass is
    /// provided, along with output and dynamics meters.
    /// </summary>
    public class CompressorProperty_VM : BaseDSPBlockProperty_VM, IBaseCompressor
    {
        #region ECM Parameters

        // Parameter indicies per ECM command #14
        private const int _levelECMIndex = 0;
        /// <summary>
        /// These are positions in the block's ECM parameter group and must match that layout. Gain
        /// uses _levelECMIndex (0), even though it is declared last below.
        /// </summary>
        private const int _thresholdECMIndex = 1;
        private const int _ratioECMIndex = 2;
        private const int _bypassECMIndex = 3;
        private const int _attackECMIndex = 4;
        private const int _releaseECMIndex = 5;
        private const int _kneeECMIndex = 6;
        private const int _automodeECMIndex = 7;

        #endregion

        #region Meter Groups

        // Note on Compressor and Limiters meters: 1st meter group is single meter with transparent output
        // transparent output value is ignored
        private const int _outputMTRIndex = 0;
        
        /// <summary>
        /// Index 0 is the output meter and index 1 is the dynamics meter, which reports gain
        /// reduction and sidechain.
        /// </summary>
        private const int _compressorDynamicsMTRIndex = 1;

        #endregion


        /// <summary>
        /// All controls are assigned once in the constructor. These auto-properties raise no change
        /// notification, so the view must bind after construction.
        /// </summary>
        public SystemLevel_VM Threshold { get; private set; }

        public SystemLevel_VM Ratio { get; private set; }

        public SystemLevel_VM Knee { get; private set; }

        public SystemLevel_VM Attack { get; private set; }

        public SystemLevel_VM Release { get; private set; }

        public SystemLevel_VM Gain { get; private set; }

        public Bool_VM AutoMode { get; private set; }

        public StandardMeter_VM OutputMeter { get; private set; }

        public CompressorLimiterMeter_VM CompressorDynamicsMeter { get; private set; }

        /// <summary>
        /// Construct a new Compressor property VM.   
        /// </summary>
        /// <param name="blockVM">
        /// Block VM representing the block that contains
        /// the compressor to be controlled via this property VM.
        /// </param>
        public CompressorProperty_VM(Block_VM blockVM) : base(blockVM)
        {

            // ECM Parameter Controls

            Threshold = new SystemLevel_VM(_paramGroupECM[_thresholdECMIndex],
                                                SYSTEMLEVEL_UNITS.DBFS, 1,
                                                SYSTEMLEVEL_UNITS.DEFAULT,
                                                SYSTEMLEVEL_UNITS.DEFAULT,
                                                SystemLevelOffsetMode.NORMAL);

            Ratio = new SystemLevel_VM(_paramGroupECM[_ratioECMIndex],
                                        SYSTEMLEVEL_UNITS.NTO1, 1,
                                        SYSTEMLEVEL_UNITS.DEFAULT,
                                        SYSTEMLEVEL_UNITS.DEFAULT,
                                        SystemLevelOffsetMode.NORMAL);

            Knee = new SystemLevel_VM(_paramGroupECM[_kneeECMIndex],
                                        SYSTEMLEVEL_UNITS.DB, 0,
                                        SYSTEMLEVEL_UNITS.DEFAULT,
                                        SYSTEMLEVEL_UNITS.DEFAULT,
                                        SystemLevelOffsetMode.NORMAL);

            Attack = new SystemLevel_VM(_paramGroupECM[_attackECMIndex],
                                        SYSTEMLEVEL_UNITS.MSEC, 0,
                                        SYSTEMLEVEL_UNITS.DEFAULT,
                                        SYSTEMLEVEL_UNITS.DEFAULT,
                                        SystemLevelOffsetMode.NORMAL);

            // Release, unlike the other levels, passes explicit MSEC and SEC units instead of
            // DEFAULT.
            Release = new SystemLevel_VM(_paramGroupECM[_releaseECMIndex],
                                                SYSTEMLEVEL_UNITS.MSEC, 0,
                                                SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC,
                                                SystemLevelOffsetMode.NORMAL);

            // Gain is bound to the level parameter at index 0.
            Gain = new SystemLevel_VM(_paramGroupECM[_levelECMIndex],
                                                SYSTEMLEVEL_UNITS.DB, 1,
                                                SYSTEMLEVEL_UNITS.DEFAULT,
                                                SYSTEMLEVEL_UNITS.DEFAULT,
                                                SystemLevelOffsetMode.NORMAL);

            AutoMode = new Bool_VM(_paramGroupECM[_automodeECMIndex]);

            // Meter controls

            OutputMeter = new StandardMeter_VM(_meterGroup[_outputMTRIndex]);

            // This replaces the NONE checkbox set up by the base constructor. The bypass node is
            // Output.NodeGroups[0].Nodes[0], so the block needs at least one output node.
            CompressorDynamicsMeter = new CompressorLimiterMeter_VM(_meterGroup[_compressorDynamicsMTRIndex]);

            //Since compressor only has one output bypass control, setup to use output node for the bypass BlockStateCheckbox. Functionality is also handled for mute and bypassall.
            SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, BlockVM.Output.NodeGroups[0].Nodes[0]);
        }

        /// <summary>
        /// This changes only the visibility of both meters; the parameter bindings are untouched.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            OutputMeter.IsVisible = enabled;
            CompressorDynamicsMeter.IsVisible = enabled;
        }
    }
}
