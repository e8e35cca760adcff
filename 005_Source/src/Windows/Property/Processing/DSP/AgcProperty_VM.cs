/*
 * Builds the property panel state for this block from the base class's ECM parameter group and
 * meter group. Each ECM slot, picked by the index constants, gets its own SystemLevel_VM with a
 * unit. The last slot drives the bypass checkbox, which is wired to the block's first output node.
 * Two meters, output level and dynamics, are exposed and shown or hidden together through
 * EnableMeters.
 */
using System;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Enums = Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
public class AgcProperty_VM : BaseDSPBlockProperty_VM
{
    #region Constants

    /// <summary>
    /// Positions within _paramGroupECM; indexes 0 to 6 become level controls and index 7 feeds the
    /// bypass checkbox instead of a property.
    /// </summary>
    const int _targetECMIndex = 0;
    const int _ratioECMIndex = 1;
    const int _maxGainECMIndex = 2;
    const int _increaseRateECMIndex = 3;
    const int _decreaseRateECMIndex = 4;
    const int _holdECMIndex = 5;
    const int _outputLevelECMIndex = 6;
    const int _bypassECMIndex = 7;

    /// <summary>
    /// Positions within _meterGroup, counted separately from the ECM indexes.
    /// </summary>
    const int _outputMTRIndex = 0;
    const int _agcDynamicsMTRIndex = 1;
    #endregion

    public AgcProperty_VM(ProcessingWorkspace.Block_VM blockVM) : base(blockVM)
    {
        Target = new SystemLevel_VM(_paramGroupECM[_targetECMIndex], Enums.SYSTEMLEVEL_UNITS.DBFS, 1, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
        Ratio = new SystemLevel_VM(_paramGroupECM[_ratioECMIndex], Enums.SYSTEMLEVEL_UNITS.NTO1, 1, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
        MaxGain = new SystemLevel_VM(_paramGroupECM[_maxGainECMIndex], Enums.SYSTEMLEVEL_UNITS.DB, 0, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
        IncreaseRate = new SystemLevel_VM(_paramGroupECM[_increaseRateECMIndex], Enums.SYSTEMLEVEL_UNITS.DBPERSEC, 0, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
        DecreaseRate = new SystemLevel_VM(_paramGroupECM[_decreaseRateECMIndex], Enums.SYSTEMLEVEL_UNITS.DBPERSEC, 0, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

        // Hold alone takes a LevelOverride in WHEN_GREATER mode with a threshold of 30 and two
        // strings fetched by resource key, and it uses SEC for every unit slot instead of DEFAULT.
        LevelOverride overrideSeconds = new LevelOverride(LevelOverrideMode.WHEN_GREATER, 30, VelveTia.Utilities.SH.Get("String.ProcPropWin.Dynamics.InfiniteValue"), VelveTia.Utilities.SH.Get("String.ProcPropWin.Dynamics.InfiniteMax.Format"));
        Hold = new SystemLevel_VM(_paramGroupECM[_holdECMIndex], Enums.SYSTEMLEVEL_UNITS.SEC, 0, Enums.SYSTEMLEVEL_UNITS.SEC, Enums.SYSTEMLEVEL_UNITS.SEC, SystemLevelOffsetMode.NORMAL, overrideSeconds);
        OutputLevel = new SystemLevel_VM(_paramGroupECM[_outputLevelECMIndex], Enums.SYSTEMLEVEL_UNITS.DB, 1, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
        OutputMeter = new StandardMeter_VM(_meterGroup[_outputMTRIndex]);
        AgcDynamicsMeter = new AgcMeter_VM(_meterGroup[_agcDynamicsMTRIndex]);

        //must come after all other setups so we do not have to worry about param group order
        SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, BlockVM.Output.NodeGroups[0].Nodes[0]);
    }

    #region Properties

    #region ECM

    public SystemLevel_VM Target { get; private set; }

    public SystemLevel_VM Ratio { get; private set; }

    public SystemLevel_VM MaxGain { get; private set; }

    public SystemLevel_VM IncreaseRate { get; private set; }

    public SystemLevel_VM DecreaseRate { get; private set; }

    public SystemLevel_VM Hold { get; private set; }

    public SystemLevel_VM OutputLevel { get; private set; }

    #endregion

    public StandardMeter_VM OutputMeter { get; private set; }

    public AgcMeter_VM AgcDynamicsMeter { get; private set; }

    #endregion

    #region Public

    /// <summary>
    /// Sets visibility on both meters together and leaves every parameter untouched.
    /// </summary>
    public void EnableMeters(bool enabled)
    {
        OutputMeter.IsVisible = enabled;
        AgcDynamicsMeter.IsVisible = enabled;
    } 

    #endregion
}
}
