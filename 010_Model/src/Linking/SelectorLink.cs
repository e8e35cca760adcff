/*
 * Keeps a selector link's current selection index and the named items that label each selection.
 * Items are built from the stored message in sequence order. More are created and stored whenever
 * a participant offers more selections than there are items. A new value, whether set directly or
 * pulled from a participant, is clamped at zero. Set directly, it is then propagated, and push
 * hands it to a target as its selection.
 */
using System;
using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A link of selections: its value is the index of the selection every participant takes; its items name the selections
    /// </summary>
    public class SelectorLink : Link
    {
        private const string DEFAULT_ITEM_NAME = "Selection ";

        private readonly SelectorItemList _selectorItems = new SelectorItemList();
        private int _value;

        internal SelectorLink(LinkManager linkManager, MSG.Link message)
            : base(linkManager, message)
        {
            foreach (MSG.Link.SelectorItem item in message.selectorItems.OrderBy(i => i.sequence))
                _selectorItems.Add(new SelectorItem(linkManager.ConfigManager, item));
        }

        public int Value
        {
            get { return _value; }
            set
            {
                if (setValue(value))
                    Propagate(null);
            }
        }

        public SelectorItemList SelectorItems
        {
            get { return _selectorItems; }
        }

        /// <summary>
        /// Adds the items a participant's selections need, named after them where it has names
        /// </summary>
        internal void EnsureItems(ILinkParticipant source)
        {
            // Starts at the current item count, so only missing items are made. With 2 items and a
            // source of 4 selections, items 3 and 4 are created with sequences 3 and 4, named
            // "Selection 3" and "Selection 4" where the source gives no name.
            for (int index = _selectorItems.Count; index < source.SelectionCount; index++)
            {
                string name = source.SelectionName(index);
                if (string.IsNullOrEmpty(name))
                    name = DEFAULT_ITEM_NAME + (index + 1);
                uint sequence = (uint)index + 1;
                MSG.Link.SelectorItem message = null;
                ConfigManager.Write(db =>
                {
                    message = db.CreateSelectorItem(LinkID, name, sequence);
                    return message.sql;
                });
                // If the write left no message, the loop stops and no further items are made.
                if (message == null)
                    return;
                Message.selectorItems.Add(message);
                _selectorItems.Add(new SelectorItem(ConfigManager, message));
            }
        }

        internal override void OnParticipantAdded(ILinkParticipant target)
        {
            EnsureItems(target);
        }

        /// <summary>
        /// The inverted flag plays no part for selections; the same index goes to every target.
        /// </summary>
        internal override void push(ILinkParticipant target, bool inverted)
        {
            target.LinkSelection = _value;
        }

        internal override bool pull(ILinkParticipant source, bool inverted)
        {
            setValue(source.LinkSelection);
            return true;
        }

        private bool setValue(int value)
        {
            int selection = Math.Max(0, value);
            if (_value == selection)
                return false;
            _value = selection;
            RaisePropertyChanged("Value");
            return true;
        }
    }
}
