using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The recent configuration files, most recent first. Kept in the user preferences
    /// (UserPreferences_VM.RecentConfigs) as the full names separated by '|'.
    /// </summary>
    public class MRUManager
    {
        #region Constants
        public const int MAX_ITEMS = 10;
        private const char SEPARATOR = '|';
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the list from what ExportItems returned
        /// </summary>
        public MRUManager(string items)
        {
            Items = new ObservableCollection<MRUItem>();
            if (!String.IsNullOrEmpty(items))
            {
                // Empty entries from doubled or trailing separators are dropped. Duplicate names
                // in the string are kept as read.
                foreach (string fullName in items.Split(new char[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Only the first MAX_ITEMS names are loaded, and the rest of the string is
                    // ignored.
                    if (Items.Count < MAX_ITEMS)
                        Items.Add(new MRUItem(fullName));
                }
            }
        }
        #endregion

        #region Properties
        public ObservableCollection<MRUItem> Items { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Puts the file first in the list (once)
        /// </summary>
        public void AddMRUItem(MRUItem item)
        {
            // Placeholder items with an empty name never enter the list.
            if (item == null || String.IsNullOrEmpty(item.FullName))
                return;

            // Removing first keeps each path in the list once. A path that differs only in case
            // replaces the old entry.
            RemoveMRUItem(item);
            Items.Insert(0, item);
            // The oldest entries fall off the end.
            while (Items.Count > MAX_ITEMS)
                Items.RemoveAt(Items.Count - 1);
        }

        /// <summary>
        /// Takes the file out of the list
        /// </summary>
        public void RemoveMRUItem(MRUItem item)
        {
            if (item == null)
                return;

            MRUItem existing = Items.FirstOrDefault(i => String.Equals(i.FullName, item.FullName, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
                Items.Remove(existing);
        }

        /// <summary>
        /// The list as one string, for the user preferences
        /// </summary>
        public string ExportItems()
        {
            // A name containing '|' would load back as two items. An empty list exports an empty
            // string, which loads back as an empty list.
            return String.Join(SEPARATOR.ToString(), Items.Select(i => i.FullName));
        }
        #endregion
    }
}
