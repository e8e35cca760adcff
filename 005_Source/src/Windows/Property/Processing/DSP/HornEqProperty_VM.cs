/*
 * Exposes a horn EQ block's frequency and bypass parameters, plus magnitude and phase display
 * toggles, to the property panel. It hides the graph handle while the block is bypassed. Bypass
 * and the block state checkbox are both built on ECM position 1.
 */
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class HornEqProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Constants
        //GUI
        private const int _magnitudeGUIIndex = 0;
        private const int _phaseGUIIndex = 1;

        //ECM
        private const int _frequencyECMIndex = 0;
        private const int _bypassECMIndex = 1;

        #endregion

        #region Constructor

        public HornEqProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // GUI and ECM are separate parameter groups, so both sets of indices start at 0.
            this.Magnitude = new Bool_VM(_paramGroupGUI[_magnitudeGUIIndex]);
            this.Phase = new Bool_VM(_paramGroupGUI[_phaseGUIIndex]);
            this.Frequency = new SystemLevel_VM(_paramGroupECM[_frequencyECMIndex], SYSTEMLEVEL_UNITS.HZ, 0);
            this.Bypass = new Bool_VM(_paramGroupECM[_bypassECMIndex]);

            SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
        }

        #endregion

        #region Properties
        //GUI
        public Bool_VM Magnitude { get; private set; }
        public Bool_VM Phase { get; private set; }

        //ECM
        public Bool_VM Bypass { get; private set; }
        public SystemLevel_VM Frequency { get; private set; }

        //Other
        private bool _isHandleVisible = true;
        /// <summary>
        /// Starts true and changes only through the checkbox handler below.
        /// </summary>
        public bool IsHandleVisible
        {
            get { return _isHandleVisible; }
            set
            {
                if (value != _isHandleVisible)
                {
                    _isHandleVisible = value;
                    RaisePropertyChanged("IsHandleVisible");
                }
            }
        }


        #endregion

        #region Event Handling
        /// <summary>
        /// The base handling runs first. Then the handle is hidden when the checkbox is on, which
        /// means bypassed, and shown when it is off.
        /// </summary>
        protected override void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            base.BlockStateCheckBoxValue_OnValueChanged(newValue);
            IsHandleVisible = !newValue;
        }
        #endregion
    }
}
