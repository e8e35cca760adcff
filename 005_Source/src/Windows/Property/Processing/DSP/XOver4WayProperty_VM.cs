/*
 * Sets up a four-band crossover on top of XOverPropertyBase_VM. It adds the low, low-mid, high-mid
 * and high bands in that order, and each one is bound to its output nodes and ECM parameters. The
 * two inner bands have both a low cut and a high cut, which gives three crossover points between
 * neighbours. Each band also receives the facing cutoff parameters of its neighbours. Turning on
 * simple mode copies the upper band's low-cut frequency and filter type onto the lower band's high
 * cut at each of the three points.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class XOver4WayProperty_VM : XOverPropertyBase_VM
    {
        const int _simpleModeGUIIndex = 0;

        /// <summary>
        /// ECM layout: blocks of four slots for gain (0–3), delay (4–7), invert (8–11) and mute
        /// (12–15), each ordered from low to high. These are followed by six cutoff frequencies
        /// (16–21), six filter types (22–27), and phase compensation in slot 28.
        /// </summary>
        const int _lowOutputGainECMIndex = 0;
        const int _lowMidOutputGainECMIndex = 1;
        const int _highMidOutputGainECMIndex = 2;
        const int _highOutputGainECMIndex = 3;
        const int _lowDelayECMIndex = 4;
        const int _lowMidDelayECMIndex = 5;
        const int _highMidDelayECMIndex = 6;
        const int _highDelayECMIndex = 7;
        const int _lowInvertECMIndex = 8;
        const int _lowMidInvertECMIndex = 9;
        const int _highMidInvertECMIndex = 10;
        const int _highInvertECMIndex = 11;
        const int _lowMuteECMIndex = 12;
        const int _lowMidMuteECMIndex = 13;
        const int _highMidMuteECMIndex = 14;
        const int _highMuteECMIndex = 15;
        const int _lowHighCutFrequencyECMIndex = 16;
        const int _lowMidLowCutFrequencyECMIndex = 17;
        const int _lowMidHighCutFrequencyECMIndex = 18;
        const int _highMidLowCutFrequencyECMIndex = 19;
        const int _highMidHighCutFrequencyECMIndex = 20;
        const int _highLowCutFrequencyECMIndex = 21;
        const int _lowHighCutFilterTypeECMIndex = 22;
        const int _lowMidLowCutFilterTypeECMIndex = 23;
        const int _lowMidHighCutFilterTypeECMIndex = 24;
        const int _highMidLowCutFilterTypeECMIndex = 25;
        const int _highMidHighCutFilterTypeECMIndex = 26;
        const int _highLowCutFilterTypeECMIndex = 27;
        const int _phaseCompensationECMIndex = 28;

        public XOver4WayProperty_VM(Block_VM blockVM, bool isStereo)
            : base(blockVM, isStereo)
        {
            // The subscription is made before the bands are added; the handler only touches ECM
            // parameters, not XOverBands.
            SimpleMode.OnValueChanged += SimpleMode_OnValueChanged;

            // Output nodes run from high to low. In stereo the pairs are high 0–1, high-mid 2–3,
            // low-mid 4–5 and low 6–7; in mono they are high 0, high-mid 1, low-mid 2 and low 3.
            Node_VM[] lowNodes;
            if (IsStereo)
            {
                lowNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[6], BlockVM.Output.NodeGroups[0].Nodes[7] };
            }
            else
            {
                lowNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[3] };
            }
            // The low band has no low cut and no neighbour below; its upper neighbour is the
            // low-mid band's low cut.
            XOverBands.Add(new XOverBandProperty_VM(
                CROSSOVER_BAND.LOW, this, lowNodes,
                null, null,
                _paramGroupECM[_lowHighCutFrequencyECMIndex], _paramGroupECM[_lowHighCutFilterTypeECMIndex],
                _paramGroupECM[_lowOutputGainECMIndex], _paramGroupECM[_lowDelayECMIndex],
                _paramGroupECM[_lowInvertECMIndex], _paramGroupECM[_lowMuteECMIndex],
                null, _paramGroupECM[_lowMidLowCutFrequencyECMIndex]));

            Node_VM[] lowMidNodes;
            if (IsStereo)
            {
                lowMidNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[4], BlockVM.Output.NodeGroups[0].Nodes[5] };
            }
            else
            {
                lowMidNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[2] };
            }
            // The low-mid band is tagged CROSSOVER_BAND.MID and has both cuts. Its neighbours are
            // the low band's high cut below and the high-mid band's low cut above.
            XOverBands.Add(new XOverBandProperty_VM(
                CROSSOVER_BAND.MID, this, lowMidNodes,
                _paramGroupECM[_lowMidLowCutFrequencyECMIndex], _paramGroupECM[_lowMidLowCutFilterTypeECMIndex],
                _paramGroupECM[_lowMidHighCutFrequencyECMIndex], _paramGroupECM[_lowMidHighCutFilterTypeECMIndex],
                _paramGroupECM[_lowMidOutputGainECMIndex], _paramGroupECM[_lowMidDelayECMIndex],
                _paramGroupECM[_lowMidInvertECMIndex], _paramGroupECM[_lowMidMuteECMIndex],
                _paramGroupECM[_lowHighCutFrequencyECMIndex], _paramGroupECM[_highMidLowCutFrequencyECMIndex]));

            Node_VM[] highMidNodes;
            if (IsStereo)
            {
                highMidNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[2], BlockVM.Output.NodeGroups[0].Nodes[3] };
            }
            else
            {
                highMidNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[1] };
            }
            // The high-mid band has both cuts. Its neighbours are the low-mid band's high cut
            // below and the high band's low cut above.
            XOverBands.Add(new XOverBandProperty_VM(
                CROSSOVER_BAND.HIGH_MID, this, highMidNodes,
                _paramGroupECM[_highMidLowCutFrequencyECMIndex], _paramGroupECM[_highMidLowCutFilterTypeECMIndex],
                _paramGroupECM[_highMidHighCutFrequencyECMIndex], _paramGroupECM[_highMidHighCutFilterTypeECMIndex],
                _paramGroupECM[_highMidOutputGainECMIndex], _paramGroupECM[_highMidDelayECMIndex],
                _paramGroupECM[_highMidInvertECMIndex], _paramGroupECM[_highMidMuteECMIndex],
                _paramGroupECM[_lowMidHighCutFrequencyECMIndex], _paramGroupECM[_highLowCutFrequencyECMIndex]));


            Node_VM[] highNodes;
            if (IsStereo)
            {
                highNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[0], BlockVM.Output.NodeGroups[0].Nodes[1] };
            }
            else
            {
                highNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[0] };
            }
            // The high band has no high cut and no neighbour above; its neighbour below is the
            // high-mid band's high cut.
            XOverBands.Add(new XOverBandProperty_VM(
                CROSSOVER_BAND.HIGH, this, highNodes,
                _paramGroupECM[_highLowCutFrequencyECMIndex], _paramGroupECM[_highLowCutFilterTypeECMIndex],
                null, null,
                _paramGroupECM[_highOutputGainECMIndex], _paramGroupECM[_highDelayECMIndex],
                _paramGroupECM[_highInvertECMIndex], _paramGroupECM[_highMuteECMIndex],
                _paramGroupECM[_highMidHighCutFrequencyECMIndex], null));

            // With four bands, ReevaluatePhaseCompensation gets past its band-count check and
            // decides from the filter types, and outside simple mode also from the frequencies.
            PhaseCompensation = new Bool_VM(_paramGroupECM[_phaseCompensationECMIndex]);
            ReevaluatePhaseCompensation();
        }

        /// <summary>
        /// At each of the three points the upper band's low cut wins. For example, if the low-mid
        /// low cut is 200 and the low band's high cut is 180, the low band's high cut becomes 200.
        /// Turning simple mode off changes nothing.
        /// </summary>
        void SimpleMode_OnValueChanged(bool newValue)
        {
            if (newValue)
            {
                _paramGroupECM[_lowHighCutFrequencyECMIndex].RealValue = _paramGroupECM[_lowMidLowCutFrequencyECMIndex].RealValue;
                _paramGroupECM[_lowMidHighCutFrequencyECMIndex].RealValue = _paramGroupECM[_highMidLowCutFrequencyECMIndex].RealValue;
                _paramGroupECM[_highMidHighCutFrequencyECMIndex].RealValue = _paramGroupECM[_highLowCutFrequencyECMIndex].RealValue;

                // Filter types are paired the same way as the frequencies, so each crossover point
                // ends up with one cutoff and one filter type on both sides.
                _paramGroupECM[_lowHighCutFilterTypeECMIndex].RealValue = _paramGroupECM[_lowMidLowCutFilterTypeECMIndex].RealValue;
                _paramGroupECM[_lowMidHighCutFilterTypeECMIndex].RealValue = _paramGroupECM[_highMidLowCutFilterTypeECMIndex].RealValue;
                _paramGroupECM[_highMidHighCutFilterTypeECMIndex].RealValue = _paramGroupECM[_highLowCutFilterTypeECMIndex].RealValue;
            }
        }
    }
}
