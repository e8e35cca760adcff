/*
 * Builds the property panel for a mixer block. Input view models come from the block's input mute
 * parameters, and outputs and crosspoint rows come from its output and crosspoint parameter
 * collections. Each of those collections' change events keeps the lists in step. A 4 by 4 window
 * of inputs, outputs and crosspoints, chosen by the horizontal and vertical scroll offsets, is
 * handed to a MatrixProxy_VM and rebuilt whenever a list or an offset changes. The block-state
 * mute checkbox and the per-output mutes are kept in agreement through a shared flag that stops
 * each side from re-triggering the other.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using System.Collections.Specialized;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class MixerProperty_VM : BaseDSPBlockProperty_VM
    {
        #region private variables
        /// <summary>
        /// Set while this class is itself writing the output mutes or the block checkbox, so the
        /// change callbacks those writes cause don't feed back into each other.
        /// </summary>
        private bool _muteIgnore;

        private IMixerBlock _mixerBlock;
        private Block_VM _blockVM;
        /// <summary>
        /// Size of the visible matrix window. The proxy arrays have this length, and when fewer
        /// items exist the last one is repeated.
        /// </summary>
        private const int NUM_PROXY_INPUTS = 4;
        private const int NUM_PROXY_OUTPUTS = 4;
        private double _verticalOffset, _horizontalOffset;
        private int _maxVerticalOffset;
        private double _maxHorizontalOffset;
        private ParameterGroupListList _crosspointRows = new ParameterGroupListList();
        #endregion

        #region Initialization
        public MixerProperty_VM(Block_VM blockVM, Block_VM parentBlockVM = null)
            : base(blockVM)
        {
            _mixerBlock = blockVM.Block as IMixerBlock;
            _blockVM = blockVM;
            ParentBlockVM = parentBlockVM;

            // PriorityLevel stays null when the model provides no priority level.
            if (_mixerBlock.PriorityLevel != null)
                PriorityLevel = new SystemLevel_VM(_mixerBlock.PriorityLevel, SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

            Inputs = new Collection_VM<Parameter>(_mixerBlock.InputMuteParameters, createMixerInputVM);
            Inputs.ItemVMs.CollectionChanged += new NotifyCollectionChangedEventHandler(Input_ItemVMs_CollectionChanged);

            Outputs = new ObservableCollection<MixerOutput_VM>();
            populateOutputs();
            _mixerBlock.OutputParameters.CollectionChanged += new NotifyCollectionChangedEventHandler(OutputParameters_CollectionChanged);

            CrosspointRows = new ObservableCollection<CrosspointRow_VM>();
            populateCrosspoints();
            _mixerBlock.CrosspointParameters.CollectionChanged += new NotifyCollectionChangedEventHandler(CrosspointParameters_CollectionChanged);

            SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.MUTE);
            BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);

            // The initial checkbox state is derived from the outputs, so they must be populated
            // before this call.
            ReevaluateMuteAll();

            // The backing fields already hold 0, so these assignments raise no change. They
            // therefore don't call updateMatrixProxy before MatrixProxyVM exists.
            VerticalOffset = 0;
            HorizontalOffset = 0;

            // Created only after inputs, outputs and crosspoint rows are populated, because
            // getMatrixCore reads all three.
            MatrixProxyVM = new MatrixProxy_VM(getMatrixCore());

            updateMaxOffsets();
        }

        /// <summary>
        /// Finds the parameter's position in the model list and uses that same position to pick the
        /// matching input node and input meter. The displayed number is one-based, so the parameter
        /// at index 0 becomes input 1.
        /// </summary>
        private IMatchable createMixerInputVM(object modelObject)
        {
            int index = 0;
            index = _mixerBlock.InputMuteParameters.IndexOf(modelObject as Parameter);
            return new MixerInput_VM(this, modelObject as Parameter, _blockVM.InputNodes[index].Node, index + 1, _mixerBlock.InputMeters[index]);
        }
        #endregion

        #region PUBLIC PROPERTIES

        public MatrixProxy_VM MatrixProxyVM { get; private set; }
        public SystemLevel_VM PriorityLevel { get; private set; }
        public Block_VM ParentBlockVM { get; private set; }
        public ObservableCollection<MixerOutput_VM> Outputs { get; private set; }
        public Collection_VM<Parameter> Inputs { get; private set; }
        public ObservableCollection<CrosspointRow_VM> CrosspointRows { get; private set; }

        public double VerticalOffset
        {
            get { return _verticalOffset; }
            // Stores the rounded value and compares after rounding, so setting 2.4 when the offset
            // is 2 changes nothing and doesn't rebuild the matrix. Any real change rebuilds the
            // proxy window.
            set { if (Math.Round(value) != _verticalOffset) { _verticalOffset = Math.Round(value); RaisePropertyChanged("VerticalOffset"); updateMatrixProxy(); } }
        }

        public double HorizontalOffset
        {
            get { return _horizontalOffset; }
            set { if (Math.Round(value) != _horizontalOffset) { _horizontalOffset = Math.Round(value); RaisePropertyChanged("HorizontalOffset"); updateMatrixProxy(); } }
        }

        public int MaxVerticalOffset
        {
            get { return _maxVerticalOffset; }
            set { if (value != _maxVerticalOffset) { _maxVerticalOffset = value; RaisePropertyChanged("MaxVerticalOffset"); } }
        }

        public double MaxHorizontalOffset
        {
            get { return _maxHorizontalOffset; }
            set { if (value != _maxHorizontalOffset) { _maxHorizontalOffset = value; RaisePropertyChanged("MaxHorizontalOffset"); } }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Any change to the input list renumbers every input from 1 and rebuilds the proxy,
        /// because an insertion or removal shifts the positions of later inputs.
        /// </summary>
        private void Input_ItemVMs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updateInputNumbers();
            updateMatrixProxy();
        }

        /// <summary>
        /// Mirrors the model's crosspoint rows. Added rows are wrapped and appended at the end, and
        /// removed rows are matched and dropped. A Reset leaves CrosspointRows untouched and only
        /// rebuilds the matrix.
        /// </summary>
        private void CrosspointParameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        foreach (ParameterGroupList modelObject in e.NewItems)
                        {
                            var row = new CrosspointRow_VM(this, modelObject);
                            row.Crosspoints.CollectionChanged += Crosspoints_CollectionChanged;
                            CrosspointRows.Add(row);
                        }
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null)
                    {
                        foreach (ParameterGroupList modelObject in e.OldItems)
                        {
                            foreach (CrosspointRow_VM row in this.CrosspointRows)
                            {
                                if (row.IsMatch(modelObject))
                                {
                                    this.CrosspointRows.Remove(row);
                                    // Leaving the inner loop right after the removal avoids
                                    // continuing to enumerate a collection that has just been
                                    // modified, which would throw.
                                    break;
                                }
                            }
                        }
                    }

                }
            }

            updateMatrixProxy();
        }

        /// <summary>
        /// An emptied row doesn't trigger a rebuild, because getMatrixCore indexes into each row's
        /// crosspoints by position.
        /// </summary>
        private void Crosspoints_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((ObservableCollection<Crosspoint_VM>)sender).Count != 0)
                updateMatrixProxy();
        }

        /// <summary>
        /// Added output groups take their node, meter and one-based number from their index in the
        /// model list. Removals drop the first matching view model and renumber the rest; for
        /// example, removing output 2 of 4 leaves outputs numbered 1 to 3.
        /// </summary>
        private void OutputParameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index = 0;

            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        foreach (ParameterGroup group in e.NewItems)
                        {
                            index = _mixerBlock.OutputParameters.IndexOf(group);
                            Outputs.Add(new MixerOutput_VM(this, group, _blockVM.OutputNodes[index], index + 1, _mixerBlock.OutputMeters[index]));
                        }
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null)
                    {
                        foreach (ParameterGroup modelObject in e.OldItems)
                        {
                            foreach (MixerOutput_VM output in Outputs)
                            {
                                if (output.IsMatch(modelObject))
                                {
                                    Outputs.Remove(output);
                                    break;
                                }
                            }
                        }
                        updateOutputNumbers();
                    }
                }
            }
            updateMatrixProxy();
        }

        /// <summary>
        /// A change of the block checkbox pushes its value to every output mute. Writes made by
        /// ReevaluateMuteAll arrive with the flag set and are ignored.
        /// </summary>
        private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            if (!_muteIgnore)
            {
                ResetMuteOnAllOutputs(newValue);
            }
        }

        /// <summary>
        /// Copies a 4 by 4 window that starts at HorizontalOffset for inputs and at VerticalOffset
        /// for outputs and crosspoint rows. Each index advances by one but is clamped to the last
        /// item, so with 3 inputs and offset 0 the inputs taken are 0, 1, 2, 2. Crosspoints are
        /// filled per output row, then per input column within that row. The input and crosspoint
        /// slots stay null when there are no inputs. The real input and output counts are passed
        /// alongside the arrays.
        /// </summary>
        private MatrixCore getMatrixCore()
        {
            MixerInput_VM[] inputs = new MixerInput_VM[NUM_PROXY_INPUTS];
            MixerOutput_VM[] outputs = new MixerOutput_VM[NUM_PROXY_OUTPUTS];
            Crosspoint_VM[][] crosspoints = new Crosspoint_VM[NUM_PROXY_INPUTS][];
            for (int i = 0; i < NUM_PROXY_INPUTS; i++)
            {
                crosspoints[i] = new Crosspoint_VM[NUM_PROXY_OUTPUTS];
            }

            int count = 0;
            int index = (int)this.HorizontalOffset;
            if (Inputs.ItemVMs.Count > 0)
            {
                while (count < NUM_PROXY_INPUTS)
                {
                    inputs[count] = (MixerInput_VM)Inputs.ItemVMs[index];
                    count++;
                    index = Math.Min(index + 1, Inputs.ItemVMs.Count - 1);
                }
            }

            count = 0;
            index = (int)this.VerticalOffset;
            while (count < NUM_PROXY_OUTPUTS)
            {
                outputs[count] = Outputs[index];
                count++;
                index = Math.Min(index + 1, Outputs.Count - 1);
            }

            int hCount = 0;
            int vCount = 0;
            int cpRowIndex = (int)this.VerticalOffset;
            int cpIndex = (int)this.HorizontalOffset;
            while (hCount < NUM_PROXY_OUTPUTS)
            {
                vCount = 0;
                cpIndex = (int)this.HorizontalOffset;
                if (Inputs.ItemVMs.Count > 0)
                {
                    while (vCount < NUM_PROXY_INPUTS)
                    {
                        crosspoints[hCount][vCount] = CrosspointRows[cpRowIndex].Crosspoints[cpIndex];
                        vCount++;
                        cpIndex = Math.Min(cpIndex + 1, CrosspointRows[cpRowIndex].Crosspoints.Count - 1);
                    }
                }

                hCount++;
                cpRowIndex = Math.Min(cpRowIndex + 1, CrosspointRows.Count - 1);
            }

            return new MatrixCore(Inputs.ItemVMs.Count, Outputs.Count, inputs, outputs, crosspoints);
        }

        /// <summary>
        /// Replaces the proxy's content, then recomputes the scroll limits. That step may clamp an
        /// offset and so trigger one more rebuild through the offset's setter.
        /// </summary>
        private void updateMatrixProxy()
        {
            MatrixProxyVM.ReplaceCoreVM(getMatrixCore());
            updateMaxOffsets();
        }

        /// <summary>
        /// The map built here is the same for every block type.
        /// </summary>
        private void populateOutputs()
        {
            MixerOutputPropertyIndexMap map;

            switch (_blockVM.Type)
            {
                case BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER:
                    map = new MixerOutputPropertyIndexMap(0, 1); 
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_MIXER:
                    map = new MixerOutputPropertyIndexMap(0, 1); 
                    break;
                default:
                    map = new MixerOutputPropertyIndexMap(0, 1); 
                    break;
            }

            for (int i = 0; i < _mixerBlock.OutputParameters.Count; i++)
            {
                Outputs.Add(new MixerOutput_VM(this, _mixerBlock.OutputParameters[i], _blockVM.OutputNodes[i], i + 1, _mixerBlock.OutputMeters[i], map));
            }
        }

        /// <summary>
        /// Each row's crosspoint list is watched so that later changes inside a row also refresh
        /// the matrix.
        /// </summary>
        private void populateCrosspoints()
        {
            foreach (ParameterGroupList mixerRow in _mixerBlock.CrosspointParameters)
            {
                var row = new CrosspointRow_VM(this, mixerRow);
                row.Crosspoints.CollectionChanged += Crosspoints_CollectionChanged;
                CrosspointRows.Add(row);
            }
        }

        private void updateOutputNumbers()
        {
            int index = 1;
            foreach (MixerOutput_VM output_vm in this.Outputs)
            {
                output_vm.Number = index;
                index++;
            }
        }

        private void updateInputNumbers()
        {
            int index = 1;
            foreach (MixerInput_VM input_vm in Inputs.ItemVMs)
            {
                input_vm.Number = index;
                index++;
            }
        }

        /// <summary>
        /// The largest offset still leaves a full window of four items visible: 10 outputs give a
        /// maximum of 6, and 4 or fewer give 0. An offset beyond the new limit is pulled back,
        /// which runs its setter and rebuilds the proxy; the second pass then finds nothing to
        /// clamp.
        /// </summary>
        private void updateMaxOffsets()
        {
            MaxVerticalOffset = Math.Max(0, this.Outputs.Count - 4);
            if (VerticalOffset > MaxVerticalOffset)
            {
                VerticalOffset = MaxVerticalOffset;
            }
            MaxHorizontalOffset = Math.Max(0, this.Inputs.ItemVMs.Count - 4);
            if (HorizontalOffset > MaxHorizontalOffset)
            {
                HorizontalOffset = MaxHorizontalOffset;
            }
        }

        /// <summary>
        /// Sets the flag so that, while the mutes below change, ReevaluateMuteAll returns early and
        /// doesn't rewrite the checkbox partway through.
        /// </summary>
        public void ResetMuteOnAllOutputs(bool value)
        {
            _muteIgnore = true;
            foreach (MixerOutput_VM output in Outputs)
            {
                output.Mute.Value = value;
            }
            _muteIgnore = false;
        }

        /// <summary>
        /// The checkbox ends up checked only when every output is muted, and it is also checked
        /// when there are no outputs. The flag is held during the write so that
        /// BlockStateCheckBoxValue_OnValueChanged doesn't push the value back to the outputs.
        /// </summary>
        public void ReevaluateMuteAll()
        {
            if (_muteIgnore)
                return;

            bool newBlockValue = true;
            foreach (MixerOutput_VM output in Outputs)
            {
                if (!output.Mute.Value)
                {
                    newBlockValue = false;
                    break;
                }
            }

            _muteIgnore = true;
            BlockStateCheckBoxValue.Value = newBlockValue;
            _muteIgnore = false;
        }
        #endregion

    }
}
