using System;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

//	Changing VM Selector changes model
//	Changing Model Selector changes VM

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// ViewModel for working with Static Selector parameters.
    /// </summary>
    public class StaticSelector_VM : ViewModelBase
    {
        ControlParameter                                         _controllable;  // Model object of this ViewModel

        SelectorLink                                             _activeLink;
        readonly PropertyObserver<ControlParameter>              _observerControllable;
        PropertyObserver<SelectorLink>                           _observerLink;
        PropertyObserver<Collection_VM<ControlSelection>>        _observerCollection;
        Control                                                  _control;

        /// <summary>
        /// Initializes a new instance of a Static Selector_VM object.
        /// </summary>
        /// <param name="control">The Model object.</param>
        public StaticSelector_VM(Control control)
        {
            // control must not be null, but control.Value may be; when it is null, only the
            // collection observer is set up and the model is never observed or written. Each
            // control selection gets one display-name VM.
            _control = control;
            _controllable = control.Value;
 
            SelectionNameVMs = new Collection_VM<ControlSelection>(_control.ControlSelections,createSelectionNameVM);

            // When the user changes CurrentVmIndex, the new index is written back to the model and
            // the link through updateSelectorValue.
            _observerCollection = new PropertyObserver<Collection_VM<ControlSelection>>(SelectionNameVMs)    // ModelObject holding the property
                                                        .RegisterHandler(n => n.CurrentVmIndex,n => {
                                                                updateSelectorValue(n.CurrentVmIndex);
                                                            });
            if (_controllable != null)
            {
                // This seeds the index from the model after the collection observer already
                // exists. The resulting write-back finds the model equal and no link yet, so
                // nothing is written.
                SelectionNameVMs.CurrentVmIndex = Convert.ToInt32(_controllable.Value);

                _observerControllable = new PropertyObserver<ControlParameter>(_controllable)    // ModelObject holding the property
                                                                .RegisterHandler(n => n.ActiveLink, n => {
                                                                    ActiveLink = (SelectorLink)n.ActiveLink;
                                                                })
                                                                .RegisterHandler(n => n.Value, n => {
                                                                    SelectionNameVMs.CurrentVmIndex = Convert.ToInt32(n.Value); ;
                                                                });
                // This is assigned last so the setter finds _controllable set and can attach the
                // link observer straight away.
                ActiveLink = _controllable.ActiveLink as SelectorLink;
            }
        }

        private IMatchable createSelectionNameVM(object modelObject)
        {
            return new SelectorDisplayName_VM((ControlSelection)modelObject);
        }

        /// <summary>
        /// Gets the DisplayName ViewModels.
        /// </summary>
        public Collection_VM<ControlSelection> SelectionNameVMs { get; private set; }

        /// <summary>
        /// Gets and sets the active Selector Link.
        /// </summary>
        public SelectorLink ActiveLink
        {
            get
            {
                return _activeLink;
            }
            set
            {
                // Replacing the link drops the old observer. A new observer is attached only for a
                // writable parameter, so a read-only parameter never follows the link's value.
                if (value != _activeLink)
                {
                    if (_activeLink != null)
                        _observerLink = null;

                    _activeLink = value;
                    RaisePropertyChanged("ActiveLink");

                    if (!_controllable.IsReadOnly && _activeLink != null)
                        _observerLink = new PropertyObserver<SelectorLink>(_activeLink)    // ModelObject holding the property
                                                    .RegisterHandler(n => n.Value, n => {
                                                         // The link's value drives SelectedVmIndex, not
                                                         // CurrentVmIndex, so it does not go through the
                                                         // model write-back path.
                                                         SelectionNameVMs.SelectedVmIndex = n.Value;
                                                    });
                }
            }
        }

        /// <summary>
        /// Cleans-up the ViewModel for final disposal.
        /// </summary>
        public override void Cleanup()
        {
            if (_observerCollection != null)
                _observerCollection.UnregisterHandler(n => n.CurrentVmIndex);

            if (_observerControllable != null)
            {
                _observerControllable.UnregisterHandler(x => x.ActiveLink);
                _observerControllable.UnregisterHandler(x => x.Value);
            }

            if (_observerLink != null)
                _observerLink.UnregisterHandler(x => x.Value);

            base.Cleanup();
        }

        // Routine to Change Selector SelectedVmIndex
        //  Anytime value is changed, it writes through to the model.
        void updateSelectorValue(int value)
        {
            // A negative index (no selection) is never written. Each write is skipped when the
            // target already holds the value, so model and link notifications do not echo back
            // through CurrentVmIndex endlessly.
            if (value >= 0)
            {
                if (_controllable != null && Convert.ToInt32(_controllable.Value) != value)
                    _controllable.Value = value;     // Write to Model Object

                if(_activeLink != null && _activeLink.Value != value)
                    _activeLink.Value = value; // Write to Link Model Object
            }
        }
    }
}
