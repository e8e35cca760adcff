using System;
using System.Globalization;
using System.Linq;
using Elsalix.Rooster.Data;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A value of a control (its label, enable or value), kept in the device peripheral parameter it is mapped to
    /// </summary>
    public partial class ControlParameter : ObservableObject
    {
        private readonly ConfigManager _configManager;
        private readonly MSG.Device.ControlParameter _message;
        private object _value;

        internal ControlParameter(ConfigManager configManager, Control parentControl, MSG.Device.ControlParameter message)
            : base(false)
        {
            _configManager = configManager;
            _message = message;
            ParentControl = parentControl;
            PeripheralParameter = parentControl.ParentDevice.PeripheralParameters
                .FirstOrDefault(p => message.peripheralParameterId != 0 && p.peripheralParameterId == message.peripheralParameterId);
            /* A control's value is kept in a control value peripheral parameter of its device. */
            if (PeripheralParameter == null && message.controlParameterTypeId == message.controlTypeId)
                joinControlValue(parentControl.ParentDevice.FreeControlValue);
            _value = fromString(message.value);
        }

        public Control ParentControl { get; private set; }

        /// <summary>
        /// The device peripheral parameter the value is kept in; null where the control has none
        /// </summary>
        public MSG.Device.PeripheralParameter PeripheralParameter { get; private set; }

        /// <summary>
        /// The value as the peripheral parameter keeps it
        /// </summary>
        internal string ValueText
        {
            set { Value = fromString(value); }
        }

        public bool IsReadOnly
        {
            get { return ParentControl.IsReadOnly; }
        }

        /// <summary>
        /// A selector whose choices are not fixed by the control
        /// </summary>
        public bool IsDynamicSelector
        {
            get { return _message.controlTypeId == (uint)ControlType.Selector && ParentControl.ControlSelections.Count == 0; }
        }

        /// <summary>
        /// The value: a string for a label, a bool for a toggle, command or enable, an int for a selector, a float for a level
        /// </summary>
        public object Value
        {
            get { return _value; }
            set
            {
                if (!Equals(_value, value))
                {
                    _value = value;
                    _message.value = Convert.ToString(value, CultureInfo.InvariantCulture);
                    if (PeripheralParameter != null)
                        _configManager.Write(db => db.UpdatePeriphParam(PeripheralParameter, _message.value));
                    RaisePropertyChanged("Value");
                }
            }
        }

        private void joinControlValue(MSG.Device.PeripheralParameter peripheralParameter)
        {
            if (peripheralParameter == null)
                return;
            PeripheralParameter = peripheralParameter;
            _message.peripheralParameterId = peripheralParameter.peripheralParameterId;
            Func<DBManager, string> join = db =>
            {
                string clear = "UPDATE PeripheralParameter SET Value = NULL WHERE PeripheralParameterID = " + _message.peripheralParameterId + ";";
                db.ExecuteSQL(clear);
                return db.UpdateControlParam(_message) + clear;
            };
            /* A control read from the file is joined in the file too, so the HAL it is applied to keeps its value there */
            if (_configManager.IsReading)
                join(_configManager.DB);
            else
                _configManager.Write(join);
        }

        private object fromString(string value)
        {
            bool empty = string.IsNullOrEmpty(value);
            switch (_message.controlTypeId)
            {
                case (uint)ControlType.Boolean:
                case (uint)ControlType.Command:
                    return !empty && (value == "1" || value.ToLower() == "true");
                case (uint)ControlType.Selector:
                    return empty ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
                case (uint)ControlType.Level:
                    return empty ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
                default:
                    return value ?? string.Empty;
            }
        }
    }
}
