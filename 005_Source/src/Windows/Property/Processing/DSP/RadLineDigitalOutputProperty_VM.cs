/*
 * Matches the analog output controls: output gain and an Invert switch from the ECM group, and one
 * output meter. A mute checkbox is tied to the first node of the block's input, and its changes
 * reach the base handler.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Model = Elsalix.Rooster.Model;
using Enums = Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
public class RadLineDigitalOutputProperty_VM : BaseDSPBlockProperty_VM
{
    #region Constants

    /// <summary>
    /// ECM order is level, mute, invert; mute at index 1 feeds the checkbox rather than a control
    /// property.
    /// </summary>
    const int _levelECMIndex = 0;
    const int _muteECMIndex = 1;
    const int _invertECMIndex = 2;

    const int _outputMETERIndex = 0;

    #endregion

    public RadLineDigitalOutputProperty_VM(ProcessingWorkspace.Block_VM blockVM) : base(blockVM)
    {
        OutputGain = new SystemLevel_VM(_paramGroupECM[_levelECMIndex], Enums.SYSTEMLEVEL_UNITS.DB, 1, Enums.SYSTEMLEVEL_UNITS.DEFAULT, Enums.SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);
        Invert = new Bool_VM(_paramGroupECM[_invertECMIndex]);

        OutputMeter = new StandardMeter_VM(_meterGroup[_outputMETERIndex]);

        //must come after all paramgroup and meter groups so we do not have to worry about order of param setups.
        SetupBlockStateCheckbox(_paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINKABLE, BlockVM.Input.NodeGroups[0].Nodes[0]);
        BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);
    }

    #region Properties

    #region ECM

    public SystemLevel_VM OutputGain { get; private set; }

    public Bool_VM Invert { get; private set; }

    #endregion

    # region Meters

    public StandardMeter_VM OutputMeter { get; private set; }

    #endregion

    #endregion

    #region Public;

    /// <summary>
    /// Only one meter exists, so this toggles just OutputMeter.
    /// </summary>
    public void EnableMeters(bool enabled)
    {
        OutputMeter.IsVisible = enabled;
    }

    #endregion
}
}
