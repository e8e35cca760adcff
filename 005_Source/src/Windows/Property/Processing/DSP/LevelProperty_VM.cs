/*
 * Builds the property view model for a level block: a gain control, an optional output meter and a
 * mute checkbox. The index map selects which entries of the ECM parameter group and the meter
 * group are used. When the block is not inside another block, the checkbox value is copied onto
 * every node of the first output node group. This happens whenever the checkbox changes and
 * whenever nodes are added, so both existing and new nodes follow the mute state.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Positions of the level and mute parameters in the ECM parameter group, and of the output
    /// meter in the meter group. A negative OutputMeter means the block has no meter.
    /// </summary>
    public struct LevelPropertyIndexMap
    {
        public int Level;
        public int Mute;
        public int OutputMeter;

        public LevelPropertyIndexMap(int level, int mute, int outputMeter)
        {
            Level = level;
            Mute = mute;
            OutputMeter = outputMeter;
        }
    }

    public class LevelProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public LevelProperty_VM(Block_VM blockVM)
            : this(blockVM, new LevelPropertyIndexMap(0, 1, -1))
        {

        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public LevelProperty_VM(Block_VM blockVM, LevelPropertyIndexMap indexMap)
            : base(blockVM)
        {
            Gain = new SystemLevelProxy_VM(new SystemLevel_VM(_paramGroupECM[indexMap.Level], SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT,
                SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL));

            HasMeter = false;
            // With the default map (0, 1, -1), no meter is created, so OutputMeter stays null and
            // HasMeter stays false.
            if (indexMap.OutputMeter >= 0)
            {
                OutputMeter = new StandardMeter_VM(_meterGroup[indexMap.OutputMeter]);
                HasMeter = true;
            }

            SetupBlockStateCheckbox(_paramGroupECM[indexMap.Mute], BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINKABLE);  

        
            //used to set the checkbox state
            if (!BlockVM.IsBlockInBlock)
            {
                // Both subscriptions are made only for a top-level block; for a nested block this
                // class never changes the output nodes' mute state.
                BlockStateCheckBoxValue.OnValueChanged += BlockStateCheckBoxValue_OnValueChanged;
                // Without this handler, nodes added after construction would not take on the
                // current mute state.
                BlockVM.Output.NodeGroups[0].Nodes.CollectionChanged += OutputNodes_CollectionChanged;
            
            }
           
        }
        #endregion

        #region Bindable Properties

        public SystemLevelProxy_VM Gain { get; private set; }

        public StandardMeter_VM OutputMeter { get; private set; }

        public bool HasMeter { get; private set; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Output Nodes Collection Changed Event Handler
        /// </summary>
        private void OutputNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; Remove, Replace, Move and Reset do not reapply the state.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Reapplies the state to every node in the group, not only the added items.
                setOuputNodeMuteState(BlockStateCheckBoxValue.Value);
            }
        }               

        #endregion

        #region Methods

        /// <summary>
        /// Bypass state changed, update output nodes
        /// </summary>
        private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            setOuputNodeMuteState(newValue);
        }

        /// <summary>
        /// A failure while looping over the nodes is passed to GH.Oops instead of propagating to
        /// the caller.
        /// </summary>
        private void setOuputNodeMuteState(bool isMuted)
        {
            try
            {
                foreach (Node_VM nodeVM in BlockVM.Output.NodeGroups[0].Nodes)
                {
                    nodeVM.IsMuted = isMuted;
                }
            }
            catch (System.Exception ex)
            {
                GH.Oops("ViewModel", "LevelProperty_VM", "setOuputNodeMuteState", "", ex);
            }
        }

        public void EnableMeters(bool enabled)
        {
            // Does nothing when no meter was created from the index map.
            if (OutputMeter != null)
            {
                OutputMeter.IsVisible = enabled;
            }
        }
        
        #endregion
    }
}
