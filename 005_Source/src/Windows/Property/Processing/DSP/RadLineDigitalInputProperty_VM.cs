/*
 * Offers the smallest input property set here: output gain and mute from the ECM group with no PER
 * parameters, plus a SigOl_VM from the block and pre and post level meters. The mute checkbox is
 * tied to the first output node and forwards its changes to the base handler.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Model = Elsalix.Rooster.Model;
using Enums = Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
public class RadLineDigitalInputProperty_VM : BaseDSPBlockProperty_VM
{
    #region Constants

    const int _levelECMIndex = 0;
    const int _muteECMIndex = 1;

    const int _preLevelMETERIndex = 0;
    const int _postLevelMETERIndex = 1;
    #endregion

    public RadLineDigitalInputProperty_VM(ProcessingWorkspace.Block_VM blockVM) : base(blockVM)
    {
        OutputGain =  new SystemLevel_VM(_paramGroupECM[_levelECMIndex], Enums.SYSTEMLEVEL_UNITS.DB, 1, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
 
        // Casts the block to Model.BlockSimpleDeviceLink; a block of any other type throws
        // InvalidCastException here.
        SigOl = new SigOl_VM((Model.BlockSimpleDeviceLink)blockVM.Block);
         
        PreLevelMeter = new StandardMeter_VM(_meterGroup[_preLevelMETERIndex]);
        PostLevelMeter = new StandardMeter_VM(_meterGroup[_postLevelMETERIndex]);

        //must come after all paramgroup and stategroup setups so we do not have to worry about order of param setups.
        SetupBlockStateCheckbox(_paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINKABLE, BlockVM.Output.NodeGroups[0].Nodes[0]);
        BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);
    }

    #region Properties

    #region ECM

    public SystemLevel_VM OutputGain { get; private set; }

    #endregion


    public SigOl_VM SigOl { get; private set; }

    # region Meters

    public StandardMeter_VM PreLevelMeter { get; private set; }

    public StandardMeter_VM PostLevelMeter { get; private set; }

    #endregion

    #endregion

    #region Public

    /// <summary>
    /// Both meters are shown or hidden together.
    /// </summary>
    public void EnableMeters(bool enabled)
    {
        PreLevelMeter.IsVisible = enabled;
        PostLevelMeter.IsVisible = enabled;
    } 

    #endregion
}
}
