/*
 * Holds the name of one selection of a selector link, backed by a stored selector item message.
 * Renaming writes the new name into that message and then asks the configuration manager to update
 * the stored item with it.
 */
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The name of one selection of a selector link
    /// </summary>
    public class SelectorItem : ObservableRenamable
    {
        private readonly ConfigManager _configManager;

        internal SelectorItem(ConfigManager configManager, MSG.Link.SelectorItem message)
            : base(false)
        {
            _configManager = configManager;
            Message = message;
            base.Name = message.name;
        }

        #region Public Properties

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    // The message is changed before the write, so the update sends the new name.
                    Message.name = value;
                    base.Name = value;
                    _configManager.Write(db => db.UpdateSelectorItem(Message));
                }
            }
        }

        #endregion

        internal MSG.Link.SelectorItem Message { get; private set; }
    }
}
