/*
 * Holds the controls of one group of a device control in display order, where each control's
 * Sequence is its 1-based place. AddControl writes a new control message to the store, adds it to
 * the device control's message and wraps it as a Control. Resequence renumbers the controls after
 * any change of order.
 */
using System.Collections.ObjectModel;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The controls of one grouping of a device control, in their order
    /// </summary>
    public class ControlList : ObservableCollection<Control>
    {
        private const string COMPONENT = "Model";
        private const string CLASSNAME = "ControlList";

        private readonly ConfigManager _configManager;

        internal ControlList(ConfigManager configManager, DeviceControl deviceControl, uint group)
        {
            _configManager = configManager;
            DeviceControl = deviceControl;
            Group = group;
        }

        internal DeviceControl DeviceControl { get; private set; }
        internal uint Group { get; private set; }

        public Control AddControl()
        {
            // Without a type, a Level control is added.
            return AddControl(ControlType.Level);
        }

        /// <summary>
        /// Adds a control of the given type at the end of the list
        /// </summary>
        public Control AddControl(ControlType controlType)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddControl", DeviceControl.ParentDevice.Name, controlType.ToString());
            MSG.Device.Control message = new MSG.Device.Control();
            message.controlType = (uint)controlType;
            message.group = Group;
            // One past the last, so with three controls the new one gets 4.
            message.sequence = (uint)Count + 1;
            _configManager.Write(db =>
            {
                // The name is made unique in the store from the type's name before the control is
                // created. CreateControl takes the message by ref, and the write's result joins
                // the results of both calls.
                message.name = db.UniquifyControlName(controlType.ToString(), message.controlType, true);
                return db.CreateControl(DeviceControl.DeviceControlID, ref message) + db.UpdateControlParameterMessages(DeviceControl.Message, message);
            });
            // Kept in the device control's message as well, since Remove takes it out of there.
            DeviceControl.Message.controls.Add(message);
            Control control = new Control(_configManager, this, message);
            Add(control);
            return control;
        }

        /// <summary>
        /// Writes each control's place in the list
        /// </summary>
        internal void Resequence()
        {
            for (int i = 0; i < Count; i++)
                this[i].Sequence = (uint)i + 1;
        }
    }
}
