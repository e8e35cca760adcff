/*
 * Builds the panel for a plain pink-noise generator block: one level control from ECM parameter 0,
 * a mute checkbox from ECM parameter 1 tied to the block's first output node, and an output meter
 * from meter group entry 0.
 */
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;

using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PinkNoiseSimpleProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Member Variables
        /// <summary>
        /// The order differs from the ramped block, where mute is index 0; each constant must match
        /// this block's own parameter layout.
        /// </summary>
        private const int _levelECMIndex = 0;
        private const int _muteECMIndex = 1;

        private const int _outputMeterIndex = 0;
        #endregion

        #region Propertes
        public StandardMeter_VM Meter { get; private set; }
        public SystemLevel_VM Gain { get; private set; }
        #endregion
        public PinkNoiseSimpleProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            this.Gain = new SystemLevel_VM(this._paramGroupECM[_levelECMIndex], SYSTEMLEVEL_UNITS.DBR, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.Meter = new StandardMeter_VM(this._meterGroup[_outputMeterIndex]);

            //These are the parameters on the ECM side that allow us to control the (off,on,pre) state of the block
            this.SetupBlockStateCheckbox(this._paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE, BlockVM.Output.NodeGroups[0].Nodes[0]);
        }

        /// <summary>
        /// Toggles visibility of the single output meter. Passing false hides the meter but leaves
        /// the parameter bindings in place.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            Meter.IsVisible = enabled;
        }


    }
}
