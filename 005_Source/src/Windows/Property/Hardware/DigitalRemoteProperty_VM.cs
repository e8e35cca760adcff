/*
 * Property-panel view models for digital remote and other hardware devices. The DR2 and DR3
 * classes mirror one of the device's model control lists into an observable ControlList of
 * ControlListItem_VM for the view. hookControlList picks the model list for the current control
 * mode, copies its items and subscribes to its CollectionChanged; onControlListChanged then
 * replays each later add, remove and move on the mirror and moves the selection. The control mode
 * is shared with the DigitalRemote_VM both ways: a PropertyObserver pulls remote changes in, and
 * the ControlMode setter pushes local changes back. The add, remove and move commands change only
 * the model controls and rely on the change events to update the view. The remaining classes only
 * call their base constructor, set a help topic or keep a typed reference to the device view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    #region DR 2 Property (Digital Remote 2) View Model
    /// <summary>
    /// Digital Remote 2 Property View Model
    /// </summary>
    public class DR2Property_VM : BaseDRProperty_VM
    {
        #region Fields
        /// <summary>
        /// Kept in a field for the object's lifetime so the ControlMode handler registered in the
        /// constructor stays attached to the remote view model.
        /// </summary>
        private readonly PropertyObserver<DigitalRemote_VM> _observer;
        /// <summary>
        /// First DeviceControl of the device's first control group; its Controls entries are the
        /// model lists that hookControlList chooses between.
        /// </summary>
        private DeviceControl _deviceControl;
        /// <summary>
        /// Model list currently mirrored and subscribed to; null in Select mode, which also
        /// disables AddControl.
        /// </summary>
        private ControlList _controlList;
        private DigitalRemote_VM _digitalRemoteVM;
        private DR2_CONTROL_MODE _controlMode;
        private int _selectedControlIndex;
        /// <summary>
        /// Position of the row removed through the command, written by doRemoveControl and read by
        /// the Remove branch of onControlListChanged to choose the next selection; -1 until the
        /// first such removal.
        /// </summary>
        private int _savedControlIndex = -1;
        private ControlListItem_VM _selectedControlItem;
        private CONTROL_TYPE _selectedControlType;

        /// <summary>
        /// Each command is created on first read of its property and then reused, so every binding
        /// gets the same instance.
        /// </summary>
        private RelayCommand _addControlCommand;
        private RelayCommand _removeControlCommand;
        private RelayCommand _moveControlUp;
        private RelayCommand _moveControlDown;
        #endregion

        #region Constructor
        /// <summary>
        /// DR2 Device Property View Model Constructor
        /// </summary>
        /// <param name="deviceVM"></param>
        public DR2Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // Enumerable.First throws if the first control group is empty, so the device must have
            // at least one DeviceControl there.
            _deviceControl = DeviceVM.Device.DeviceControls[0].First();
            // Null when the device view model is not a DigitalRemote_VM; then no mode is loaded,
            // no observer is registered and no list is mirrored.
            _digitalRemoteVM = deviceVM as DigitalRemote_VM;
            // Created before ControlMode is assigned, because that setter calls hookControlList,
            // which clears and fills this collection.
            ControlList = new ObservableCollection<ControlListItem_VM>();
            if (_digitalRemoteVM != null)
            {
                // Converts the remote's numeric mode to the enum; the setter acts, and so mirrors
                // a list, only when the result differs from the field's current value.
                ControlMode = (DR2_CONTROL_MODE)Enum.ToObject(typeof(DR2_CONTROL_MODE), _digitalRemoteVM.ControlMode);
                // Keeps the mode in step when the remote view model changes it elsewhere; each new
                // value is converted the same way as above.
                _observer = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                                .RegisterHandler(n => n.ControlMode, n => { ControlMode = (DR2_CONTROL_MODE)Enum.ToObject(typeof(DR2_CONTROL_MODE), n.ControlMode); }
                );
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Digital Remote 2 Control List
        /// </summary>
        public ObservableCollection<ControlListItem_VM> ControlList { get; set; }
        /// <summary>
        /// DR2 Control Mode
        /// </summary>
        public DR2_CONTROL_MODE ControlMode
        {
            get { return _controlMode; }
            set
            {
                // The equality guard also ends the round trip: if writing the mode to the remote
                // notifies the observer, its handler sets the same value here and nothing more
                // happens.
                if (value != _controlMode)
                {
                    _controlMode = value;
                    // Pushes the new mode to the remote as its numeric value before the list is
                    // rebuilt.
                    _digitalRemoteVM.ControlMode = (uint)_controlMode;
                    // The mirror is rebuilt before the change is announced, so anything reacting
                    // to ControlMode already sees the matching list.
                    hookControlList();
                    RaisePropertyChanged("ControlMode");
                }
            }
        }
        /// <summary>
        /// Digital Remote Control List index selection
        /// </summary>
        public int SelectedControlIndex
        {
            get { return _selectedControlIndex; }
            set
            {
                // Not range-checked; -1 means no row, and the move commands' can-execute checks
                // read this value.
                _selectedControlIndex = value;
                RaisePropertyChanged("SelectedControlIndex");
            }
        }
        /// <summary>
        /// Delete control index saved
        /// </summary>
        public int SavedControlIndex
        {
            get { return _savedControlIndex; }
            set
            {
                _savedControlIndex = value;
                RaisePropertyChanged("SavedControlIndex");
            }
        }
        /// <summary>
        /// Digital Remote Control List selection
        /// </summary>
        public ControlListItem_VM SelectedControlItem
        {
            get { return _selectedControlItem; }
            set
            {
                _selectedControlItem = value;
                RaisePropertyChanged("SelectedControlItem");
                // Only in ListOfBools mode does selecting a row drive the type selector; in Select
                // mode the type stays SELECTOR, and a null selection leaves the type as it was.
                if (ControlMode == DR2_CONTROL_MODE.ListOfBools && _selectedControlItem != null)
                {
                    SelectedControlType = _selectedControlItem.Type;
                }
            }
        }
        /// <summary>
        /// DR2 Selected Control Type
        /// </summary>
        public CONTROL_TYPE SelectedControlType
        {
            get { return _selectedControlType; }
            set
            {
                if (value != _selectedControlType)
                {
                    _selectedControlType = value;
                    RaisePropertyChanged("SelectedControlType");
                    // The chosen type is written into the selected model control only when its id
                    // differs, so picking a type in the view retypes that control while an
                    // unchanged id causes no write.
                    if (SelectedControlItem != null &&
                        _selectedControlType.GetControlTypeIdFromControlType() != SelectedControlItem.Control.ControlTypeID)
                    {
                        SelectedControlItem.Control.ControlTypeID = _selectedControlType.GetControlTypeIdFromControlType();
                    }
                }
            }
        }
        /// <summary>
        /// Command to add a new device control
        /// </summary>
        public ICommand AddControl
        {
            get
            {
                return _addControlCommand
                       ??
                       (_addControlCommand = new RelayCommand(
                           doAddControl, canAddControl
                       ));
            }
        }
        private void doAddControl()
        {
            // Adds to the model list, not to ControlList; the Add branch of onControlListChanged
            // creates the view row and selects it.
            _controlList.AddControl((ControlType)_selectedControlType.GetControlTypeIdFromControlType());
        }
        private bool canAddControl()
        {
            // Disabled in Select mode, where there is no list, and once the list holds 16
            // controls: with 15 one more add is allowed, with 16 the command is off.
            return _controlList != null && _controlList.Count < 16;
        }
        /// <summary>
        /// Command to remove a device control
        /// </summary>
        public ICommand RemoveControl
        {
            get
            {
                return _removeControlCommand
                       ??
                       (_removeControlCommand = new RelayCommand(
                           doRemoveControl, () => canRemoveControl()
                       ));
            }
        }
        private void doRemoveControl()
        {
            if (SelectedControlItem != null)
            {
                // The index is saved before removing because the Remove branch of
                // onControlListChanged reads it, once the model reports the removal, to pick the
                // row to select next.
                SavedControlIndex = SelectedControlIndex;
                SelectedControlItem.Control.Remove();
            }
        }
        private bool canRemoveControl()
        {
            return (SelectedControlItem != null);
        }
        /// <summary>
        /// Command to move up a device control
        /// </summary>
        public ICommand MoveControlUp
        {
            get
            {
                return _moveControlUp
                       ??
                       (_moveControlUp = new RelayCommand(
                           doMoveControlUp, () => canMoveControlUp()
                       ));
            }
        }
        private void doMoveControlUp()
        {
            if (SelectedControlItem != null)
            {
                // Moves only the model control; the Move branch of onControlListChanged then moves
                // the matching view row.
                SelectedControlItem.Control.MoveUp();
            }
        }
        private bool canMoveControlUp()
        {
            // Up needs a selected row below the top: with 3 rows, indexes 1 and 2 enable it while
            // 0 and -1 do not.
            return SelectedControlIndex > 0 && SelectedControlIndex < ControlList.Count;
        }
        /// <summary>
        /// Command for moving down a device control
        /// </summary>
        public ICommand MoveControlDown
        {
            get
            {
                return _moveControlDown
                       ??
                       (_moveControlDown = new RelayCommand(
                           doMoveControlDown, () => canMoveControlDown()
                       ));
            }
        }
        private void doMoveControlDown()
        {
            if (SelectedControlItem != null)
            {
                SelectedControlItem.Control.MoveDown();
            }
        }
        private bool canMoveControlDown()
        {
            // Down needs a selected row above the bottom: with 3 rows, indexes 0 and 1 enable it,
            // 2 and -1 do not, and an empty list gives Count - 1 = -1, which disables it for every
            // index.
            return (SelectedControlIndex >= 0 && SelectedControlIndex < ControlList.Count - 1);
        }
        #endregion

        #region Methods
        private void hookControlList()
        {
            // Detaches from the previous model list first so its later changes no longer reach the
            // mirror after the mode switches.
            if (_controlList != null)
            {
                _controlList.CollectionChanged -= onControlListChanged;
            }

            ControlList.Clear();
            // Clearing the selection before the type default changes below keeps the
            // SelectedControlType setter from writing that default into a control of the old list.
            SelectedControlItem = null;
            SelectedControlIndex = -1;
            // Select mode has no list to edit; ListOfBools mirrors the first list of the device
            // control and defaults the type selector to BOOLEAN.
            switch (ControlMode)
            {
                case DR2_CONTROL_MODE.Select:
                    _controlList = null;
                    SelectedControlType = CONTROL_TYPE.SELECTOR;
                    break;
                case DR2_CONTROL_MODE.ListOfBools:
                    _controlList = _deviceControl.Controls[0];
                    SelectedControlType = CONTROL_TYPE.BOOLEAN;
                    break;
            }
            if (_controlList != null)
            {
                // Every model control gets a row, in the model's order, which the index-based Add
                // and Move handling relies on.
                foreach (Control control in _controlList)
                {
                    ControlList.Add(new ControlListItem_VM(control, DeviceVM));
                }
                if (ControlList.Count > 0)
                {
                    // Selecting the first row after the type default is set lets the type selector
                    // in ListOfBools mode follow that control's own type; an empty list keeps the
                    // selection null and the index -1.
                    SelectedControlItem = ControlList[0];
                }
                // Subscribed only after the initial copy, so the copied controls are not added a
                // second time by the handler.
                _controlList.CollectionChanged += onControlListChanged;
            }
        }
        private void onControlListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // All mirror updates go through WPFThreadingHelper.InvokeIfRequired, so ControlList is
            // changed through that helper whichever thread raised the model event.
            WPFThreadingHelper.InvokeIfRequired(() =>
            {
                //Add
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        // An add at the mirror's current end is appended: with 3 rows,
                        // NewStartingIndex 3 appends and selects row 3, the new item.
                        if (e.NewStartingIndex == ControlList.Count)
                        {
                            foreach (Control control in e.NewItems)
                            {
                                ControlList.Add(new ControlListItem_VM(control, DeviceVM));
                            }
                            SelectedControlIndex = ControlList.Count - 1;
                        }
                        else
                        {
                            // Otherwise the new items are inserted in order from NewStartingIndex:
                            // inserting two at index 1 into 3 rows puts them at 1 and 2, ix ends
                            // at 3, and row 2, the last inserted, is selected.
                            int ix = e.NewStartingIndex;
                            foreach (Control control in e.NewItems)
                            {
                                ControlList.Insert(ix, new ControlListItem_VM(control, DeviceVM));
                                ix++;
                            }
                            SelectedControlIndex = ix - 1;
                        }
                    }
                }
                //Remove
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null)
                    {
                        foreach (Control control in e.OldItems)
                        {
                            foreach (ControlListItem_VM item in ControlList)
                            {
                                // Rows are matched to removed controls by name with
                                // string.Compare, which is case-sensitive; only the first row with
                                // an equal name is removed for each control.
                                if (string.Compare(item.NameVM.Name, control.Name) == 0)
                                {
                                    // Every path after this Remove leaves the inner loop at once,
                                    // which is needed because changing ControlList while
                                    // enumerating it would throw on the next step.
                                    ControlList.Remove(item);

                                    // With -1 no removal through the command has been recorded, so
                                    // the selection is left alone.
                                    if (SavedControlIndex == -1)
                                    {
                                        break;
                                    }

                                    // The row that slid into the removed position is selected:
                                    // removing row 2 of 5 leaves 4 rows and selects the new row 2.
                                    if (SavedControlIndex < ControlList.Count)
                                    {
                                        SelectedControlIndex = SavedControlIndex;
                                        break;
                                    }
                                    // Removing the last row selects the new last one: removing row
                                    // 4 of 5 selects row 3, and emptying the list gives -1.
                                    SelectedControlIndex = ControlList.Count - 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                //Move
                if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    // Mirrors the model move by index, which holds only while both lists keep the
                    // same order.
                    ControlList.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
                //Reset
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // A reset only empties the mirror; it is filled again by the next
                    // hookControlList, which runs on a mode change.
                    ControlList.Clear();
                }
            }
            );
        }
        #endregion
    }
    #endregion

    #region DR 1 Property (Digital Remote 1) View Model
    /// <summary>
    /// Digital Remote 1 Property View Model
    /// </summary>
    public class DR1Property_VM : BaseDRProperty_VM
    {
        #region Constructor
        /// <summary>
        /// DR1 Device Property View Model Constructor
        /// </summary>
        /// <param name="deviceVM"></param>
        public DR1Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }
        #endregion
    }
    #endregion

    #region DR 3 Property (Digital Remote 3) View Model
    /// <summary>
    /// Digital Remote 3 Property View Model
    /// </summary>
    public class DR3Property_VM : BaseDRProperty_VM
    {
        #region Fields
        private readonly PropertyObserver<DigitalRemote_VM> _observer;
        private DeviceControl _deviceControl;
        /// <summary>
        /// Null in LevelAndSelect mode; otherwise the model list for the current mode.
        /// </summary>
        private ControlList _controlList;
        private DigitalRemote_VM _digitalRemoteVM;
        private DR3_CONTROL_MODE _controlMode;
        private int _selectedControlIndex;
        /// <summary>
        /// Written by doRemoveControl and read in the Remove branch of onControlListChanged; -1
        /// until a removal through the command.
        /// </summary>
        private int _savedControlIndex = -1;
        private ControlListItem_VM _selectedControlItem;
        private CONTROL_TYPE _selectedControlType;

        private RelayCommand _addControlCommand;
        private RelayCommand _removeControlCommand;
        private RelayCommand _moveControlUp;
        private RelayCommand _moveControlDown;
        #endregion

        #region Constructor
        /// <summary>
        /// DR3 Device Property View Model Constructor
        /// </summary>
        /// <param name="deviceVM"></param>
        public DR3Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // As in DR2, the first control group must hold at least one DeviceControl or First
            // throws.
            _deviceControl = DeviceVM.Device.DeviceControls[0].First();
            _digitalRemoteVM = deviceVM as DigitalRemote_VM;
            ControlList = new ObservableCollection<ControlListItem_VM>();
            if (_digitalRemoteVM != null)
            {
                // Same conversion and same rule: the list is mirrored here only when the converted
                // mode differs from the field's current value.
                ControlMode = (DR3_CONTROL_MODE)Enum.ToObject(typeof(DR3_CONTROL_MODE), _digitalRemoteVM.ControlMode);
                _observer = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                                .RegisterHandler(n => n.ControlMode, n => { ControlMode = (DR3_CONTROL_MODE)Enum.ToObject(typeof(DR3_CONTROL_MODE), n.ControlMode); }
                );
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Digital Remote 3 Control List
        /// </summary>
        public ObservableCollection<ControlListItem_VM> ControlList { get; set; }
        /// <summary>
        /// DR3 Control Mode
        /// </summary>
        public DR3_CONTROL_MODE ControlMode
        {
            get { return _controlMode; }
            set
            {
                if (value != _controlMode)
                {
                    _controlMode = value;
                    // Pushes the mode back to the remote; the equality guard above stops the
                    // observer's echo.
                    _digitalRemoteVM.ControlMode = (uint)_controlMode;
                    // Rebuilt before the change is raised, so bindings on ControlMode see the new
                    // list.
                    hookControlList();
                    RaisePropertyChanged("ControlMode");
                }
            }
        }
        /// <summary>
        /// Digital Remote Control List index selection
        /// </summary>
        public int SelectedControlIndex
        {
            get { return _selectedControlIndex; }
            set
            {
                _selectedControlIndex = value;
                RaisePropertyChanged("SelectedControlIndex");
            }
        }
        /// <summary>
        /// Deleted control index saved
        /// </summary>
        public int SavedControlIndex
        {
            get { return _savedControlIndex; }
            set
            {
                _savedControlIndex = value;
                RaisePropertyChanged("SavedControlIndex");
            }
        }
        /// <summary>
        /// Digital Remote Control List selection
        /// </summary>
        public ControlListItem_VM SelectedControlItem
        {
            get { return _selectedControlItem; }
            set
            {
                _selectedControlItem = value;
                RaisePropertyChanged("SelectedControlItem");
                // Only LevelAndListOfBools lets the selected row drive the type; ListOfLevels
                // keeps LEVEL and LevelAndSelect keeps SELECTOR.
                if (ControlMode == DR3_CONTROL_MODE.LevelAndListOfBools && _selectedControlItem != null)
                {
                    SelectedControlType = _selectedControlItem.Type;
                }
            }
        }
        /// <summary>
        /// DR3 Selected Control Type
        /// </summary>
        public CONTROL_TYPE SelectedControlType
        {
            get { return _selectedControlType; }
            set
            {
                if (value != _selectedControlType)
                {
                    _selectedControlType = value;
                    RaisePropertyChanged("SelectedControlType");
                    // Retypes the selected model control only when the chosen type's id differs
                    // from its current one.
                    if (SelectedControlItem != null &&
                        _selectedControlType.GetControlTypeIdFromControlType() != SelectedControlItem.Control.ControlTypeID)
                    {
                        SelectedControlItem.Control.ControlTypeID = _selectedControlType.GetControlTypeIdFromControlType();
                    }
                }
            }
        }
        /// <summary>
        /// Command to add a new device control
        /// </summary>
        public ICommand AddControl
        {
            get
            {
                return _addControlCommand
                       ??
                       (_addControlCommand = new RelayCommand(
                           doAddControl, canAddControl
                       ));
            }
        }
        private void doAddControl()
        {
            // Only the boolean list passes the selected type; the other mode with a list calls the
            // parameterless AddControl, leaving the type of the new control to the model list.
            if (ControlMode == DR3_CONTROL_MODE.LevelAndListOfBools)
            {
                _controlList.AddControl((ControlType)_selectedControlType.GetControlTypeIdFromControlType());
            }
            else
            {
                _controlList.AddControl();
            }
        }
        private bool canAddControl()
        {
            // Same limit as DR2: no list in LevelAndSelect mode, and at most 16 controls.
            return _controlList != null && _controlList.Count < 16;
        }
        /// <summary>
        /// Command to remove a device control
        /// </summary>
        public ICommand RemoveControl
        {
            get
            {
                return _removeControlCommand
                       ??
                       (_removeControlCommand = new RelayCommand(
                           doRemoveControl, () => canRemoveControl()
                       ));
            }
        }
        private void doRemoveControl()
        {
            if (SelectedControlItem != null)
            {
                // Saved before removing so the Remove handler can select the row that takes the
                // removed one's place.
                SavedControlIndex = SelectedControlIndex;
                SelectedControlItem.Control.Remove();
            }
        }
        private bool canRemoveControl()
        {
            return (SelectedControlItem != null);
        }
        /// <summary>
        /// Command to move up a device control
        /// </summary>
        public ICommand MoveControlUp
        {
            get
            {
                return _moveControlUp
                       ??
                       (_moveControlUp = new RelayCommand(
                           doMoveControlUp, () => canMoveControlUp()
                       ));
            }
        }
        private void doMoveControlUp()
        {
            if (SelectedControlItem != null)
            {
                SelectedControlItem.Control.MoveUp();
            }
        }
        private bool canMoveControlUp()
        {
            // With 3 rows, indexes 1 and 2 enable up; 0 and -1 do not.
            return SelectedControlIndex > 0 && SelectedControlIndex < ControlList.Count;
        }
        /// <summary>
        /// Command for moving down a device control
        /// </summary>
        public ICommand MoveControlDown
        {
            get
            {
                return _moveControlDown
                       ??
                       (_moveControlDown = new RelayCommand(
                           doMoveControlDown, () => canMoveControlDown()
                       ));
            }
        }
        private void doMoveControlDown()
        {
            if (SelectedControlItem != null)
            {
                SelectedControlItem.Control.MoveDown();
            }
        }
        private bool canMoveControlDown()
        {
            // With 3 rows, indexes 0 and 1 enable down; an empty list disables it for every index.
            return (SelectedControlIndex >= 0 && SelectedControlIndex < ControlList.Count - 1);
        }
        #endregion

        #region Methods
        private void hookControlList()
        {
            if (_controlList != null)
            {
                // Detaches from the old list before the mode's list is chosen, so only one model
                // list ever feeds the mirror.
                _controlList.CollectionChanged -= onControlListChanged;
            }

            ControlList.Clear();
            // Cleared before the type default changes, so that default is not written into a
            // control of the old list.
            SelectedControlItem = null;
            SelectedControlIndex = -1;
            switch (ControlMode)
            {
                case DR3_CONTROL_MODE.LevelAndSelect:
                    _controlList = null;
                    SelectedControlType = CONTROL_TYPE.SELECTOR;
                    break;
                case DR3_CONTROL_MODE.LevelAndListOfBools:
                    // LevelAndListOfBools mirrors the second list (index 1) and ListOfLevels the
                    // first (index 0), so these modes edit different model lists.
                    _controlList = _deviceControl.Controls[1];
                    SelectedControlType = CONTROL_TYPE.BOOLEAN;
                    break;
                case DR3_CONTROL_MODE.ListOfLevels:
                    _controlList = _deviceControl.Controls[0];
                    SelectedControlType = CONTROL_TYPE.LEVEL;
                    break;
            }
            if (_controlList != null)
            {
                foreach (Control control in _controlList)
                {
                    ControlList.Add(new ControlListItem_VM(control, DeviceVM));
                }
                if (ControlList.Count > 0)
                {
                    // In LevelAndListOfBools mode this selection also sets the type selector from
                    // the first control.
                    SelectedControlItem = ControlList[0];
                }
                // Subscribed after the copy so the existing controls are not added twice.
                _controlList.CollectionChanged += onControlListChanged;
            }
        }
        private void onControlListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WPFThreadingHelper.InvokeIfRequired(() =>
            {
                //Add
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        // Appends at the end and selects the last row; any other start index
                        // inserts in place and selects the last inserted row.
                        if (e.NewStartingIndex == ControlList.Count)
                        {
                            foreach (Control control in e.NewItems)
                            {
                                ControlList.Add(new ControlListItem_VM(control, DeviceVM));
                            }
                            SelectedControlIndex = ControlList.Count - 1;
                        }
                        else
                        {
                            int ix = e.NewStartingIndex;
                            foreach (Control control in e.NewItems)
                            {
                                ControlList.Insert(ix, new ControlListItem_VM(control, DeviceVM));
                                ix++;
                            }
                            SelectedControlIndex = ix - 1;
                        }
                    }
                }
                //Remove
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null)
                    {
                        foreach (Control control in e.OldItems)
                        {
                            foreach (ControlListItem_VM item in ControlList)
                            {
                                // Matched by case-sensitive name; each path below breaks right
                                // after the Remove so the enumeration is not continued over a
                                // changed collection.
                                if (string.Compare(item.NameVM.Name, control.Name) == 0)
                                {
                                    ControlList.Remove(item);

                                    if (SavedControlIndex == -1)
                                    {
                                        break;
                                    }

                                    // Keeps the same position if a row still exists there,
                                    // otherwise falls back to the last row, or -1 for an empty
                                    // list.
                                    if (SavedControlIndex < ControlList.Count)
                                    {
                                        SelectedControlIndex = SavedControlIndex;
                                        break;
                                    }
                                    SelectedControlIndex = ControlList.Count - 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                //Move
                if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    // Index-based move, valid only while mirror and model keep the same order.
                    ControlList.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
                //Reset
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    ControlList.Clear();
                }
            }
            );
        }
        #endregion
    }
    #endregion

    #region LogicIn Property View Model
    /// <summary>
    /// LogicIn Device PropertyViewModel
    /// </summary>
    public class LogicInProperty_VM : BaseHardwareProperty_VM
    {
        #region Constructor
        /// <summary>
        /// LogicInProperty View Model Constructor
        /// </summary>
        /// <param name="deviceVM"></param>
        public LogicInProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // Null when deviceVM is not a LogicRelayIO_VM; the private setter means only this
            // constructor assigns it.
            LogicRelayIOVM = deviceVM as LogicRelayIO_VM;
            // Sets the help topic used for this property panel.
            HelpTopicID = 1291;
        }
        #endregion

        #region Properties
        /// <summary>
        /// LogicRelayIO_VM observes
        /// </summary>
        public LogicRelayIO_VM LogicRelayIOVM { get; private set; }
        #endregion

        #region Fields
        private readonly PropertyObserver<DeviceControl> _observerDeviceControl;
        #endregion
    }
    #endregion

    #region EXP Property View Model
    /// <summary>
    /// EXP Device Property View Model
    /// </summary>
    public class EXPProperty_VM : BaseHardwareProperty_VM
    {
        public EXPProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            // Sets the help topic for this panel; the constructor adds nothing else to the base.
            HelpTopicID = 1284;
        }
    }
    #endregion
}
