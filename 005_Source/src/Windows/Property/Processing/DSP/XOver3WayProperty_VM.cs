/*
 * Builds a three-way crossover property view. It maps a fixed layout of ECM parameters and output
 * nodes onto low, mid and high band view models, which it adds to XOverBands. Each band gets its
 * own cut frequencies and filter types, plus the facing cut frequency of each neighbouring band,
 * so adjacent bands share the same parameter objects. While simple mode is on, its handler copies
 * values between these parameters so each crossover point and all filter types agree.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class XOver3WayProperty_VM : XOverPropertyBase_VM
    {
        #region ECM_INDICES - To be kept synced with firmware code
        private const int _simpleModeGUIIndex = 0;

        /// <summary>
        /// Indices are grouped by kind, and each group runs low, mid, high: gains 0-2, delays 3-5,
        /// inverts 6-8, mutes 9-11. The cut frequencies 12-15 run from the low band's high cut up
        /// to the high band's low cut. Filter types 16-19 follow the same order.
        /// </summary>
        private const int _lowOutputGainECMIndex = 0;
        private const int _midOutputGainECMIndex = 1;
        private const int _highOutputGainECMIndex = 2;
        private const int _lowDelayECMIndex = 3;
        private const int _midDelayECMIndex = 4;
        private const int _highDelayECMIndex = 5;
        private const int _lowInvertECMIndex = 6;
        private const int _midInvertECMIndex = 7;
        private const int _highInvertECMIndex = 8;
        private const int _lowMuteECMIndex = 9;
        private const int _midMuteECMIndex = 10;
        private const int _highMuteECMIndex = 11;
        private const int _lowHighCutFrequencyECMIndex = 12;
        private const int _midLowCutFrequencyECMIndex = 13;
        private const int _midHighCutFrequencyECMIndex = 14;
        private const int _highLowCutFrequencyECMIndex = 15;
        private const int _lowHighCutFilterTypeECMIndex = 16;
        private const int _midLowCutFilterTypeECMIndex = 17;
        private const int _midHighCutFilterTypeECMIndex = 18;
        private const int _highLowCutFilterTypeECMIndex = 19;
        /// <summary>
        /// One flag for the whole block, not one per band.
        /// </summary>
        private const int _phaseCompensationECMIndex = 20;
        #endregion // ECM_INDICES

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public XOver3WayProperty_VM(Block_VM blockVM, bool isStereo)
            : base(blockVM, isStereo)
        {
            // Register for simple mode change events

            SimpleMode.OnValueChanged += SimpleMode_OnValueChanged;

            // Output nodes for each band: a pair in stereo, a single node in mono.
            Node_VM[] low;
            Node_VM[] mid;
            Node_VM[] high;

            // Nodes are handed out in reverse band order, so high takes the lowest indices. Stereo
            // gives high 0-1, mid 2-3 and low 4-5; mono gives high 0, mid 1 and low 2.
            if (IsStereo)
            {
                low = new Node_VM[] { BlockVM.Output.NodeGroups[0].Nodes[4], BlockVM.Output.NodeGroups[0].Nodes[5] };
                mid = new Node_VM[] { BlockVM.Output.NodeGroups[0].Nodes[2], BlockVM.Output.NodeGroups[0].Nodes[3] };
                high = new Node_VM[] { BlockVM.Output.NodeGroups[0].Nodes[0], BlockVM.Output.NodeGroups[0].Nodes[1] };
            }
            else
            {
                low = new Node_VM[] { BlockVM.Output.NodeGroups[0].Nodes[2] };
                mid = new Node_VM[] { BlockVM.Output.NodeGroups[0].Nodes[1] };
                high = new Node_VM[] { BlockVM.Output.NodeGroups[0].Nodes[0] };
            }
     
            // The last two arguments are the cut frequencies of the band below and the band above.
            // The low band has no low cut and nothing below it, so those slots are null. For
            // example, the mid band receives index 12 from below and index 15 from above.
            XOverBands.Add(new XOverBandProperty_VM(CROSSOVER_BAND.LOW, this, low, null, null, _paramGroupECM[_lowHighCutFrequencyECMIndex], _paramGroupECM[_lowHighCutFilterTypeECMIndex], _paramGroupECM[_lowOutputGainECMIndex], _paramGroupECM[_lowDelayECMIndex], _paramGroupECM[_lowInvertECMIndex], _paramGroupECM[_lowMuteECMIndex], null, _paramGroupECM[_midLowCutFrequencyECMIndex]));
            XOverBands.Add(new XOverBandProperty_VM(CROSSOVER_BAND.MID, this, mid, _paramGroupECM[_midLowCutFrequencyECMIndex], _paramGroupECM[_midLowCutFilterTypeECMIndex], _paramGroupECM[_midHighCutFrequencyECMIndex], _paramGroupECM[_midHighCutFilterTypeECMIndex], _paramGroupECM[_midOutputGainECMIndex], _paramGroupECM[_midDelayECMIndex], _paramGroupECM[_midInvertECMIndex], _paramGroupECM[_midMuteECMIndex], _paramGroupECM[_lowHighCutFrequencyECMIndex], _paramGroupECM[_highLowCutFrequencyECMIndex]));
            XOverBands.Add(new XOverBandProperty_VM(CROSSOVER_BAND.HIGH, this, high, _paramGroupECM[_highLowCutFrequencyECMIndex], _paramGroupECM[_highLowCutFilterTypeECMIndex], null, null, _paramGroupECM[_highOutputGainECMIndex], _paramGroupECM[_highDelayECMIndex], _paramGroupECM[_highInvertECMIndex], _paramGroupECM[_highMuteECMIndex], _paramGroupECM[_midHighCutFrequencyECMIndex], null));
            
            PhaseCompensation = new Bool_VM(_paramGroupECM[_phaseCompensationECMIndex]);

            // This runs only after PhaseCompensation exists and all three bands are in XOverBands.
            ReevaluatePhaseCompensation();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handle change of simple mode
        /// </summary>
        private void SimpleMode_OnValueChanged(bool newValue)
        {
            // Only switching simple mode on changes anything; switching it off leaves the separate
            // values as they are. Each crossover point collapses to one frequency (12 takes 13's
            // value, 14 takes 15's), and types 16-18 copy type 19.
            if (newValue)
            {
                // Set all ECM parameters to same state

                _paramGroupECM[_lowHighCutFrequencyECMIndex].RealValue = _paramGroupECM[_midLowCutFrequencyECMIndex].RealValue;
                _paramGroupECM[_midHighCutFrequencyECMIndex].RealValue = _paramGroupECM[_highLowCutFrequencyECMIndex].RealValue;
                _paramGroupECM[_lowHighCutFilterTypeECMIndex].RealValue = _paramGroupECM[_highLowCutFilterTypeECMIndex].RealValue;
                _paramGroupECM[_midLowCutFilterTypeECMIndex].RealValue = _paramGroupECM[_highLowCutFilterTypeECMIndex].RealValue;
                _paramGroupECM[_midHighCutFilterTypeECMIndex].RealValue = _paramGroupECM[_highLowCutFilterTypeECMIndex].RealValue;
            }
        }
        #endregion // Event Handlers
    }
}
