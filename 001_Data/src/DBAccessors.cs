using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Elsalix.Rooster.Data
{
    /// <summary>
    /// Manages all of the interaction between the Rooster ToDo List and its database.
    /// Uses the SQLite.Net data provider.
    /// </summary>
    public partial class DBManager
    {
        #region Accessors
        /// <summary>
        /// Boolean flag indicating if database manager has been locked for shutdown.
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
            // The setter takes any value, so the lock can be cleared again after being set, not
            // only set once.
            set { _locked = value; }
        }
        #endregion
    }
}
