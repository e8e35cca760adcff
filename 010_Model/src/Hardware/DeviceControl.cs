using System.Collections.Generic;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A set of controls of a device (relay outputs, logic inputs, a remote's controls) and the mode it works in
    /// </summary>
    public class DeviceControl : ObservableObject
    {
        /// <summary>
        /// A DR3's Level And Select mode, which reads its select control first in the second list, and its Level And List Of
        /// Bools mode, whose second list holds only the controls added in it
        /// </summary>
        private const uint DR3_LEVEL_AND_SELECT = 3;
        private const uint DR3_LEVEL_AND_LIST_OF_BOOLS = 5;
        private const uint DR3 = 203;

        private readonly ConfigManager _configManager;
        private readonly MSG.Device.DeviceControl _message;

        internal DeviceControl(ConfigManager configManager, Device parentDevice, MSG.Device.DeviceControl message, uint sequence)
            : base(false)
        {
            _configManager = configManager;
            _message = message;
            ParentDevice = parentDevice;
            Sequence = sequence;

            /* One list per control grouping; a remote's modes use the first two. */
            Controls = new List<ControlList>();
            uint groups = message.controls.Count == 0 ? 0 : message.controls.Max(c => c.group) + 1;
            for (uint group = 0; group < System.Math.Max(groups, 2); group++)
            {
                ControlList list = new ControlList(configManager, this, group);
                foreach (MSG.Device.Control control in message.controls.Where(c => c.group == group).OrderBy(c => c.sequence))
                    list.Add(new Control(configManager, list, control));
                Controls.Add(list);
            }
        }

        public Device ParentDevice { get; private set; }

        public uint DeviceControlID
        {
            get { return _message.deviceControlId; }
        }

        public uint DeviceControlTypeID
        {
            get { return _message.deviceControlTypeId; }
        }

        public uint Sequence { get; private set; }

        public List<ControlList> Controls { get; private set; }

        public uint SelectedModeIndex
        {
            get { return _message.mode; }
            set
            {
                if (_message.mode != value)
                {
                    _message.mode = value;
                    _configManager.Write(db => db.UpdateDeviceControlMode(DeviceControlID, value));
                    if (ParentDevice.ModelID == DR3)
                        takeDR3Mode(value);
                    RaisePropertyChanged("SelectedModeIndex");
                }
            }
        }

        /// <summary>
        /// The Selector that Level And Select reads goes first in the second list, and leaves it in Level And List Of Bools
        /// (a list of bools adds only Boolean and Command controls)
        /// </summary>
        private void takeDR3Mode(uint mode)
        {
            Control selector = Controls[1].FirstOrDefault(c => c.ControlTypeID == (uint)ControlType.Selector);
            if (mode == DR3_LEVEL_AND_SELECT && selector == null)
            {
                Controls[1].AddControl(ControlType.Selector);
                Controls[1].Move(Controls[1].Count - 1, 0);
                Controls[1].Resequence();
            }
            else if (mode == DR3_LEVEL_AND_LIST_OF_BOOLS && selector != null)
            {
                selector.Remove();
            }
        }

        internal MSG.Device.DeviceControl Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Takes the mode and control lists of another device's controls
        /// </summary>
        internal void CopyFrom(DeviceControl deviceControl)
        {
            SelectedModeIndex = deviceControl.SelectedModeIndex;
            for (int i = 0; i < Controls.Count && i < deviceControl.Controls.Count; i++)
            {
                foreach (Control control in Controls[i].ToList())
                    control.Remove();
                foreach (Control control in deviceControl.Controls[i])
                    Controls[i].AddControl((ControlType)control.ControlTypeID).Name = control.Name;
            }
        }
    }
}
