/*
 * Wraps a hardware Control for a list, exposing its name through Name_VM and its type as a
 * CONTROL_TYPE converted from the model's ControlTypeID. Changes flow both ways: an observer turns
 * ID changes in the model into Type updates, and setting Type writes the converted ID back only
 * when the model disagrees. That check stops the two from echoing each other.
 */
using System;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class ControlListItem_VM : Controllable_VM
    {
        private Control _control;
        
        private CONTROL_TYPE _type;
        
        private readonly PropertyObserver<Control> _observerControl;

        public Control Control
        {
            get { return _control; }
        }

        public Name_VM NameVM { get; set; }

        public CONTROL_TYPE Type
        {
            get { return _type; }
            set
            {
                // When the observer sets Type from a new model ID, the model already matches, so
                // the comparison below finds no difference and nothing is written back.
                if (value != _type)
                {
                    _type = value;
                    RaisePropertyChanged("Type");

                    //This is some defensive coding.
                    //If _type and model don't match, update
                    if (this._type != Model_IDConverters.GetControlTypeFromControlTypeId(_control.ControlTypeID))
                    {
                        _control.ControlTypeID = Model_IDConverters.GetControlTypeIdFromControlType(_type);
                    }
                }
            }
        }

        /// <summary>
        /// The base class receives the control's Value rather than the control itself, and link and
        /// edit state are tracked for that value. Type is seeded through its setter before the
        /// observer exists. Because the seed comes from the model's own ID, the write-back check
        /// finds the two equal and leaves the model untouched.
        /// </summary>
        public ControlListItem_VM(Control control, Device_VM deviceVM) : base(control.Value)
        {
            _control = control;
            this.NameVM = new Name_VM(_control);
            
            //Prep the data
            this.Type = Model_IDConverters.GetControlTypeFromControlTypeId(_control.ControlTypeID);

            _observerControl = new PropertyObserver<Control>(_control)
               .RegisterHandler(n =>
                           n.ControlTypeID,
                           n =>
                           {
                               Type = Model_IDConverters.GetControlTypeFromControlTypeId(n.ControlTypeID);
                           }
                            );
        }
    }
}
