/*
 * Shared base for DSP block property view models. The constructor caches the block's parameter and
 * meter groups for subclasses and sets the window title from the block name. It then binds a
 * default block-state checkbox. SetupBlockStateCheckbox wraps a parameter in a Bool_VM and
 * converts its boolean value, according to the checkbox type, into BlockVM.State and the mute or
 * bypass flags of an optional node. Subclasses call SetupBlockStateCheckbox again after the base
 * constructor to bind their real bypass or mute parameter.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Base class to be used by all dsp block properties viewmodels.  Contains
    /// functionality that is shared amongst all block properties.  For example,
    /// all types of block properties allow for the control of block name
    /// with a corresponding enable checkbox.  This functionality is provided here.
    /// </summary>
    public class BaseDSPBlockProperty_VM : BaseProperty_VM
    {
        /// <summary>
        /// blockVM is dereferenced straight away, so it must not be null. BlockVM is assigned
        /// before SetupBlockStateCheckbox runs because the state handler writes BlockVM.State.
        /// </summary>
        public BaseDSPBlockProperty_VM(Block_VM blockVM) : base(WINDOW_OWNER.PROCESSING)
        {
            _block = blockVM.Block;
            _paramGroupDSP = _block.BlockDSPParameters;
            _paramGroupECM = _block.BlockECMParameters;
            _paramGroupGUI = _block.BlockGUIParameters;
            _paramGroupPS = _block.BlockPSParameters;
            _paramGroupPER = _block.BlockPeripheralParameters;
            _paramGroupSSP = _block.BlockSSParameters;
            _meterGroup = _block.BlockMeters;
            BlockVM = blockVM;

            // Binding to a null parameter with type NONE guarantees BlockStateCheckBoxValue is
            // never null. Whatever value it starts with, NONE leads to BLOCK_STATE.DEFAULT.
            SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.NONE);

            HelpTopicID = ProcessingUtil.GetDspBlockHelpTopicID(blockVM);            
        }

        /// <summary>
        /// Sets up the default checkbox through the other constructor, then replaces it with one
        /// bound to the given parameter, type and node.
        /// </summary>
        public BaseDSPBlockProperty_VM(Block_VM blockVM, Parameter parameter, BLOCK_STATE_CHECKBOX_TYPE type, Node_VM associatedBlockStateNodeVM = null) : this(blockVM)
        {
            SetupBlockStateCheckbox(parameter, type, associatedBlockStateNodeVM);
        }

        #region Protected Data Members

        private Node_VM _associatedBlockStateNodeVM;
        private Block _block;
        protected ParameterGroup _paramGroupDSP;
        protected ParameterGroup _paramGroupECM;
        protected ParameterGroup _paramGroupGUI;
        protected ParameterGroup _paramGroupPS;
        protected ParameterGroup _paramGroupPER;
        protected ParameterGroup _paramGroupSSP;
        protected MeterGroup _meterGroup;

        #endregion

        #region Public Properties

        private Block_VM _blockVM;
        public Block_VM BlockVM
        {
            get { return _blockVM; }
            set
            {
                // No change notification is raised here. The title is updated only for a non-null
                // block and is left unchanged otherwise.
                _blockVM = value;
                if (null != _blockVM)
                {
                    PropertyWindowTitle = _blockVM.NameVM.Name;
                }
            }
        }

        public Bool_VM BlockStateCheckBoxValue
        {
            get;
            private set;
        }

        private BLOCK_STATE_CHECKBOX_TYPE _blockStateCheckBoxType;
        public BLOCK_STATE_CHECKBOX_TYPE BlockStateCheckBoxType
        {
            get { return _blockStateCheckBoxType; }
            set
            {
                if (value != _blockStateCheckBoxType)
                {
                    _blockStateCheckBoxType = value;
                    RaisePropertyChanged("BlockStateCheckBoxType");
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The order matters. The type is stored before the handler runs, so the switch sees the
        /// new type. The handler is called once directly so block and node state match the
        /// parameter's current value, and only then is it subscribed to later changes.
        /// </summary>
        public void SetupBlockStateCheckbox(Parameter parameter, BLOCK_STATE_CHECKBOX_TYPE type, Node_VM associatedBlockStateNodeVM = null)
        {
            _associatedBlockStateNodeVM = associatedBlockStateNodeVM;
            BlockStateCheckBoxType = type;
            BlockStateCheckBoxValue = new Bool_VM(parameter);
            BlockStateCheckBoxValue_OnValueChanged(BlockStateCheckBoxValue.Value);
            BlockStateCheckBoxValue.OnValueChanged += BlockStateCheckBoxValue_OnValueChanged;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the checkbox value to a state. For example, a value of true with type MUTEALL sets
        /// the state to MUTED and IsMuted to true on the node. The bypass and mute branches set
        /// only their own node flag and leave the other flag as it was.
        /// </summary>
        protected virtual void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            if (newValue)
            {
                switch (BlockStateCheckBoxType)
                {
                    case (BLOCK_STATE_CHECKBOX_TYPE.BYPASS):
                    case (BLOCK_STATE_CHECKBOX_TYPE.BYPASSALL):
                        BlockVM.State = BLOCK_STATE.BYPASSED;
                        if (_associatedBlockStateNodeVM != null)
                            _associatedBlockStateNodeVM.IsBypassed = true;
                        break;
                    case (BLOCK_STATE_CHECKBOX_TYPE.MUTE):
                    case (BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINKABLE):
                    case (BLOCK_STATE_CHECKBOX_TYPE.MUTEALL):
                    case (BLOCK_STATE_CHECKBOX_TYPE.MUTEALL_LINKABLE):
                        BlockVM.State = BLOCK_STATE.MUTED;
                        if (_associatedBlockStateNodeVM != null)
                            _associatedBlockStateNodeVM.IsMuted = true;
                        break;
                    default:
                        BlockVM.State = BLOCK_STATE.DEFAULT;
                        if (_associatedBlockStateNodeVM != null)
                        {
                            _associatedBlockStateNodeVM.IsMuted = false;
                            _associatedBlockStateNodeVM.IsBypassed = false;
                        }
                        break;
                }
            }
            else
            {
                // An unchecked box clears both node flags, whatever the type, so the block returns
                // to DEFAULT.
                BlockVM.State = BLOCK_STATE.DEFAULT;
                if (_associatedBlockStateNodeVM != null)
                {
                    _associatedBlockStateNodeVM.IsMuted = false;
                    _associatedBlockStateNodeVM.IsBypassed = false;
                }
            }                
        }

        #endregion
    }
}
