using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A link of commands: giving the command (setting Value) gives it to every participant; a participant's command is given to the others
    /// </summary>
    public class CommandLink : Link
    {
        private bool _value;

        internal CommandLink(LinkManager linkManager, MSG.Link message)
            : base(linkManager, message)
        {
        }

        /// <summary>
        /// True while the command is being given; setting it true gives the command
        /// </summary>
        public bool Value
        {
            get { return _value; }
            set
            {
                if (value && !_value)
                {
                    _value = true;
                    RaisePropertyChanged("Value");
                    try
                    {
                        Propagate(null);
                    }
                    finally
                    {
                        _value = false;
                        RaisePropertyChanged("Value");
                    }
                }
            }
        }

        internal override void push(ILinkParticipant target, bool inverted)
        {
            target.FireCommand();
        }

        internal override bool pull(ILinkParticipant source, bool inverted)
        {
            return source.IsCommandAsserted;
        }
    }
}
