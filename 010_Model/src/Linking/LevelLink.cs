using System;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A link of levels: its value is a place between minimum and maximum, 0 to 1, that each participant takes on its own range
    /// </summary>
    public class LevelLink : Link
    {
        private float _value;

        internal LevelLink(LinkManager linkManager, MSG.Link message)
            : base(linkManager, message)
        {
        }

        public float Value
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
            target.LinkLevel = inverted ? 1 - _value : _value;
        }

        internal override bool pull(ILinkParticipant source, bool inverted)
        {
            float level = source.LinkLevel;
            setValue(inverted ? 1 - level : level);
            return true;
        }

        private bool setValue(float value)
        {
            float level = Math.Max(0, Math.Min(1, value));
            if (_value == level)
                return false;
            _value = level;
            RaisePropertyChanged("Value");
            return true;
        }
    }
}
