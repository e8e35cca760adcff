/*
 * Exposes a control item's preset status and preset commands, and lets the item be dragged as a
 * source onto presets. The constructor reads the current preset-building flag and preset state. It
 * then keeps both current through property observers on the main framework VM and on the Control,
 * and through a CollectionChanged subscription on Control.Presets. All preset-state routes funnel
 * into updatePresetState. StartDrag sets DnDHighlightState and IsPresetDragInProgress and
 * broadcasts the control on the UI messenger under "Drag Drop State Change". EndDrag clears
 * IsPresetDragInProgress and broadcasts the same message with a null parameter.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
using Elsalix.VelveTia.MVVM;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Common = Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class ControlItemForPreset_VM : ViewModelBase, IDragSource, IDragDropBehavior
    {
        #region MVVM

        private ControlItem_VM _controlItemVM;

        /// <summary>
        /// The observers are held in readonly fields so their registered handlers stay reachable
        /// for as long as this view model exists.
        /// </summary>
        private readonly PropertyObserver<Framework_VM> _observerFramework;
        private readonly PropertyObserver<Control> _observerControl;

        #endregion

        #region Constructor

        public ControlItemForPreset_VM(ControlItem_VM controlItemVM)
        {
            _addToPresetCursorType = ElsalixCursorType.AddToPreset;
            _controlItemVM = controlItemVM;
            // The flag is copied once here so the view starts correct; the observer registered
            // next keeps it in step afterwards.
            IsPresetBuildingEnabled = VMLocator.MainStatic.IsPresetBuildingEnabled;

            //listen to changes in framework VM for if preset is enabled
            _observerFramework = new PropertyObserver<Framework_VM>(VMLocator.MainStatic)
                .RegisterHandler(n => n.IsPresetBuildingEnabled, n => { IsPresetBuildingEnabled = n.IsPresetBuildingEnabled; });

            //initial state
            updatePresetState(_controlItemVM.Control.Presets.Count, _controlItemVM.Control.ActivePreset);

            // Only ActivePreset changes arrive through this observer; changes to the number of
            // presets arrive through the CollectionChanged handler subscribed below, and both
            // recompute the state the same way.
            _observerControl = new PropertyObserver<Control>(_controlItemVM.Control)
                .RegisterHandler(n => n.ActivePreset, n => { updatePresetState(n.Presets.Count, n.ActivePreset); });

            //subscribe to preset updates as they happen
            _controlItemVM.Control.Presets.CollectionChanged += Presets_CollectionChanged;
        }

        #endregion

        #region Preset Buildering/Editing

        public ElsalixCursorType AddToPresetCursorType
        {
            get { return _addToPresetCursorType; }
            set
            {
                _addToPresetCursorType = value;
                RaisePropertyChanged("AddToPresetCursorType");
            }
        }
        private ElsalixCursorType _addToPresetCursorType;

        public PRESET_STATE PresetState
        {
            get { return _presetState; }
            set
            {
                // The change notification is raised only on a real transition, so repeated
                // recomputation with the same result causes no view refresh.
                if (value != _presetState)
                {
                    _presetState = value;
                    RaisePropertyChanged("PresetState");
                }
            }

        }
        private PRESET_STATE _presetState;

        public bool IsPresetDragInProgress
        {
            get { return _isPresetDragInProgress; }
            set
            {
                _isPresetDragInProgress = value;
                RaisePropertyChanged("IsPresetDragInProgress");
            }
        }
        private bool _isPresetDragInProgress;

        public bool IsPresetBuildingEnabled
        {
            get { return _isPresetBuildingEnabled; }
            set
            {
                _isPresetBuildingEnabled = value;
                RaisePropertyChanged("IsPresetBuildingEnabled");
            }
        }
        private bool _isPresetBuildingEnabled;

        #endregion Preset Building/Editing

        #region methods

        /// <summary>
        /// Ignores the event details and recomputes from the full collection, so adds, removes and
        /// resets are all handled alike.
        /// </summary>
        private void Presets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updatePresetState(_controlItemVM.Control.Presets.Count, _controlItemVM.Control.ActivePreset);
        }

        #endregion

        #region ShowPresetReferencesWindow

        public ICommand ShowPresets
        {
            get
            {
                // The command is built on first access and cached; canShowPresets always returns
                // true, so it is never disabled.
                return _showPresetsCommand ?? (_showPresetsCommand = new RelayCommand(doShowPresets, canShowPresets));
            }
        }

        private RelayCommand _showPresetsCommand;

        private void doShowPresets()
        {
            try
            {
                // A new references view model is built for each invocation; any exception is
                // routed to GH.Oops rather than thrown to the caller.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowPresetReferencesWindow.Execute(new PresetReferencesProperty_VM(_controlItemVM));
            }
            catch (Exception e)
            {
                VelveTia.Utilities.GH.Oops("ViewModel", "ProcessingWorkspace_VM", "ShowPresetReferencesWindow", "", e);
            }
        }

        private bool canShowPresets()
        {
            return true;
        }

        #endregion

        #region UpdateBaselinePreset

        public ICommand UpdateBaselinePreset
        {
            get
            {
                return _updateBaselinePresetCommand ?? (_updateBaselinePresetCommand = new RelayCommand(doUpdateBaselinePreset, canUpdateBaselinePreset));
            }
        }

        private RelayCommand _updateBaselinePresetCommand;

        private void doUpdateBaselinePreset()
        {
            try
            {
                // Stores the control's current state into the baseline preset held by the preset
                // manager; failures are reported through GH.Oops.
                VMLocator.ConfigurationStatic.ConfigManager.PresetManager.BaselinePreset.UpdateControl(_controlItemVM.Control);
            }
            catch (Exception e)
            {
                VelveTia.Utilities.GH.Oops("Model", "Preset", "UpdateControl", "", e);
            }
        }

        private bool canUpdateBaselinePreset()
        {
            return true;
        }

        #endregion UpdateBaselinePreset

        #region methods

        /// <summary>
        /// Worked cases: with 0 or 1 presets, the state is NOT_STORED whatever the active preset
        /// is. With 3 presets and an active preset whose PresetID is 2, it is STORED_ACTIVE. With 3
        /// presets and no active preset, or one with PresetID 1, it is STORED_NOTACTIVE.
        /// </summary>
        private void updatePresetState(int presetsCount, Preset activePreset)
        {
            //1 indicates just a baseline preset
            if (presetsCount <= 1)
            {
                PresetState = PRESET_STATE.NOT_STORED;
            }
            else
            {
                if (activePreset != null && activePreset.PresetID != 1)
                {
                    PresetState = PRESET_STATE.STORED_ACTIVE;
                }
                else
                {
                    PresetState = PRESET_STATE.STORED_NOTACTIVE;
                }
            }

            return;
        }

        #endregion

        #region Drag Drop Behavior
        /// <summary>
        /// Start dragging control item in logic.
        /// </summary>
        /// <param name="dragSourceInfo"></param>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            //default is the same device
            dragSourceInfo.Operation = DragDropOp.Copy;
            // The drop target receives the model Control itself as Data, under the name "Control",
            // offered as a copy operation.
            dragSourceInfo.CursorType = ElsalixCursorType.AddToPreset;
            dragSourceInfo.Name = "Control";
            dragSourceInfo.Data = _controlItemVM.Control;

            //logic prohibits drag and drop outside of file.
            DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;
            // Raising this flag notifies bindings that a preset drag started from this item;
            // EndDrag sets it back to false.
            IsPresetDragInProgress = true;

            MessagingPayload priorityPayload = new MessagingPayload();
            priorityPayload.Parameter = _controlItemVM.Control;
            // Other listeners for this message key receive the dragged Control so they can adjust
            // their drag-drop state.
            VMLocator.MainStatic.UIMessenger.Send(priorityPayload, "Drag Drop State Change");
        }

        /// <summary>
        /// End dragging control item in logic
        /// </summary>
        /// <param name="dragSourceInfo"></param>
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            //undo the logic requirement of DRAG_SOURCE state
            IsPresetDragInProgress = false;

            //reset the whole state
            MessagingPayload priorityPayload = new MessagingPayload();
            // A null parameter on the same message key tells listeners the drag is over and their
            // state should be reset.
            priorityPayload.Parameter = null;
            VMLocator.MainStatic.UIMessenger.Send(priorityPayload, "Drag Drop State Change");

        }

        /// <summary>
        /// Interface to get/set DnD highlight state
        /// </summary>
        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get
            {
                return _dndHighlightState;
            }
            set
            {
                // Notification is raised only when the highlight state actually changes.
                if (value != _dndHighlightState)
                {
                    _dndHighlightState = value;
                    RaisePropertyChanged("DnDHighlightState");
                }
            }
        }
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;

        #endregion Drag Drop Behavior
    }
}
