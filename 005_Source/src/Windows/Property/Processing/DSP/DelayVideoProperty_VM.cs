/*
 * Builds the property view model for a delay block specified in video terms. It wraps the delay
 * (ECM slot 0), the frame count and frame rate (GUI slots 0 and 1) and the maximum delay (DSP slot
 * 1) in view models. It also fills the fixed list of frame rates that the view offers for
 * selection.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    class DelayVideoProperty_VM : BaseDSPBlockProperty_VM
    {
        const int _maxDelayDSPIndex = 1;
        const int _framesGUIIndex = 0;
        const int _frameRateGUIIndex = 1;
        const int _delayECMIndex = 0;

        public DelayVideoProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // The delay is read from the ECM group in seconds, the same as in the distance-based
            // delay property.
            Delay = new SystemLevel_VM(_paramGroupECM[_delayECMIndex], SYSTEMLEVEL_UNITS.SEC, 6, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            // The frame count uses SYSTEMLEVEL_UNITS.NONE because it is a plain count with no
            // physical unit.
            Frames = new SystemLevel_VM(_paramGroupGUI[_framesGUIIndex], SYSTEMLEVEL_UNITS.NONE, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            FrameRate = new FrameRate_VM(_paramGroupGUI[_frameRateGUIIndex]);
            // The last two units here are both MSEC, while the distance-based delay passes MSEC
            // and then SEC.
            MaxDelay = new SystemLevel_VM(_paramGroupDSP[_maxDelayDSPIndex], SYSTEMLEVEL_UNITS.SEC, 6, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.MSEC);

            // A list bound to this collection shows the entries in the order they are added, from
            // the lowest rate to the highest.
            FrameRates = new ObservableCollection<FRAME_RATES>();
            FrameRates.Add(FRAME_RATES.NTSC_23976);
            FrameRates.Add(FRAME_RATES.NTSC_24);
            FrameRates.Add(FRAME_RATES.PAL_25);
            FrameRates.Add(FRAME_RATES.NTSC_2997);
            FrameRates.Add(FRAME_RATES.PAL_50);
            FrameRates.Add(FRAME_RATES.NTSC_5994);
            FrameRates.Add(FRAME_RATES.NTSC_60);
        }

        #region Properties
        public SystemLevel_VM Delay { get; private set; }
        public SystemLevel_VM Frames { get; private set; }
        public FrameRate_VM FrameRate { get; private set; }
        public SystemLevel_VM MaxDelay { get; private set; }
        public ObservableCollection<FRAME_RATES> FrameRates { get; private set; }
        #endregion
    }
}
