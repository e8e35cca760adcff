/*
 * Builds the ducker's controls from the block's ECM parameter group by fixed positions. Each level
 * parameter is wrapped in a SystemLevel_VM with its unit, and the two switches are wrapped in
 * Bool_VM. The dynamics meter is taken from the first meter group. The bypass parameter is not
 * exposed as its own property; instead it is rebound to the inherited block-state checkbox, which
 * ties it to the block state and the first output node.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Provides VM for controlling a ducker.    
    /// </summary>
    public class DuckerProperty_VM : BaseDSPBlockProperty_VM
    {
        #region ECM Parameters

        // Parameter indicies per ECM command #14
        private const int _thresholdECMIndex = 0;
        /// <summary>
        /// These constants index into _paramGroupECM and must match the block's parameter order. A
        /// wrong index silently binds a control to a different parameter.
        /// </summary>
        private const int _depthECMIndex = 1;
        private const int _attackECMIndex = 2;
        private const int _releaseECMIndex = 3;
        private const int _holdECMIndex = 4;
        private const int _lowCutFreqECMIndex = 5;
        private const int _highCutFreqECMIndex = 6;
        /// <summary>
        /// The bypass parameter is consumed only by SetupBlockStateCheckbox at the end of the
        /// constructor.
        /// </summary>
        private const int _bypassECMIndex = 7;
        private const int _forceDuckECMIndex = 8;
        private const int _mixSideChainECMIndex = 9;

        #endregion

        #region Meter Groups

        // Note on Ducker meters: 1st meter group is single meter with transparent output
        // transparent output value is ignored

        private const int _duckerDynamicsMTRIndex = 0;

        #endregion              
        /// <summary>
        /// Every control property has a private setter and is assigned once, in the constructor.
        /// </summary>
        public SystemLevel_VM Threshold { get; private set; }

        public SystemLevel_VM Depth { get; private set; }

        public SystemLevel_VM Attack { get; private set; }

        public SystemLevel_VM Release { get; private set; }

        public SystemLevel_VM Hold { get; private set; }

        public SystemLevel_VM LowCutFreq { get; private set; }

        public SystemLevel_VM HighCutFreq { get; private set; }

        public Bool_VM ForceDuck { get; private set; }

        public Bool_VM MixSideChain { get; private set; }

        /// <summary>
        /// Wraps meter group 0; the ducker uses no other meter group.
        /// </summary>
        public DuckerMeter_VM DuckerDynamicsMeter { get; private set; }

        /// <summary>
        /// Construct a new Ducker property VM.    
        /// </summary>
        /// <param name="blockVM">
        /// Block VM representing the block that contains
        /// the Ducker to be controlled via this property VM.
        /// </param>
        public DuckerProperty_VM(Block_VM blockVM) : base(blockVM)
        {

            // ECM Parameter Controls          

            Threshold = new SystemLevel_VM(_paramGroupECM[_thresholdECMIndex],
                                            SYSTEMLEVEL_UNITS.DBFS, 1,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SystemLevelOffsetMode.NORMAL);

            // Depth is expressed in dB.
            Depth = new SystemLevel_VM(_paramGroupECM[_depthECMIndex],
                                            SYSTEMLEVEL_UNITS.DB, 0,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SystemLevelOffsetMode.NORMAL);

            // Attack is in milliseconds but passes 2 where the other time controls pass 0.
            Attack = new SystemLevel_VM(_paramGroupECM[_attackECMIndex],
                                            SYSTEMLEVEL_UNITS.MSEC, 2,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SystemLevelOffsetMode.NORMAL);

            // Release and Hold pass explicit unit pairs, MSEC/SEC and SEC/SEC, where the other
            // controls pass DEFAULT.
            Release = new SystemLevel_VM(_paramGroupECM[_releaseECMIndex],
                                            SYSTEMLEVEL_UNITS.MSEC, 0,
                                            SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC,
                                            SystemLevelOffsetMode.NORMAL);

            Hold = new SystemLevel_VM(_paramGroupECM[_holdECMIndex],
                                            SYSTEMLEVEL_UNITS.SEC, 1,
                                            SYSTEMLEVEL_UNITS.SEC, SYSTEMLEVEL_UNITS.SEC,
                                            SystemLevelOffsetMode.NORMAL);

            // Both cut frequencies use HZ with identical settings.
            LowCutFreq = new SystemLevel_VM(_paramGroupECM[_lowCutFreqECMIndex],
                                            SYSTEMLEVEL_UNITS.HZ, 0,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SystemLevelOffsetMode.NORMAL);

            HighCutFreq = new SystemLevel_VM(_paramGroupECM[_highCutFreqECMIndex],
                                            SYSTEMLEVEL_UNITS.HZ, 0,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SYSTEMLEVEL_UNITS.DEFAULT,
                                            SystemLevelOffsetMode.NORMAL);       

            // ForceDuck and MixSideChain are bound directly to their ECM parameters as booleans.
            ForceDuck = new Bool_VM(_paramGroupECM[_forceDuckECMIndex]);

            MixSideChain = new Bool_VM(_paramGroupECM[_mixSideChainECMIndex]);

            // Meter controls            

            DuckerDynamicsMeter = new DuckerMeter_VM(_meterGroup[_duckerDynamicsMTRIndex]);

            // Replaces the base class's placeholder checkbox. Checking it sets the block to
            // BYPASSED and sets IsBypassed on the first node of the first output node group, so
            // the block's output must have at least one such node.
            SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, BlockVM.Output.NodeGroups[0].Nodes[0]);
        }

        /// <summary>
        /// Affects only the visibility of the single dynamics meter.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            DuckerDynamicsMeter.IsVisible = enabled;
        }
    }
}
