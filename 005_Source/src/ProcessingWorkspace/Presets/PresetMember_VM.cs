/*
 * Represents one block or one control that belongs to a preset, as a row with a display name, its
 * parent device's name, a type label and an update command. Each constructor fills only one of the
 * block or control fields, and later methods branch on which is non-null. PropertyObserver
 * handlers keep ParentName in step with the parent device's Name, and keep IsAddUpdateEnabled in
 * step with the preset manager's room processor IsActive. That flag gates UpdateCommand. Update
 * sends the single member back to the preset and reports success through IsPresetUpdateSuccessful.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

using GalaSoft.MvvmLight.Command;

using SysTextBlock = System.Windows.Controls.TextBlock;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    public class PresetMember_VM : GalaSoft.MvvmLight.ViewModelBase
    {   
        private Preset _preset;
        private Block _block;
        private Control _control;
        private CONTROL_TYPE _controlType;

        private PropertyObserver<VelveTia.MVVM.ObservableRenamable> _parentObserver;
        private PropertyObserver<BlockRoomProcessor> _roomProcessorObserver;

        private string _parentName = string.Empty;
        private bool _IsAddUpdateEnabled = true;
        private bool _isPresetUpdateSuccessful;

		private string _typeName = string.Empty;

        private RelayCommand _updateCommand;

        #region Ctor
        /// <summary>
        /// Block form, in which the control field stays null. The preset's ParentManager must be
        /// non-null because it is dereferenced here. A missing parent device leaves ParentName
        /// empty, and a missing room processor leaves IsAddUpdateEnabled at its default of true.
        /// </summary>
        public PresetMember_VM(Block block, Preset preset)
        {
            _block = block;
            _preset = preset;

            NameVM = new Name_VM(block);

            if (_block.ParentDevice != null)
            {
                this.ParentName = _block.ParentDevice.Name;
                // Keeps ParentName following renames of the parent device after the initial copy
                // above.
                _parentObserver = new PropertyObserver<VelveTia.MVVM.ObservableRenamable>(_block.ParentDevice)
                    .RegisterHandler(n => n.Name, n =>
                        {
                            this.ParentName = n.Name;
                        });
            }

            if (_preset.ParentManager.ParentRoomProcessor != null)
            {
                this.IsAddUpdateEnabled = _preset.ParentManager.ParentRoomProcessor.IsActive;
                // While the room processor is inactive, IsAddUpdateEnabled is false and
                // UpdateCommand cannot run.
                _roomProcessorObserver = new PropertyObserver<BlockRoomProcessor>(_preset.ParentManager.ParentRoomProcessor)
                    .RegisterHandler(n => n.IsActive, n =>
                        {
                            this.IsAddUpdateEnabled = n.IsActive;
                        });
            }


            // The label needs both the block type and its category, since the category decides
            // whether getBlockName takes the input/output naming path.
            BLOCK_TYPE blockType = Model_IDConverters.GetBlockTypeFromBlockTypeId(_block.BlockTypeID);
            BLOCK_CATEGORY blockCategory = Model_IDConverters.GetBlockCategoryFromBlockTypeId(_block.BlockTypeID);
            this._typeName = getBlockName(block, blockType, blockCategory);
            
        }
        /// <summary>
        /// Control form, with the same parent and room processor wiring as the block constructor;
        /// the label is taken from the control type alone.
        /// </summary>
        public PresetMember_VM(Control control, Preset preset)
        {
            _control = control;
            _preset = preset;

            NameVM = new Name_VM(control);
            if (_control.ParentDevice != null)
            {
                this.ParentName = _control.ParentDevice.Name;
                _parentObserver = new PropertyObserver<VelveTia.MVVM.ObservableRenamable>(_control.ParentDevice)
                    .RegisterHandler(n => n.Name, n =>
                    {
                        this.ParentName = n.Name;
                    });
            }

            if (_preset.ParentManager.ParentRoomProcessor != null)
            {
                this.IsAddUpdateEnabled = _preset.ParentManager.ParentRoomProcessor.IsActive;
                _roomProcessorObserver = new PropertyObserver<BlockRoomProcessor>(_preset.ParentManager.ParentRoomProcessor)
                    .RegisterHandler(n => n.IsActive, n =>
                    {
                        this.IsAddUpdateEnabled = n.IsActive;
                    });
            }
            CONTROL_TYPE controlType = Model_IDConverters.GetControlTypeFromControlTypeId(_control.ControlTypeID);
            this._typeName = getControlName(controlType);
        }

        #endregion Ctor

        #region Public Properties
        public string ParentName
        {
            get { return this._parentName; }
            set
            {
                if (_parentName != value)
                {
                    _parentName = value;
                    this.RaisePropertyChanged("ParentName");
                }
            }
        }

        public bool IsAddUpdateEnabled
        {
            get { return this._IsAddUpdateEnabled; }
            set
            {
                // Always raises the change, then calls CommandManager.InvalidateRequerySuggested
                // so WPF asks UpdateCommand's CanExecute again without waiting for other input.
                this._IsAddUpdateEnabled  = value;
                this.RaisePropertyChanged("IsAddUpdateEnabled");
                VelveTia.Utilities.WPFThreadingHelper.InvokeIfRequired(delegate { System.Windows.Input.CommandManager.InvalidateRequerySuggested(); });
            }
        }

        public bool IsPresetUpdateSuccessful
        {
            get { return this._isPresetUpdateSuccessful; }
            set
            {
                // Raises a change with the given value, then stores the opposite and raises again.
                // A binding sees the given value briefly, and afterwards the property reads the
                // inverse, so setting true leaves it false.
                this._isPresetUpdateSuccessful = value;
                this.RaisePropertyChanged("IsPresetUpdateSuccessful");
                _isPresetUpdateSuccessful = !value;
                this.RaisePropertyChanged("IsPresetUpdateSuccessful");
            }
        }

        public Name_VM NameVM { get; set; }

        public object MemberObject
        {
            // Returns whichever of block or control this row was built from; the block would win
            // if both were set, which neither constructor does.
            get { return _block ?? (object)_control; }
        }
        public string TypeName
        {
        	get { return this._typeName; }
        }
        #endregion Public Properties

        #region Binding Properties

        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
        }

        #endregion Binding Properties

        #region Binding Methods
        public ICommand UpdateCommand
        {
            get
            {
                return this._updateCommand ??
                    (this._updateCommand = new RelayCommand(() => this.doUpdateCommand(), () => this.canUpdateCommand()));
            }
        }
        private void doUpdateCommand()
        {
            this.Update();
        }
        /// <summary>
        /// The enabled state follows IsAddUpdateEnabled, whose setter triggers the requery that
        /// refreshes it.
        /// </summary>
        private bool canUpdateCommand()
        {
            return this.IsAddUpdateEnabled;
        }
        #endregion Binding Methods

        #region Public Methods
        /// <summary>
        /// Compares against the field that matches the member's runtime type, so a Control never
        /// matches a block row. Null and any other type give false.
        /// </summary>
        public bool IsMatch(object member)
        {
            if (member is Block)
            {
                return _block == member as Block;
            }
            if (member is Control)
            {
                return _control == member as Control;
            }
            return false;
        }
        /// <summary>
        /// A block goes through UpdatePresetBlocks as a one-item list with the other three
        /// arguments null, and a control goes through UpdateControl. IsPresetUpdateSuccessful is
        /// set only when that call returns; an exception skips it and is passed to GH.Oops instead.
        /// </summary>
        public void Update()
        {
            try
            {
                if (_block != null)
                {
                    BlockList blockList = new BlockList();

                    if (blockList != null)
                    {
                        blockList.Add(_block);
                        this._preset.UpdatePresetBlocks(blockList, null, null, null);
                    }
                }
                else if (_control != null)
                {
                    this._preset.UpdateControl(_control);
                }

                this.IsPresetUpdateSuccessful = true;

            }
            catch (Exception ex)
            {
                Elsalix.VelveTia.Utilities.GH.Oops("Model", "Preset", "MoveDown", "", ex, Elsalix.VelveTia.Utilities.OOPS.LOGFILE);
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Builds the type label for a block. Each part comes from passing a BLOCK_TYPE name
        /// through SH.Format with the String.Processing.Block_Name_Format entry and then through
        /// SH.Get. Input and output blocks get "model : block name". Paging station, zone processor
        /// and room processor sub-blocks get "parent block name : sub-block name"; for
        /// ROOM_PROCESSOR_MIXER, that is the ROOM_PROCESSOR name followed by the
        /// ROOM_PROCESSOR_MIXER name. All other blocks get the block name alone.
        /// </summary>
        private string getBlockName(Block block, BLOCK_TYPE blockType, BLOCK_CATEGORY blockCategory)
        {
            string fullName = string.Empty;

            string processingBlockName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), blockType.ToString()));
            if (isIOBlock(blockCategory))
            {
				// we need to get the model of the connected device instead
				try
				{
					// Reads the first node of the first group. If either is missing, the exception
					// is caught below and the method returns an empty label.
					Node node 
						=	blockCategory == BLOCK_CATEGORY.INPUT
							?	block.InputNodeGroups[0][0]		// fixed analog & usb audio inputs only have 1 node
							:	block.OutputNodeGroups[0][0];	// fixed analog & usb audio outputs only have 1 node
					
					string model = string.Empty;
					if (    blockType == BLOCK_TYPE.FIXED_ANALOG_INPUT 
						||  blockType == BLOCK_TYPE.FIXED_ANALOG_OUTPUT)
					{
						// Fixed analog blocks use the HAL1 enum name as the model without any
						// device lookup.
						model = DEVICE_MODEL.HAL1.ToString();
					}
					else
					{
						// Other input and output blocks look up the node's audio port, and then
						// the device that owns it, in the host device view model. If either has no
						// match, model stays empty and the label starts with " : ".
						AudioPort_VM matchingHostAudioPort = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.GetMatchingAudioPortVM(node.AudioPort);
						if (matchingHostAudioPort != null)
						{
							Device_VM matchingDevice = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.GetMatchingDeviceVM(node.AudioPort.ParentDevice);
							if (matchingDevice != null)
							{
								model = matchingDevice.Model.ToString();
							}
						}
					}
						
					fullName = SH.Format("{0} : {1}", model, processingBlockName);
				}
				catch (Exception ex)
				{
					GH.Oops("ViewModel", "PresetMember_VM", "getBlockName", "", ex, OOPS.LOGFILE);
				}
            }
            else if ((blockType == BLOCK_TYPE.PAGING_STATION_LEVEL) ||
                     (blockType == BLOCK_TYPE.PAGING_STATION_COMP) ||
                     (blockType == BLOCK_TYPE.PAGING_STATION_PEQ))
            {
                string pagingStationName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), BLOCK_TYPE.PAGING_STATION.ToString()));
                string pagingSubBlockName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), blockType.ToString()));
                fullName = SH.Format("{0} : {1}", pagingStationName, pagingSubBlockName);
            }
            else if ((blockType == BLOCK_TYPE.ZONE_PROCESSOR_LEVEL) ||
                     (blockType == BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE) ||
                     (blockType == BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR))
            {
                string pagingStationName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), BLOCK_TYPE.ZONE_PROCESSOR.ToString()));
                string pagingSubBlockName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), blockType.ToString()));
                fullName = SH.Format("{0} : {1}", pagingStationName, pagingSubBlockName);
            }
            else if ((blockType == BLOCK_TYPE.ROOM_PROCESSOR_MIXER) ||
                     (blockType == BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER) ||
                     (blockType == BLOCK_TYPE.ROOM_PROCESSOR_LEVEL) ||
                     (blockType == BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR) ||
                     (blockType == BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE))
            {
                string roomProcessorName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), BLOCK_TYPE.ROOM_PROCESSOR.ToString()));
                string roomSubBlockName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), blockType.ToString()));
                fullName = SH.Format("{0} : {1}", roomProcessorName, roomSubBlockName);
            }
            else
            {
                fullName = processingBlockName;
            }

            return fullName;
        }
        /// <summary>
        /// Returns an empty string for any control type not listed in the switch.
        /// </summary>
        private string getControlName(CONTROL_TYPE controlType)
        {
        	string name = string.Empty;
			switch (controlType)
            {
                case CONTROL_TYPE.BOOLEAN:
                    name = SH.Get("String.Linking.Type.Boolean");
					break;
                case CONTROL_TYPE.COMMAND:
                    name = SH.Get("String.Linking.Type.Command");
					break;
                case CONTROL_TYPE.SELECTOR:
                    name = SH.Get("String.Linking.Type.Selector");
					break;
                case CONTROL_TYPE.LEVEL:
                    name = SH.Get("String.Linking.Type.Level");
					break;
            }
			return name;
        }
        private bool isIOBlock(BLOCK_CATEGORY blockCategory)
        {
            return (blockCategory == BLOCK_CATEGORY.INPUT || blockCategory == BLOCK_CATEGORY.OUTPUT);
        }
        #endregion Private Methods
    }
}
