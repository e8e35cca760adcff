using System;
using System.IO;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// A configuration file of the recent files list (MRUManager)
    /// </summary>
    public class MRUItem
    {
        #region Constructor
        public MRUItem(string fullName)
        {
            // Null becomes empty so FullName is never null. An empty name marks a placeholder
            // item.
            FullName = fullName ?? string.Empty;
            DisplayName = String.IsNullOrEmpty(FullName) ? string.Empty : Path.GetFileName(FullName);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The full path of the file
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// The name the menu shows; empty for a placeholder item (Framework_VM then opens the file dialog)
        /// </summary>
        public string DisplayName { get; private set; }
        #endregion

        public override string ToString()
        {
            // A placeholder item shows as empty text in the menu.
            return DisplayName;
        }
    }
}
