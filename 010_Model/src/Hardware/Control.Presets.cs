using System.Collections.Generic;
using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The presets that hold a control's values
    /// </summary>
    public partial class Control
    {
        #region Private Members

        private readonly PresetList _presets = new PresetList();
        private bool _watchesDevice;

        #endregion

        #region Public Properties

        public PresetList Presets
        {
            get { return _presets; }
        }

        /// <summary>
        /// The active preset of highest priority that holds the control
        /// </summary>
        public Preset ActivePreset
        {
            get { return PresetManager.FindActivePreset(_presets); }
        }

        #endregion

        #region Internal Members

        internal MSG.Device.Control Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Its label, enable and value
        /// </summary>
        internal IEnumerable<ControlParameter> ControlParameters
        {
            get { return new[] { Label, Enabled, Value }.Where(p => p != null); }
        }

        internal void RaiseActivePresetChanged()
        {
            RaisePropertyChanged("ActivePreset");
        }

        /// <summary>
        /// The control goes with its device: once watched, removing the device deletes the control for its presets and links
        /// </summary>
        internal void WatchDevice()
        {
            if (_watchesDevice || ParentDevice == null)
                return;
            _watchesDevice = true;
            ParentDevice.OnObjectDeleted += parentDevice_OnObjectDeleted;
        }

        #endregion

        #region Private Methods

        private void parentDevice_OnObjectDeleted(object sender)
        {
            ((Device)sender).OnObjectDeleted -= parentDevice_OnObjectDeleted;
            RaiseObjectDeleted();
        }

        #endregion
    }
}
