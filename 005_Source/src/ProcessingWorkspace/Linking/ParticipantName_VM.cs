/*
 * Builds the label for a link participant as "Device - Parent - Name" from a controllable, its
 * parent and the device it belongs to. Observers on the controllable and on the device rename call
 * the matching setters, and each setter rebuilds the label when its value changes. How the device
 * is found depends on the parent's type.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Windows.Property;


namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class ParticipantName_VM : BaseProperty_VM
    {
        #region Fields

        private IControllable _iControllable;

        private PropertyObserver<IControllable> _observer;
        private PropertyObserver<ObservableRenamable> _parentObserver;

        private string _name;
        private string _parentName;
        private string _deviceName;

        private string _participantName;

        #endregion


        #region Ctor

        /// <summary>
        /// The fields start as empty strings, so the null-or-empty checks in updateParticipantName
        /// see a defined value before anything is assigned.
        /// </summary>
        public ParticipantName_VM(IControllable controllable)
            :base(WINDOW_OWNER.PROCESSING)
	    {
            _name = string.Empty;
            _parentName = string.Empty;
            _deviceName = string.Empty;
            _participantName = string.Empty;

            _iControllable = controllable;
            Name = _iControllable.Name;
            ParentName = _iControllable.ParentName;


            _observer = new PropertyObserver<IControllable>(_iControllable)
                .RegisterHandler(n => n.Name, n => Name = n.Name)
                .RegisterHandler(n => n.ParentName, n => ParentName = n.ParentName);

            // A Block or Control parent gives its ParentDevice. A Preset or PresetSelector is used
            // as the device itself and its parent name is cleared, so it is not shown twice. Any
            // other parent type gives no device.
            ObservableRenamable parentDevice = null;

            if (_iControllable.Parent is Block)
                parentDevice = (_iControllable.Parent as Block).ParentDevice;
            else if (_iControllable.Parent is Control)
                parentDevice = (_iControllable.Parent as Control).ParentDevice;
            else if (_iControllable.Parent is Preset)
            {
                parentDevice = _iControllable.Parent as ObservableRenamable;
                // This is cleared only once, here; a later ParentName change on the controllable
                // sets it again through the observer.
                ParentName = "";
            }
            else if (_iControllable.Parent is PresetSelector)
            {
                parentDevice = _iControllable.Parent as ObservableRenamable;
                ParentName = "";
            }

            if (parentDevice != null)
            {
                DeviceName = parentDevice.Name;
                _parentObserver = new PropertyObserver<ObservableRenamable>(parentDevice)
                    .RegisterHandler(n => n.Name, n => DeviceName = n.Name);
            }
            // Called explicitly because the setters skip unchanged values. With an empty name, for
            // example, no setter fires and the label would never be built.
            updateParticipantName();
        }

        #endregion


        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                    updateParticipantName();
                }
            }
        }

        public string ParentName
        {
            get { return _parentName; }
            set
            {
                if (value != _parentName)
                {
                    _parentName = value;
                    RaisePropertyChanged("ParentName");
                    updateParticipantName();
                }
            }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                if (value != _deviceName)
                {
                    _deviceName = value;
                    RaisePropertyChanged("DeviceName");
                    updateParticipantName();
                }
            }
        }

        public string ParticipantName
        {
            get { return _participantName; }
            set
            {
                if (value != _participantName)
                {
                    _participantName = value;
                    RaisePropertyChanged("ParticipantName");
                }
            }
        }

        #endregion


        #region Internal Methods

        /// <summary>
        /// Empty parts are left out, with no stray separator. For example, device "Amp", parent
        /// "Input" and name "Gain" give "Amp - Input - Gain", and an empty parent gives "Amp -
        /// Gain".
        /// </summary>
        private void updateParticipantName()
        {
            string name = _name;
            if (!string.IsNullOrEmpty(_parentName))
                name = _parentName + " - " + name;
            if (!string.IsNullOrEmpty(_deviceName))
                name = _deviceName + " - " + name;
            ParticipantName = name;
        }

        #endregion
    }
}
