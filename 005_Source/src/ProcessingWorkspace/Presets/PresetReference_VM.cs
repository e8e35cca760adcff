/*
 * Presents one model preset to the processing workspace and keeps its priority in step with the
 * model through a property observer. Every priority change is reported to the parent preset
 * container so it can reorder its presets. Add and update actions are allowed only while the
 * owning room processor is active, which is also tracked by an observer. UpdatePresetMember copies
 * a block or control into the preset and reports success as a brief notification, and deleting the
 * model preset triggers Cleanup.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Model = Elsalix.Rooster.Model;
using ViewModel = Elsalix.Rooster.ViewModel;
using Interfaces = Elsalix.Rooster.ViewModel.Interfaces;
using MVVM = Elsalix.VelveTia.MVVM;
using WPFThreadingHelper = Elsalix.VelveTia.Utilities.WPFThreadingHelper;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    public class PresetReference_VM : ViewModelBase
    {
        private Elsalix.VelveTia.MVVM.PropertyObserver<Elsalix.Rooster.Model.Preset> _observer;
        private Elsalix.VelveTia.MVVM.PropertyObserver<Elsalix.Rooster.Model.BlockRoomProcessor> _roomProcessorObserver;
        public UInt32 _priority;
        private bool _isBaselinePreset;
        private bool _IsAddUpdateEnabled;
        private bool _isPresetUpdateSuccessful;
        private Interfaces.IPresetContainer _presetContainer;
        private Preset _preset;

        public PresetReference_VM(Model.Preset preset, Interfaces.IPresetContainer parentContainer)
        {
            _IsAddUpdateEnabled = true;
            _preset = preset;
            _presetContainer = parentContainer;
            NameVM = new Name_VM(_preset);

            // Runs the private setter: if the model holds 3 and the field is still 0, the field
            // becomes 3, the model is not written back, and the container is told to update
            // priorities. A model priority of 0 matches the default field, so nothing is raised.
            Priority = _preset.Priority;
            // The preset with ID 1 is treated as the baseline, and its setter also blocks
            // renaming.
            IsBaselinePreset = _preset.PresetID == 1 ? true : false;

            ScratchPadEnabledControlItemVM = new PresetBoolControl_VM(_preset.ScratchpadEnabledParameter, true);

            // When the model's Priority changes, the handler copies it in through the private
            // setter, which raises the change and updates the container.
            _observer = new MVVM.PropertyObserver<Model.Preset>(_preset).RegisterHandler(n => n.Priority, n => { this.Priority = n.Priority; });

            //observe when room active boolean is changed when the room is newly selected
            if (_preset.ParentManager.ParentRoomProcessor != null)
            {
                // With no room processor, IsAddUpdateEnabled stays true from the first line of the
                // constructor and is never tracked.
                IsAddUpdateEnabled = _preset.ParentManager.ParentRoomProcessor.IsActive;
                _roomProcessorObserver = new MVVM.PropertyObserver<Model.BlockRoomProcessor>(_preset.ParentManager.ParentRoomProcessor).RegisterHandler(n => n.IsActive, n => { this.IsAddUpdateEnabled = n.IsActive; });
            }

            _preset.OnObjectDeleted += new MVVM.ObservableObject.ObjectDeletedHandler(preset_OnObjectDeleted);
        }

        public UInt32 Priority
        {
            get
            {
                return _priority;
            }
            private set
            {
                // This guard, and the model check below it, stop the round trip model, observer,
                // setter, model from writing and notifying again once both values agree.
                if (value != _priority)
                {
                    _priority = value;
                    if (_preset.Priority != value)
                    {
                        _preset.Priority = value;
                    }
                    RaisePropertyChanged("Priority");

                    if (_presetContainer != null)
                    {
                        _presetContainer.UpdatePresetPriorities();
                    }
                }
            }
        }


        public bool IsBaselinePreset
        {
            get
            {
                return _isBaselinePreset;
            }
            private set
            {
                _isBaselinePreset = value;
                RaisePropertyChanged("IsBaselinePreset");
                NameVM.IsRenamable = !value; //can't rename baseline preset
            }
        }

        public bool IsAddUpdateEnabled
        {
            get
            {
                return _IsAddUpdateEnabled;
            }
            set
            {
                _IsAddUpdateEnabled = value;
                RaisePropertyChanged("IsAddUpdateEnabled");
                // Requery is run on the UI thread so that commands such as
                // UpdatePresetMemberCommand re-read canUpdatePresetMemberCommand straight after
                // the active state changes.
                WPFThreadingHelper.InvokeIfRequired(() =>
                {
                    CommandManager.InvalidateRequerySuggested(); //prevent updating of presets on a different room.
                });
            }
        }

        public Boolean IsPresetUpdateSuccessful
        {
            get
            {
                return _isPresetUpdateSuccessful;
            }
            set
            {
                // Raises the assigned value, then flips the field and raises again, so bound views
                // see a short pulse. After assigning true, the stored value ends up false.
                _isPresetUpdateSuccessful = value;
                RaisePropertyChanged("IsPresetUpdateSuccessful");
                _isPresetUpdateSuccessful = !value; //reset value after firing the notification
                RaisePropertyChanged("IsPresetUpdateSuccessful");
            }
        }

        public Name_VM NameVM { get; set; }
        public PresetBoolControl_VM ScratchPadEnabledControlItemVM { get; set; }

        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
        }

        public Interfaces.IPresetContainer PresetContainer { get { return _presetContainer; } set { _presetContainer = value; } }
        public Model.Preset Preset { get { return _preset; } set { _preset = value; } }

        public override void Cleanup()
        {
            ScratchPadEnabledControlItemVM.Cleanup();

            if (_observer != null)
            {
                _observer.UnregisterHandler(n => n.Priority);
            }
            base.Cleanup();
        }

        public bool IsMatch(Model.Preset preset)
        {
            if (_preset != preset) return false;
            return true;
        }

        #region Commands
        #region UpdatePresetMemberCommand

        private RelayCommand<GalaSoft.MvvmLight.ViewModelBase> _updatePresetMemberCommand;
        public ICommand UpdatePresetMemberCommand
        {
            get
            {
                // Created on first access and reused after that; the command parameter is the
                // member view model to copy into the preset.
                return _updatePresetMemberCommand ?? (_updatePresetMemberCommand = new RelayCommand<GalaSoft.MvvmLight.ViewModelBase>(doUpdatePresetMemberCommand, canUpdatePresetMemberCommand));
            }
        }
        private void doUpdatePresetMemberCommand(GalaSoft.MvvmLight.ViewModelBase memberToUpdateVM)
        {
            UpdatePresetMember(memberToUpdateVM);
        }
        private bool canUpdatePresetMemberCommand(GalaSoft.MvvmLight.ViewModelBase memberToUpdateVM)
        {
            return IsAddUpdateEnabled;
        }
        #endregion
        #endregion

        public void UpdatePresetMember(GalaSoft.MvvmLight.ViewModelBase memberVM)
        {
            try
            {
                // Only Block_VM and ControlItem_VM members are handled; any other type does
                // nothing and raises no success pulse.
                if (memberVM is Block_VM)
                {
                    Block_VM blockVM = memberVM as Block_VM;
                    BlockList updatedBlocks = new BlockList();
                    if (updatedBlocks != null)
                    {
                        updatedBlocks.Add(blockVM.Block);
                        // A single-block list is passed with the other three arguments null.
                        _preset.UpdatePresetBlocks(updatedBlocks, null, null, null);
                        this.IsPresetUpdateSuccessful = true;
                    }
                }
                else if (memberVM is ViewModel.HardwareWorkspace.ControlItem_VM)
                {
                    ViewModel.HardwareWorkspace.ControlItem_VM controlVM = memberVM as ViewModel.HardwareWorkspace.ControlItem_VM;
                    _preset.UpdateControl(controlVM.Control);
                    this.IsPresetUpdateSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported as non-critical and no success pulse is raised.
                Elsalix.VelveTia.Utilities.GH.Oops("ViewModel", "PresetReference_VM", "UpdatePresetMember", "", ex, Elsalix.VelveTia.Utilities.OOPS.NON_CRITICAL | Elsalix.VelveTia.Utilities.OOPS.LOGIC);
            }
        }

        void preset_OnObjectDeleted(object sender)
        {
            // Runs when the model preset is deleted, removing the scratchpad control and the
            // priority handler.
            Cleanup();
        }
    }
}
