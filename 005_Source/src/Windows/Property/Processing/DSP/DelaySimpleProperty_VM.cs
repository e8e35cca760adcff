/*
 * Exposes a delay block's current delay, taken from the ECM group, and its maximum delay, taken
 * from the DSP group, both in seconds. Observers on each SystemLevel_VM's RealValue lower the
 * display precision once the value reaches ten.
 */
using GalaSoft.MvvmLight;
using Model = Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.MVVM;
using Enums = Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
internal class DelaySimpleProperty_VM : BaseDSPBlockProperty_VM
{
    #region Constants

    const int _maxDelayDSPIndex = 1;
    const int _delayECMIndex = 0;
    #endregion

    /// <summary>
    /// Kept in fields so the observers stay referenced for as long as this view model lives.
    /// </summary>
    VelveTia.MVVM.PropertyObserver<SystemLevel_VM> _delayObserver;
    VelveTia.MVVM.PropertyObserver<SystemLevel_VM> _maxDelayObserver;

    public DelaySimpleProperty_VM(Block_VM blockVM) : base(blockVM)
    {
        Delay = new SystemLevel_VM(_paramGroupECM[_delayECMIndex], Enums.SYSTEMLEVEL_UNITS.SEC, 6, Enums.SYSTEMLEVEL_UNITS.MSEC, Enums.SYSTEMLEVEL_UNITS.SEC, SystemLevelOffsetMode.NORMAL);
        MaxDelay = new SystemLevel_VM(_paramGroupDSP[_maxDelayDSPIndex], Enums.SYSTEMLEVEL_UNITS.SEC, 6, Enums.SYSTEMLEVEL_UNITS.SEC, Enums.SYSTEMLEVEL_UNITS.SEC, SystemLevelOffsetMode.NORMAL);

        //ADD Observers to handle displayPrecission changes.
        _delayObserver = new VelveTia.MVVM.PropertyObserver<SystemLevel_VM>(Delay)
                            .RegisterHandler(n => n.RealValue, n => checkDelayDisplayPrecision(n.RealValue));

        _maxDelayObserver = new VelveTia.MVVM.PropertyObserver<SystemLevel_VM>(MaxDelay)
                            .RegisterHandler(n => n.RealValue, n => checkMaxDelayDisplayPrecision(n.RealValue));
    }
    
    #region Properties

    public SystemLevel_VM Delay { get; private set; }

    public SystemLevel_VM MaxDelay { get; private set; }

    #endregion

    #region Private

    /// <summary>
    /// Picks 5 at or above 10.0 and 6 below it; for example 9.5 gives 6 and 12.0 gives 5.
    /// </summary>
    void checkDelayDisplayPrecision(float value)
    {
        Delay.DisplayPrecision = (uint)((value >= 10.0f) ? 5 : 6);
    }

    /// <summary>
    /// Applies the same 10.0 threshold to MaxDelay.
    /// </summary>
    void checkMaxDelayDisplayPrecision(float value)
    {
        MaxDelay.DisplayPrecision = (uint)((value >= 10.0f) ? 5 : 6);
    }
    #endregion
}   
}
