using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	/// <summary>
	/// View model for a DR device: the control mode picks which hardware controls appear in
	/// ControlItemList and which model ControlList is followed for live changes.
	/// </summary>
	public class DigitalRemote_VM : Device_VM
	{
		readonly PropertyObserver<DeviceControl> _observerDeviceControl;

		DeviceControl _deviceControl;
		ControlList _controlList;
		int _controlListOffset;

		uint _controlMode;

		public ObservableCollection<ControlItem_VM> ControlItemList { get; set; }
		public ObservableCollection<Port_VM> IONodes { get; set; }

		public uint ControlMode
		{
			get { return _controlMode; }
			set
			{
				// The equality check ends the round trip: the SelectedModeIndex observer sets
				// ControlMode again, and the same value then does nothing.
				if (value != _controlMode)
				{
					_controlMode = value;

					// Update the control device model in case we are loading from file.
					if (_controlMode != _deviceControl.SelectedModeIndex)
						_deviceControl.SelectedModeIndex = _controlMode;

					// Needs _deviceControl to be set, because the rebuild reads its Controls; the
					// constructor assigns it before the first ControlMode set.
					repopulateControlItemList();
					RaisePropertyChanged("ControlMode");
				}
			}
		}

		public DigitalRemote_VM(DEVICE_MODEL model, Port_VM port, Device device)
			: base(model, port, device, device)
		{
			Family = FAMILY_TYPE.DR;

			ControlItemList = new ObservableCollection<ControlItem_VM>();
			IONodes = new ObservableCollection<Port_VM>();

			// DeviceControl only needs to be setup for actual DR devices.
			// Main chassis model uses DEVICE_MODEL.NONE.
			if (model != DEVICE_MODEL.NONE && device != null)
			{
				// Only the first control of the first DeviceControls entry drives this view model.
				_deviceControl = device.DeviceControls[0][0];

				if (_deviceControl != null)
				{
					// Set the control mode by model data.
					ControlMode = _deviceControl.SelectedModeIndex;

					// Observer DeviceControl changes to update the control mode.
					_observerDeviceControl = new PropertyObserver<DeviceControl>(_deviceControl)
						.RegisterHandler(n => n.SelectedModeIndex, n => { ControlMode = n.SelectedModeIndex; });
				}
			}
		}

		/// <summary>
		/// The observer is removed first so that model changes no longer reach this view model
		/// while it is being torn down.
		/// </summary>
		public override void Cleanup()
		{
			if (_observerDeviceControl != null)
				_observerDeviceControl.UnregisterHandler(n => n.SelectedModeIndex);

			foreach (ControlItem_VM vm in ControlItemList)
				vm.Cleanup();

			base.Cleanup();
		}

		#region Methods

		void onControlListChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Make sure we run on the UI thread to not break the UI bindings.
			WPFThreadingHelper.InvokeIfRequired(() =>
				{
					int index;

					// A new control was added to the control list in the hardware model. Add a ControlItemVM.
					if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
					{
						// Default items sit at the front of ControlItemList, so model indexes
						// shift by their count. For example, DR3 Type B adds one default item, so
						// model index 0 goes to list index 1.
						index = e.NewStartingIndex + _controlListOffset;

						foreach (Control control in e.NewItems)
							ControlItemList.Insert(index++, new ControlItem_VM(control, this));
					}

					// One or more controls were removed from the control list in the hardware model.  Remove the ControlItemVM.
					if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
					{
						index = e.OldStartingIndex + _controlListOffset;

						foreach (Control control in e.OldItems)
						{
							// Close property window if open.
							MessagingPayload payload = new MessagingPayload();
							// PropertyVM is read before RemoveAt, while the item is still in the
							// list.
							payload.Parameter = ControlItemList[index].PropertyVM;

							VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close Hardware Control Window");

							ControlItemList.RemoveAt(index++);
						}
					}

					// The control list in the hardware model has reordered controls.  Reorder the ControlItemVMs to match.
					if (e.Action == NotifyCollectionChangedAction.Move && e.NewItems != null)
					{
						int newIndex = e.NewStartingIndex + _controlListOffset;
						int oldIndex = e.OldStartingIndex + _controlListOffset;

						foreach (Control control in e.NewItems)
							ControlItemList.Move(oldIndex++, newIndex++);
					}

					// The control list in the hardware model has reset.  Clear the ControlItemVM list.
					if (e.Action == NotifyCollectionChangedAction.Reset)
						clearControlItemList();
				});
		}

		/// <summary>
		/// Each window is closed and each item's handlers are removed before Clear, because the
		/// items can no longer be reached after it.
		/// </summary>
		void clearControlItemList()
		{
			foreach (ControlItem_VM vm in ControlItemList)
			{
				// Close property window if open.
				var payload = new MessagingPayload();
				payload.Parameter = vm.PropertyVM;

				VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close Hardware Control Window");
				vm.CleanupHandlers();
			}

			ControlItemList.Clear();
		}

		/// <summary>
		/// Rebuilds the items for the current mode. The old list is unhooked before _controlList is
		/// replaced; otherwise the old list would keep inserting into this list.
		/// </summary>
		void repopulateControlItemList()
		{
			// Unregister from the child ControlList if one was cached previously.
			if (_controlList != null)
				_controlList.CollectionChanged -= onControlListChanged;

			// Clear the list
			clearControlItemList();

			// Figure out the proper ControlList to use based on the various DRx models and Type A/B options.
			if (Model == DEVICE_MODEL.DR2 && _controlMode == 4)
			{
				// DR2 Type B
				if (_deviceControl.Controls.Count > 0)
					_controlList = _deviceControl.Controls[0];
			}
			else if (Model == DEVICE_MODEL.DR3)
			{
				if (_controlMode == 5)
				{
					// DR3 Type B
					if (_deviceControl.Controls.Count > 1)
						_controlList = _deviceControl.Controls[1];
				}
				else if (_controlMode == 24)
				{
					// DR3 Type 8 Port
					if (_deviceControl.Controls.Count > 0)
						_controlList = _deviceControl.Controls[0];
				}
				else
					_controlList = null;
			}
			else
				_controlList = null;

			// Add the default ControlItemVMs for the current control mode.
			// DR1
			if (Model == DEVICE_MODEL.DR1)
			{
				// The count and null checks mean an empty model list adds no default item.
				if (
					_deviceControl.Controls.Count > 0 &&
					_deviceControl.Controls[0].Count > 0 &&
					_deviceControl.Controls[0][0] != null)
				{
					ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this));
				}
			}
			// DR2 (Type A only here)
			else if (Model == DEVICE_MODEL.DR2 && _controlMode == 2)
			{
				if (
					_deviceControl.Controls.Count > 0 &&
					_deviceControl.Controls[0].Count > 0 &&
					_deviceControl.Controls[0][0] != null)
				{
					ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this));
				}
			}
			// DR3
			else if (Model == DEVICE_MODEL.DR3)
			{
				// Type A
				if (_controlMode == 3)
				{
					// Type A adds its two defaults only together; if either list is empty or its
					// first entry is null, neither is added.
					if (
						_deviceControl.Controls.Count > 1 &&
						_deviceControl.Controls[0].Count > 0 &&
						_deviceControl.Controls[1].Count > 0 &&
						_deviceControl.Controls[0][0] != null &&
						_deviceControl.Controls[1][0] != null)
					{
						ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this));
						ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[1][0], this));
					}
				}
				// Type B
				else if (_controlMode == 5)
				{
					if (
						_deviceControl.Controls.Count > 0 &&
						_deviceControl.Controls[0].Count > 0 &&
						_deviceControl.Controls[0][0] != null)
					{
						ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this));
					}
				}
			}

			// The offset of how many ControlItemVMs were added for the default control above.
			// This is used in onControlListChanged when figuring out where to add/remove/move ControlItemVMs for incoming model changes.
			_controlListOffset = ControlItemList.Count;

			// Add default ControlVMs from the currently selected Control List.
			if (_controlList != null)
			{
				// The handler is hooked only after the existing controls are copied, so the
				// current items are not added twice.
				foreach (Control control in _controlList)
					ControlItemList.Add(new ControlItem_VM(control, this));

				// Register to the child ControlList to monitor for control changes.
				_controlList.CollectionChanged += onControlListChanged;
			}
		}
		#endregion
	}

}
