/*
 * Sets up a two-band crossover on top of XOverPropertyBase_VM. It creates a low band and a high
 * band, each bound to its output nodes and its ECM parameters. The low band's high cut and the
 * high band's low cut form the only crossover point. Bands are added low first, and the base class
 * relies on that order when it compares neighbouring bands. Turning on simple mode copies the high
 * band's low-cut frequency and filter type onto the low band's high cut.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class XOver2WayProperty_VM : XOverPropertyBase_VM
    {
        const int _simpleModeGUIIndex = 0;

        /// <summary>
        /// ECM layout for this block: gain, delay, invert and mute for the low and then the high
        /// band (0–7), then the two cutoff frequencies, the two filter types, and phase
        /// compensation in slot 12.
        /// </summary>
        const int _lowOutputGainECMIndex = 0;
        const int _highOutputGainECMIndex = 1;
        const int _lowDelayECMIndex = 2;
        const int _highDelayECMIndex = 3;
        const int _lowInvertECMIndex = 4;
        const int _highInvertECMIndex = 5;
        const int _lowMuteECMIndex = 6;
        const int _highMuteECMIndex = 7;
        const int _lowHighCutFrequencyECMIndex = 8;
        const int _highLowCutFrequencyECMIndex = 9;
        const int _lowHighCutFilterTypeECMIndex = 10;
        const int _highLowCutFilterTypeECMIndex = 11;
        const int _phaseCompensationECMIndex = 12;

        public XOver2WayProperty_VM(Block_VM blockVM, bool isStereo)
            : base(blockVM, isStereo)
        {
            // The subscription is made in the constructor so that every later change of SimpleMode
            // runs the copy below.
            SimpleMode.OnValueChanged += SimpleMode_OnValueChanged;

            // Stereo gives each band two output nodes and mono gives one; the higher band takes
            // the lower node indices (high 0–1 and low 2–3, or high 0 and low 1).
            Node_VM[] lowNodes;
            if (IsStereo)
            {
                lowNodes = new [] { BlockVM.Output.NodeGroups[0].Nodes[2], BlockVM.Output.NodeGroups[0].Nodes[3] };
            }
            else
            {
                lowNodes = new [] { BlockVM.Output.NodeGroups[0].Nodes[1] };
            }
            // The low band has no low cut, so that pair is null. The last two arguments carry the
            // facing cutoff of the neighbouring band below and above; here there is none below,
            // and above it is the high band's low cut.
            XOverBands.Add(new XOverBandProperty_VM(
                CROSSOVER_BAND.LOW, this, lowNodes,
                null, null,
                _paramGroupECM[_lowHighCutFrequencyECMIndex], _paramGroupECM[_lowHighCutFilterTypeECMIndex],
                _paramGroupECM[_lowOutputGainECMIndex], _paramGroupECM[_lowDelayECMIndex],
                _paramGroupECM[_lowInvertECMIndex], _paramGroupECM[_lowMuteECMIndex],
                null, _paramGroupECM[_highLowCutFrequencyECMIndex]));

            Node_VM[] highNodes;
            if (IsStereo)
            {
                highNodes = new [] { BlockVM.Output.NodeGroups[0].Nodes[0], BlockVM.Output.NodeGroups[0].Nodes[1] };
            }
            else
            {
                highNodes = new[] { BlockVM.Output.NodeGroups[0].Nodes[0] };
            }
            // Mirror of the low band: there is no high cut, and the neighbour below is the low
            // band's high-cut frequency parameter.
            XOverBands.Add(new XOverBandProperty_VM(
                CROSSOVER_BAND.HIGH, this, highNodes,
                _paramGroupECM[_highLowCutFrequencyECMIndex], _paramGroupECM[_highLowCutFilterTypeECMIndex],
                null, null,
                _paramGroupECM[_highOutputGainECMIndex], _paramGroupECM[_highDelayECMIndex],
                _paramGroupECM[_highInvertECMIndex], _paramGroupECM[_highMuteECMIndex],
                _paramGroupECM[_lowHighCutFrequencyECMIndex], null));

            // PhaseCompensation has to exist before ReevaluatePhaseCompensation writes it. With
            // only two bands, that method always sets it to false.
            PhaseCompensation = new Bool_VM(_paramGroupECM[_phaseCompensationECMIndex]);
            ReevaluatePhaseCompensation();
        }

        /// <summary>
        /// Only turning simple mode on has an effect: the low band's high cut takes the high band's
        /// low-cut values, so both sides share one point. Turning it off leaves the values as they
        /// are.
        /// </summary>
        void SimpleMode_OnValueChanged(bool newValue)
        {
            if (newValue)
            {
                _paramGroupECM[_lowHighCutFrequencyECMIndex].RealValue = _paramGroupECM[_highLowCutFrequencyECMIndex].RealValue;
                _paramGroupECM[_lowHighCutFilterTypeECMIndex].RealValue = _paramGroupECM[_highLowCutFilterTypeECMIndex].RealValue;
            }
        }
    }
}
