/*
 * Models a named choice of a selector control. A rename writes the new name to the
 * ControlSelection row of that ControlSelectionID through the ConfigManager, and an unchanged name
 * writes nothing.
 */
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A named choice of a selector control
    /// </summary>
    public class ControlSelection : ObservableRenamable
    {
        private readonly ConfigManager _configManager;
        private readonly uint _controlSelectionID;

        internal ControlSelection(ConfigManager configManager, MSG.Device.Control.ControlSelection message)
            : base(false)
        {
            _configManager = configManager;
            _controlSelectionID = message.controlSelectionId;
            // Set on base so that loading the choice writes nothing back.
            base.Name = message.name;
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    base.Name = value;
                    _configManager.Write(db => db.UpdateName("ControlSelection", value, "ControlSelectionID", _controlSelectionID));
                }
            }
        }
    }
}
