/*
 * Carries one bool through a Link: setting Value stores it and, if it changed, propagates it
 * through the base with Propagate(null); push writes it to a participant, inverted when asked, and
 * pull stores a participant's value without propagating.
 */
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A link of on/off values (mutes, toggles, preset activations)
    /// </summary>
    public class BooleanLink : Link
    {
        private bool _value;

        internal BooleanLink(LinkManager linkManager, MSG.Link message)
            : base(linkManager, message)
        {
        }

        public bool Value
        {
            get { return _value; }
            set
            {
                if (setValue(value))
                    Propagate(null);
            }
        }

        internal override void push(ILinkParticipant target, bool inverted)
        {
            target.LinkBoolean = inverted ? !_value : _value;
        }

        internal override bool pull(ILinkParticipant source, bool inverted)
        {
            // The != acts as XOR: with inverted true, a source value of true is stored as false.
            // True is returned even when nothing changed.
            setValue(source.LinkBoolean != inverted);
            return true;
        }

        private bool setValue(bool value)
        {
            // Returns false on an unchanged value, so neither PropertyChanged nor propagation
            // happens.
            if (_value == value)
                return false;
            _value = value;
            RaisePropertyChanged("Value");
            return true;
        }
    }
}
