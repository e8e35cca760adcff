using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A controllable's part in a link: whether it is a master (the link takes its value from it) and whether it follows inverted
    /// </summary>
    public class Participant : ObservableObject
    {
        #region Private Members

        private readonly Link _link;
        private bool _master;
        private bool _inverted;

        #endregion

        #region Constructor

        internal Participant(Link link, ILinkParticipant controllable, bool master, bool inverted)
            : base(false)
        {
            _link = link;
            Target = controllable;
            _master = master;
            _inverted = inverted;
        }

        #endregion

        #region Public Properties

        public IControllable Controllable
        {
            get { return Target; }
        }

        public bool Master
        {
            get { return _master; }
            set
            {
                if (_master != value)
                {
                    _master = value;
                    _link.UpdateParticipant(this);
                    RaisePropertyChanged("Master");
                }
            }
        }

        /// <summary>
        /// A level participant takes one minus the link's level, a boolean one the opposite value
        /// </summary>
        public bool Inverted
        {
            get { return _inverted; }
            set
            {
                if (_inverted != value)
                {
                    _inverted = value;
                    _link.UpdateParticipant(this);
                    RaisePropertyChanged("Inverted");
                }
            }
        }

        #endregion

        #region Internal Members

        internal ILinkParticipant Target { get; private set; }

        #endregion
    }
}
