/*
 * Holds the configuration's control links in four lists, one per link type, and numbers each
 * type's links from 0, the highest priority. New links are written to the configuration first and
 * get the lowest priority of their type; moving or removing a link renumbers its peers so each
 * type's priorities stay a run from 0 without gaps. Reading runs in two steps: Read builds the
 * links with their block and control parameter participants, then ReadPresetParticipants adds
 * preset and selector participants once presets exist and sets each link's value from its master.
 * Clear releases every participant before the lists are emptied, so targets keep no reference to
 * dropped links.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The control links of the configuration, one list per link type, each in priority order
    /// </summary>
    public class LinkManager : ObservableObject
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "LinkManager";

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly ObservableCollection<LevelLink> _levelLinks = new ObservableCollection<LevelLink>();
        private readonly ObservableCollection<CommandLink> _commandLinks = new ObservableCollection<CommandLink>();
        private readonly ObservableCollection<BooleanLink> _booleanLinks = new ObservableCollection<BooleanLink>();
        private readonly ObservableCollection<SelectorLink> _selectLinks = new ObservableCollection<SelectorLink>();

        #endregion

        #region Constructor

        internal LinkManager(ConfigManager configManager)
            : base(false)
        {
            _configManager = configManager;
        }

        #endregion

        #region Public Properties

        public ObservableCollection<LevelLink> LevelLinks
        {
            get { return _levelLinks; }
        }

        public ObservableCollection<CommandLink> CommandLinks
        {
            get { return _commandLinks; }
        }

        public ObservableCollection<BooleanLink> BooleanLinks
        {
            get { return _booleanLinks; }
        }

        public ObservableCollection<SelectorLink> SelectLinks
        {
            get { return _selectLinks; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates an empty link of a type, with the next free name, at the lowest priority of its type
        /// </summary>
        public Link CreateLink(ControlLinkType linkType)
        {
            return createLink(linkType, null);
        }

        /// <summary>
        /// Creates a link of the first participant's type joining the participants; the first is its master
        /// </summary>
        public Link CreateLink(List<IControllable> participants, string name)
        {
            // An empty or null list, or a null first entry, makes no link, as the type comes from
            // the first entry.
            if (participants == null || participants.Count == 0 || participants[0] == null)
                return null;
            Link link = createLink(participants[0].LinkType, name);
            if (link == null)
                return null;
            // master stays true until a participant is actually added, so when the first entry is
            // refused the next accepted one becomes master. Entries of another type are skipped
            // and the link is returned anyway.
            bool master = true;
            foreach (IControllable participant in participants)
            {
                if (link.AddParticipant(participant, master, false))
                    master = false;
            }
            return link;
        }

        /// <summary>
        /// A name for a new link of a type that no link of that type has
        /// </summary>
        public string getNextLinkName(ControlLinkType linkType)
        {
            string name = baseName(linkType);
            // Without a database the bare base name is returned unchecked.
            if (_configManager.DB == null)
                return name;
            return _configManager.DB.UniquifyLinkName((MSG.Link.LinkType)linkType, name, true);
        }

        #endregion

        #region Internal Members

        internal ConfigManager ConfigManager
        {
            get { return _configManager; }
        }

        /// <summary>
        /// Two different linkable controllables of one link type that share no link yet
        /// </summary>
        internal static bool CanJoin(IControllable controllable, IControllable other)
        {
            ILinkParticipant first = controllable as ILinkParticipant;
            ILinkParticipant second = other as ILinkParticipant;
            // Both must be linkable ILinkParticipants of the same type other than NONE, and being
            // in any common link already rules the pair out.
            return first != null && second != null && first != second && first.IsLinkable && second.IsLinkable
                && first.LinkType == second.LinkType && first.LinkType != ControlLinkType.NONE
                && !first.ControlLinks.Intersect(second.ControlLinks).Any();
        }

        internal IEnumerable<Link> Links
        {
            // Enumerated lazily in the order level, command, boolean, selector; each list is in
            // priority order.
            get { return _levelLinks.Cast<Link>().Concat(_commandLinks).Concat(_booleanLinks).Concat(_selectLinks); }
        }

        internal IEnumerable<Link> LinksOf(ControlLinkType linkType)
        {
            // Filters by the message's link type, so it works across all four lists.
            return Links.Where(l => l.LinkType == linkType);
        }

        internal Link FindLink(uint linkID)
        {
            return Links.FirstOrDefault(l => l.LinkID == linkID);
        }

        /// <summary>
        /// Moves a link to a place among the links of its type: with swap the link there takes its old place, otherwise the links
        /// between shift by one
        /// </summary>
        internal void MovePriority(Link link, uint priority, bool swap)
        {
            // Example with links at 0, 1, 2 and 3, moving the one at 3 to 1: without swap the
            // peers at 1 and 2 shift to 2 and 3; with swap only the peer at 1 takes 3. A swap with
            // no peer at the target place just moves the link.
            uint old = link.Priority;
            if (priority == old)
                return;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "MovePriority", link.Name, old + " to " + priority);
            List<Link> peers = LinksOf(link.LinkType).Where(l => l != link).ToList();
            if (swap)
            {
                foreach (Link peer in peers.Where(l => l.Priority == priority))
                    peer.SetPriority(old);
            }
            else
            {
                foreach (Link peer in peers)
                {
                    // Moving up shifts peers in [priority, old) down one place; moving down shifts
                    // peers in (old, priority] up one place.
                    if (priority < old && peer.Priority >= priority && peer.Priority < old)
                        peer.SetPriority(peer.Priority + 1);
                    else if (priority > old && peer.Priority <= priority && peer.Priority > old)
                        peer.SetPriority(peer.Priority - 1);
                }
            }
            link.SetPriority(priority);
            // Every link of the type refreshes its participants, since which link is active for a
            // target depends on priority.
            foreach (Link peer in LinksOf(link.LinkType).ToList())
                peer.RefreshParticipants();
        }

        /// <summary>
        /// Drops a deleted link; the links of lower priority move up
        /// </summary>
        internal void Remove(Link link)
        {
            // The link leaves its list first so it is not among LinksOf. Its own Priority is
            // unchanged, so removing the one at 1 out of 0 to 3 moves 2 to 1 and 3 to 2.
            removeFromList(link);
            foreach (Link peer in LinksOf(link.LinkType).Where(l => l.Priority > link.Priority).ToList())
                peer.SetPriority(peer.Priority - 1);
        }

        /// <summary>
        /// Builds the links read from the configuration file with their parameter and control participants; preset and selector
        /// participants join when the presets are built
        /// </summary>
        internal void Read(IEnumerable<MSG.Link> messages)
        {
            // Grouping keeps the first object of a duplicated ID, where ToDictionary alone would
            // throw on duplicates.
            Dictionary<uint, Parameter> parameters = _configManager.AllParameters().GroupBy(p => p.Message.parameterId).ToDictionary(g => g.Key, g => g.First());
            Dictionary<uint, ControlParameter> controlParameters = _configManager.AllControlParameters().GroupBy(p => p.ControlParameterID).ToDictionary(g => g.Key, g => g.First());
            // Read in priority order so each list ends up in priority order.
            foreach (MSG.Link message in messages.OrderBy(m => m.priority))
            {
                Link link = Link.Create(this, message);
                foreach (MSG.Parameter parameter in message.blockParameters)
                {
                    Parameter target;
                    // Rows whose ID matches no object are skipped; Attach neither writes nor
                    // pushes.
                    if (parameters.TryGetValue(parameter.parameterId, out target))
                        link.Attach(target, parameter.linkMaster, parameter.linkInvert);
                }
                foreach (MSG.Device.ControlParameter controlParameter in message.controlParameters)
                {
                    ControlParameter target;
                    if (controlParameters.TryGetValue(controlParameter.controlParameterId, out target))
                        link.Attach(target, controlParameter.linkMaster, controlParameter.linkInvert);
                }
                addToList(link);
            }
        }

        /// <summary>
        /// The preset and selector participants of the links read, once the presets are built; then each link takes its value
        /// from its master
        /// </summary>
        internal void ReadPresetParticipants(IEnumerable<Preset> presets, IEnumerable<PresetSelector> selectors)
        {
            // Same first-wins handling of duplicated IDs as Read.
            Dictionary<uint, Preset> presetsByID = presets.GroupBy(p => p.PresetID).ToDictionary(g => g.Key, g => g.First());
            Dictionary<uint, PresetSelector> selectorsByID = selectors.GroupBy(s => s.PresetGroupID).ToDictionary(g => g.Key, g => g.First());
            foreach (Link link in Links.ToList())
            {
                foreach (MSG.Preset row in link.Message.presets)
                {
                    Preset preset;
                    if (presetsByID.TryGetValue(row.presetId, out preset))
                        link.Attach(preset.ParameterOfLinkType(row.presetLinkTypeId), row.presetLinkMaster, row.presetLinkInverted);
                }
                foreach (MSG.PresetGroup row in link.Message.presetGroups)
                {
                    PresetSelector selector;
                    if (selectorsByID.TryGetValue(row.presetGroupId, out selector))
                        link.Attach(selector.Parameter, row.master, false);
                }
                // Sets the link's value from its master once all its participants are joined,
                // without pushing to the others.
                link.LoadValue();
            }
        }

        internal void Clear()
        {
            // Release unsubscribes each target and removes the link from its ControlLinks without
            // writing or pushing.
            foreach (Link link in Links.ToList())
            {
                foreach (Participant participant in link.Participants.ToList())
                    link.Release(participant);
            }
            _levelLinks.Clear();
            _commandLinks.Clear();
            _booleanLinks.Clear();
            _selectLinks.Clear();
        }

        #endregion

        #region Private Methods

        private Link createLink(ControlLinkType linkType, string name)
        {
            if (linkType == ControlLinkType.NONE)
                return null;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "CreateLink", linkType.ToString(), name);
            // The count of existing links of the type is the next free place, the lowest priority:
            // with links at 0 and 1 the new one gets 2.
            uint priority = (uint)LinksOf(linkType).Count();
            MSG.Link message = null;
            _configManager.Write(db =>
            {
                // Without a name the base name is used and the last argument is true; the database
                // returns the created row, whose sql string goes back to Write.
                message = db.CreateLink((int)linkType, priority, string.IsNullOrEmpty(name) ? baseName(linkType) : name, string.IsNullOrEmpty(name));
                return message.sql;
            });
            // If message is still null after Write, no link is made or listed.
            if (message == null)
                return null;
            Link link = Link.Create(this, message);
            addToList(link);
            // A new link is added to the baseline preset when one exists.
            if (_configManager.PresetManager.BaselinePreset != null)
                _configManager.PresetManager.BaselinePreset.AddLink(link);
            return link;
        }

        private void addToList(Link link)
        {
            // The list is chosen by the link's class, matching what Link.Create makes for each
            // type.
            if (link is LevelLink)
                _levelLinks.Add((LevelLink)link);
            else if (link is CommandLink)
                _commandLinks.Add((CommandLink)link);
            else if (link is BooleanLink)
                _booleanLinks.Add((BooleanLink)link);
            else if (link is SelectorLink)
                _selectLinks.Add((SelectorLink)link);
        }

        private void removeFromList(Link link)
        {
            if (link is LevelLink)
                _levelLinks.Remove((LevelLink)link);
            else if (link is CommandLink)
                _commandLinks.Remove((CommandLink)link);
            else if (link is BooleanLink)
                _booleanLinks.Remove((BooleanLink)link);
            else if (link is SelectorLink)
                _selectLinks.Remove((SelectorLink)link);
        }

        private static string baseName(ControlLinkType linkType)
        {
            // Any type other than BOOLEAN, COMMAND or SELECTOR, NONE included, is named as a level
            // link.
            switch (linkType)
            {
                case ControlLinkType.BOOLEAN:
                    return "Boolean Link";
                case ControlLinkType.COMMAND:
                    return "Command Link";
                case ControlLinkType.SELECTOR:
                    return "Selector Link";
                default:
                    return "Level Link";
            }
        }

        #endregion
    }
}
