/*
 * Keeps one control link's participants moving together and stores every change in the
 * configuration. A participant's value change reaches participant_PropertyChanged, which pulls it
 * into the link's value through the subclass's pull and then Propagate pushes it to the other
 * participants whose active link is this one. PushTo, pullFrom and Propagate set _isPropagating
 * while they run, so the change events their own pushes cause are not pulled back in. Joining,
 * leaving, activation and priority moves re-run each target's RefreshActiveLink, and a target that
 * switches link takes the value of its new active link. Public edits write to the configuration,
 * while Attach, LoadValue and Release, used when reading or closing, neither write nor push.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Elsalix.Rooster.Data;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A control link: controllables of one kind that move together while the link is active; among the active links a
    /// controllable is in, the one of highest priority (lowest number) sets its value
    /// </summary>
    public abstract class Link : ObservableRenamable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "Link";

        #endregion

        #region Private Members

        private readonly LinkManager _linkManager;
        /// <summary>
        /// Each entry pairs a target with its master and inverted flags; attach and detach keep
        /// this list and each target's ControlLinks in step.
        /// </summary>
        private readonly ObservableCollection<Participant> _participants = new ObservableCollection<Participant>();
        private readonly PresetList _presets = new PresetList();
        /// <summary>
        /// True while this link is writing to participants, so the change events those writes raise
        /// are ignored rather than pulled back in.
        /// </summary>
        private bool _isPropagating;

        #endregion

        #region Constructor

        protected Link(LinkManager linkManager, MSG.Link message)
            : base(false)
        {
            _linkManager = linkManager;
            Message = message;
            base.Name = message.name;
        }

        /// <summary>
        /// Makes the model object of a link by its type
        /// </summary>
        internal static Link Create(LinkManager linkManager, MSG.Link message)
        {
            // LinkType values other than BOOLEAN, COMMAND and SELECTOR, NONE included, fall to the
            // default and make a LevelLink.
            switch ((ControlLinkType)message.linkType)
            {
                case ControlLinkType.BOOLEAN:
                    return new BooleanLink(linkManager, message);
                case ControlLinkType.COMMAND:
                    return new CommandLink(linkManager, message);
                case ControlLinkType.SELECTOR:
                    return new SelectorLink(linkManager, message);
                default:
                    return new LevelLink(linkManager, message);
            }
        }

        #endregion

        #region Public Properties

        public ControlLinkType LinkType
        {
            get { return (ControlLinkType)Message.linkType; }
        }

        /// <summary>
        /// Place among the links of its type: 0 is the highest priority
        /// </summary>
        public uint Priority
        {
            get { return Message.priority; }
        }

        /// <summary>
        /// An inactive link moves nothing; activating it gives the masters' value to the others
        /// </summary>
        public bool IsActive
        {
            get { return Message.active; }
            // The new state is written and announced before the values move. SyncFromMaster must
            // come before RefreshParticipants: until the refresh no participant has this link as
            // its active link, so Propagate pushes to none of them, and the refresh then pushes
            // the master's value to each one that switches to this link.
            set
            {
                if (Message.active != value)
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "IsActive", Name, value.ToString());
                    Message.active = value;
                    ConfigManager.Write(db => db.UpdateLink(Message));
                    RaisePropertyChanged("IsActive");
                    // On deactivation nothing is pulled; the refresh hands each participant to its
                    // next active link, which pushes its own value.
                    if (value)
                        SyncFromMaster();
                    RefreshParticipants();
                    RaisePropertyChanged("IsUnderExclusiveControl");
                }
            }
        }

        public ObservableCollection<Participant> Participants
        {
            get { return _participants; }
        }

        /// <summary>
        /// The presets that hold the link's active state
        /// </summary>
        public PresetList Presets
        {
            get { return _presets; }
        }

        /// <summary>
        /// The active preset of highest priority that holds the link
        /// </summary>
        public Preset ActivePreset
        {
            get { return PresetManager.FindActivePreset(_presets); }
        }

        /// <summary>
        /// A read-only master (a logic input, a remote's control) alone sets the value of the active link
        /// </summary>
        public bool IsUnderExclusiveControl
        {
            // False while inactive; true when any master participant is read-only, whatever the
            // other participants are.
            get { return IsActive && _participants.Any(p => p.Master && p.Target.IsReadOnly); }
        }

        public override string Name
        {
            get { return base.Name; }
            // The message name is changed before the write so the stored row gets the new name;
            // setting the same name writes nothing.
            set
            {
                if (base.Name != value)
                {
                    Message.name = value;
                    base.Name = value;
                    ConfigManager.Write(db => db.UpdateLink(Message));
                }
            }
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            // Uniqueness is checked only among links of the same type, so a level link and a
            // boolean link may share a name.
            if (validation == NameValidation.OK && _linkManager.LinksOf(LinkType).Any(l => l != this && l.Name == name))
                validation = NameValidation.NOT_UNIQUE;
            return validation;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A linkable controllable of the link's type that is not in the link yet
        /// </summary>
        public bool CanAddParticipant(IControllable controllable)
        {
            ILinkParticipant target = controllable as ILinkParticipant;
            // The target must be an ILinkParticipant: a controllable that only implements
            // IControllable, or null, is refused.
            return target != null && target.IsLinkable && target.LinkType == LinkType && findParticipant(target) == null;
        }

        public bool AddParticipant(IControllable controllable)
        {
            return AddParticipant(controllable, false, false);
        }

        /// <summary>
        /// Joins a controllable to the link; the first one gives the link its value, the others follow it
        /// </summary>
        public bool AddParticipant(IControllable controllable, bool master, bool inverted)
        {
            // Refused additions write nothing and return false, which CreateLink relies on to keep
            // looking for a master.
            if (!CanAddParticipant(controllable))
                return false;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "AddParticipant", Name, controllable.Name);
            ILinkParticipant target = (ILinkParticipant)controllable;
            Participant participant = new Participant(this, target, master, inverted);
            // The row is written before the participant is attached, so attach runs with reading
            // false and may let another link push to the target.
            ConfigManager.Write(db => createParticipant(db, participant));
            attach(participant, false);
            OnParticipantAdded(target);
            // A lone participant has no one to follow, so the link takes its value from it; any
            // later participant is given the link's value, which PushTo does only if the link is
            // active, is the target's active link and the target is not read-only.
            if (_participants.Count == 1)
                pullFrom(participant);
            else
                PushTo(target);
            RaisePropertyChanged("IsUnderExclusiveControl");
            return true;
        }

        public void RemoveParticipant(IControllable controllable)
        {
            // Participants are found by reference; a controllable not in the link is ignored.
            Participant participant = findParticipant(controllable);
            if (participant == null)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "RemoveParticipant", Name, controllable.Name);
            ConfigManager.Write(db => deleteParticipant(db, participant));
            detach(participant, false);
            RaisePropertyChanged("IsUnderExclusiveControl");
        }

        /// <summary>
        /// Raises the link one place (towards 0); with swap the link that held that place takes this one's
        /// </summary>
        public void IncrementPriority(bool swap)
        {
            // Priority is unsigned, so the check keeps 0 from wrapping round to the largest value.
            if (Priority > 0)
                _linkManager.MovePriority(this, Priority - 1, swap);
        }

        public void DecrementPriority(bool swap)
        {
            // With three links of a type at 0, 1 and 2, the one at 2 has 2 + 1 = 3, not below 3,
            // and stays put.
            if (Priority + 1 < _linkManager.LinksOf(LinkType).Count())
                _linkManager.MovePriority(this, Priority + 1, swap);
        }

        public void Delete()
        {
            // Presets let go of the link first, then each participant leaves and takes the value
            // of its next active link, then the row is deleted and the manager closes the gap in
            // priorities. The loops run over copies because detach removes from _participants.
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Delete", Name, "");
            foreach (Preset preset in _presets.ToList())
                preset.RemoveLink(this);
            foreach (Participant participant in _participants.ToList())
                detach(participant, false);
            ConfigManager.Write(db => db.DeleteLink(Message));
            _linkManager.Remove(this);
            RaiseObjectDeleted();
        }

        #endregion

        #region Internal Members

        internal MSG.Link Message { get; private set; }

        internal uint LinkID
        {
            get { return Message.controlLinkId; }
        }

        internal ConfigManager ConfigManager
        {
            get { return _linkManager.ConfigManager; }
        }

        /// <summary>
        /// Joins a participant read from the configuration file; nothing is written or moved
        /// </summary>
        internal void Attach(ILinkParticipant target, bool master, bool inverted)
        {
            // A null target or one already in the link is skipped.
            if (target == null || findParticipant(target) != null)
                return;
            // reading is true: no write, and no other link pushes to the target while the file is
            // loaded.
            attach(new Participant(this, target, master, inverted), true);
        }

        /// <summary>
        /// The link's value from its masters, as read from the file, without moving the others
        /// </summary>
        internal void LoadValue()
        {
            // Only the link's own value is set; pull's result is ignored and Propagate is not
            // called, so the others keep the values read from the file.
            Participant master = masterParticipant();
            if (master != null)
                pull(master.Target, master.Inverted);
        }

        /// <summary>
        /// Lets a participant go when the configuration closes; nothing is written or moved
        /// </summary>
        internal void Release(Participant participant)
        {
            // closing is true, so detach unsubscribes and unlinks the target without pushing a new
            // link's value to it.
            detach(participant, true);
        }

        internal void SetPriority(uint priority)
        {
            // Called by LinkManager while renumbering; an unchanged priority writes nothing.
            if (Message.priority != priority)
            {
                Message.priority = priority;
                ConfigManager.Write(db => db.UpdateLink(Message));
                RaisePropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Works out its participants' active links again; one that changes link takes the value of its new link
        /// </summary>
        internal void RefreshParticipants()
        {
            // Iterates a copy because a push here can raise events that change participants. Only
            // a target whose active link changed and still has one is pushed, by its new link,
            // which need not be this one.
            foreach (Participant participant in _participants.ToList())
            {
                if (participant.Target.RefreshActiveLink() && participant.Target.ActiveLink != null)
                    participant.Target.ActiveLink.PushTo(participant.Target);
            }
        }

        /// <summary>
        /// Takes the value of the first master (or the first participant) and gives it to the others
        /// </summary>
        internal void SyncFromMaster()
        {
            // masterParticipant gives the first flagged master, or the first participant when none
            // is flagged, or null for an empty link.
            Participant master = masterParticipant();
            if (master != null)
                pullFrom(master);
        }

        /// <summary>
        /// Gives the link's value to a participant it controls
        /// </summary>
        internal void PushTo(ILinkParticipant target)
        {
            Participant participant = findParticipant(target);
            // Skipped for a target not in the link, an inactive link, a target governed by a link
            // of higher priority, or a read-only target.
            if (participant == null || !IsActive || target.ActiveLink != this || target.IsReadOnly)
                return;
            // The previous flag is restored, not cleared, so a push made inside an outer
            // propagation leaves that outer one still guarded.
            bool propagating = _isPropagating;
            _isPropagating = true;
            try
            {
                push(target, participant.Inverted);
            }
            finally
            {
                _isPropagating = propagating;
            }
        }

        /// <summary>
        /// A participant's master or inverted flag changed
        /// </summary>
        internal void UpdateParticipant(Participant participant)
        {
            // The flags are stored, then the link's value is pushed again so a changed inverted
            // flag shows at once.
            ConfigManager.Write(db => updateParticipant(db, participant));
            PushTo(participant.Target);
            RaisePropertyChanged("IsUnderExclusiveControl");
        }

        internal void RaiseActivePresetChanged()
        {
            RaisePropertyChanged("ActivePreset");
        }

        #endregion

        #region Value Handling

        /// <summary>
        /// Gives the link's value to a participant
        /// </summary>
        internal abstract void push(ILinkParticipant target, bool inverted);

        /// <summary>
        /// Takes a participant's value as the link's; false when the others have nothing to follow
        /// </summary>
        internal abstract bool pull(ILinkParticipant source, bool inverted);

        /// <summary>
        /// Called by AddParticipant after attaching and before the first pull or push, so a
        /// subclass can prepare the new target.
        /// </summary>
        internal virtual void OnParticipantAdded(ILinkParticipant target)
        {
        }

        /// <summary>
        /// The link's value changed: the participants it controls, but the one it came from, follow
        /// </summary>
        protected void Propagate(Participant source)
        {
            // An inactive link gives nothing even when its own Value is set.
            if (!IsActive)
                return;
            bool propagating = _isPropagating;
            _isPropagating = true;
            try
            {
                // Runs over a copy since pushed values can raise events that change the list. The
                // source is skipped so it is not written back, and so are read-only targets and
                // those whose active link is another link.
                foreach (Participant participant in _participants.ToList())
                {
                    if (participant != source && participant.Target.ActiveLink == this && !participant.Target.IsReadOnly)
                        push(participant.Target, participant.Inverted);
                }
            }
            finally
            {
                _isPropagating = propagating;
            }
        }

        private void pullFrom(Participant participant)
        {
            bool propagating = _isPropagating;
            _isPropagating = true;
            try
            {
                // Propagation happens only when pull returns true; LevelLink always returns true
                // after clamping, CommandLink only when the source's command is asserted.
                if (pull(participant.Target, participant.Inverted))
                    Propagate(participant);
            }
            finally
            {
                _isPropagating = propagating;
            }
        }

        private void participant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ILinkParticipant target = sender as ILinkParticipant;
            // Changes are ignored while this link is writing, while it is inactive, for properties
            // other than the value, and when the sender follows another link. A target in active
            // links A (priority 0) and B (priority 1) moves only A's participants.
            if (_isPropagating || target == null || !IsActive || e.PropertyName != target.ValuePropertyName || target.ActiveLink != this)
                return;
            Participant participant = findParticipant(target);
            if (participant != null)
                pullFrom(participant);
        }

        #endregion

        #region Private Methods

        private Participant findParticipant(IControllable controllable)
        {
            return _participants.FirstOrDefault(p => p.Target == controllable);
        }

        private Participant masterParticipant()
        {
            // A flagged master wins over position; an empty link gives null.
            return _participants.FirstOrDefault(p => p.Master) ?? _participants.FirstOrDefault();
        }

        private void attach(Participant participant, bool reading)
        {
            ILinkParticipant target = participant.Target;
            // The link is added to the target's ControlLinks before RefreshActiveLink so it is
            // counted when the active link is chosen.
            _participants.Add(participant);
            target.ControlLinks.Add(this);
            target.PropertyChanged += participant_PropertyChanged;
            // Listening to the owner lets its deletion remove the participant.
            target.Owner.OnObjectDeleted += owner_OnObjectDeleted;
            if (target is ControlParameter)
                ((ControlParameter)target).ParentControl.WatchDevice();
            bool changed = target.RefreshActiveLink();
            // A push by this link itself is left to AddParticipant, which pulls or pushes after
            // OnParticipantAdded.
            if (!reading && changed && target.ActiveLink != null && target.ActiveLink != this)
                target.ActiveLink.PushTo(target);
        }

        private void detach(Participant participant, bool closing)
        {
            ILinkParticipant target = participant.Target;
            _participants.Remove(participant);
            // The link leaves ControlLinks before the refresh, so it can no longer be chosen, and
            // handlers are removed so later changes of the target are not pulled.
            target.ControlLinks.Remove(this);
            target.PropertyChanged -= participant_PropertyChanged;
            target.Owner.OnObjectDeleted -= owner_OnObjectDeleted;
            if (target.RefreshActiveLink() && target.ActiveLink != null && !closing)
                target.ActiveLink.PushTo(target);
        }

        /// <summary>
        /// The block, control, preset or selector of participants was deleted: they leave the link
        /// </summary>
        private void owner_OnObjectDeleted(object sender)
        {
            // Copied first, since RemoveParticipant removes from _participants; each removal also
            // deletes the stored row.
            foreach (Participant participant in _participants.Where(p => p.Target.Owner == sender).ToList())
                RemoveParticipant(participant.Target);
        }

        /// <summary>
        /// Chooses the row by the target's type and returns the db call's string to
        /// ConfigManager.Write. Any target that is not a Parameter, ControlParameter or
        /// PresetParameter is cast to PresetSelectorParameter; selector rows carry only the master
        /// flag, and Read attaches them with inverted false.
        /// </summary>
        private string createParticipant(DBManager db, Participant participant)
        {
            MSG.Link link = Message;
            IControllable target = participant.Target;
            if (target is Parameter)
            {
                MSG.Parameter row = new MSG.Parameter();
                row.parameterId = ((Parameter)target).Message.parameterId;
                row.linkMaster = participant.Master;
                row.linkInvert = participant.Inverted;
                return db.CreateParameterLink(ref link, row);
            }
            if (target is ControlParameter)
            {
                MSG.Device.ControlParameter row = new MSG.Device.ControlParameter();
                row.controlParameterId = ((ControlParameter)target).ControlParameterID;
                row.linkMaster = participant.Master;
                row.linkInvert = participant.Inverted;
                return db.CreateControlLink(ref link, row);
            }
            if (target is PresetParameter)
            {
                PresetParameter parameter = (PresetParameter)target;
                return db.CreatePresetLink(link, parameter.ParentPreset.Message, 0, participant.Master, participant.Inverted, (int)parameter.PresetLinkTypeID);
            }
            PresetSelectorParameter selectorParameter = (PresetSelectorParameter)target;
            MSG.PresetGroup group = new MSG.PresetGroup();
            group.presetGroupId = selectorParameter.Selector.PresetGroupID;
            group.master = participant.Master;
            return db.CreatePresetGroupLink(link, group, 0);
        }

        /// <summary>
        /// Same type dispatch as createParticipant, keyed by the link's ID; selector participants
        /// store only their master flag.
        /// </summary>
        private string updateParticipant(DBManager db, Participant participant)
        {
            IControllable target = participant.Target;
            if (target is Parameter)
                return db.UpdateParameterParticipant(((Parameter)target).Message.parameterId, LinkID, participant.Master, participant.Inverted);
            if (target is ControlParameter)
                return db.UpdateControlParticipant(((ControlParameter)target).ControlParameterID, LinkID, participant.Master, participant.Inverted);
            if (target is PresetParameter)
            {
                PresetParameter parameter = (PresetParameter)target;
                return db.UpdatePresetParticipant(parameter.ParentPreset.PresetID, LinkID, parameter.PresetLinkTypeID, participant.Master, participant.Inverted);
            }
            return db.UpdatePresetGroupParticipant(((PresetSelectorParameter)target).Selector.PresetGroupID, LinkID, participant.Master);
        }

        /// <summary>
        /// Same type dispatch again; preset participants are deleted by preset ID, the others by a
        /// row holding only their ID.
        /// </summary>
        private string deleteParticipant(DBManager db, Participant participant)
        {
            IControllable target = participant.Target;
            if (target is Parameter)
            {
                MSG.Parameter row = new MSG.Parameter();
                row.parameterId = ((Parameter)target).Message.parameterId;
                return db.DeleteParameterLink(Message, row);
            }
            if (target is ControlParameter)
            {
                MSG.Device.ControlParameter row = new MSG.Device.ControlParameter();
                row.controlParameterId = ((ControlParameter)target).ControlParameterID;
                return db.DeleteControlLink(Message, row);
            }
            if (target is PresetParameter)
                return db.DeletePresetLink(Message, ((PresetParameter)target).ParentPreset.PresetID);
            MSG.PresetGroup group = new MSG.PresetGroup();
            group.presetGroupId = ((PresetSelectorParameter)target).Selector.PresetGroupID;
            return db.DeletePresetGroupLink(Message, group);
        }

        #endregion
    }
}
