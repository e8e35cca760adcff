/*
 * Models one device control over its message, which holds its state: setters change the message
 * first and then write it through the ConfigManager. The constructor wraps the message's
 * selections and picks the label, enable and value parameters by their parameter type ID. A
 * control lives in a ControlList, which gives it its parent device and its place. Removing or
 * moving it edits that list and then renumbers it with Resequence.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One control of a device: a relay, a logic input or a remote's button, selector or level
    /// </summary>
    public partial class Control : ObservableRenamable
    {
        private readonly ConfigManager _configManager;
        private readonly ControlList _controlList;
        private readonly MSG.Device.Control _message;

        internal Control(ConfigManager configManager, ControlList controlList, MSG.Device.Control message)
            : base(false)
        {
            _configManager = configManager;
            _controlList = controlList;
            _message = message;
            base.Name = message.name;
            ControlSelections = new ObservableCollection<ControlSelection>(
                message.controlSelections.Select(s => new ControlSelection(configManager, s)));
            // Parameter type IDs 5 and 6 pick the label and enable. The value parameter's type ID
            // equals the control type, so a Level control (4) takes the parameter of type 4. Any
            // of the three is null when the message has no such parameter.
            Label = parameter(5);
            Enabled = parameter(6);
            Value = parameter(message.controlType);
        }

        #region Public Properties

        public Device ParentDevice
        {
            get { return _controlList.DeviceControl.ParentDevice; }
        }

        public ControlParameter Label { get; private set; }
        public ControlParameter Enabled { get; private set; }
        public ControlParameter Value { get; private set; }

        public ObservableCollection<ControlSelection> ControlSelections { get; private set; }

        public bool IsReadOnly
        {
            get { return _message.@readonly; }
        }

        public uint ControlTypeID
        {
            get { return _message.controlType; }
            set
            {
                if (_message.controlType != value)
                {
                    _message.controlType = value;
                    _configManager.Write(db => db.UpdateControl(_message));
                    // Replaced by the parameter matching the new type, or null if there is none.
                    // The private setter raises nothing, so Value is raised by hand below.
                    Value = parameter(value);
                    RaisePropertyChanged("ControlTypeID");
                    RaisePropertyChanged("Value");
                }
            }
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    // The message takes the name too, so later UpdateControl writes carry it.
                    _message.name = value;
                    base.Name = value;
                    _configManager.Write(db => db.UpdateControlName(_message.controlId, value));
                }
            }
        }

        internal uint Sequence
        {
            get { return _message.sequence; }
            set
            {
                if (_message.sequence != value)
                {
                    _message.sequence = value;
                    _configManager.Write(db => db.UpdateControl(_message));
                }
            }
        }

        #endregion

        #region Public Methods

        public void Remove()
        {
            _configManager.Write(db => db.DeleteControl(_message.controlId));
            _controlList.DeviceControl.Message.controls.Remove(_message);
            _controlList.Remove(this);
            // Renumbers the rest from 1, so removing B from A, B, C leaves A at 1 and C at 2.
            _controlList.Resequence();
            RaiseObjectDeleted();
        }

        public void MoveUp()
        {
            int index = _controlList.IndexOf(this);
            if (index > 0)
            {
                _controlList.Move(index, index - 1);
                // Moving C of A, B, C (1, 2, 3) up gives A, C, B. Resequence then writes only C as
                // 2 and B as 3, since the Sequence setter skips unchanged values.
                _controlList.Resequence();
            }
        }

        public void MoveDown()
        {
            int index = _controlList.IndexOf(this);
            if (index >= 0 && index < _controlList.Count - 1)
            {
                _controlList.Move(index, index + 1);
                _controlList.Resequence();
            }
        }

        #endregion

        private ControlParameter parameter(uint controlParameterTypeID)
        {
            MSG.Device.ControlParameter message = _message.controlParameters.FirstOrDefault(p => p.controlParameterTypeId == controlParameterTypeID);
            return message == null ? null : new ControlParameter(_configManager, this, message);
        }
    }
}
