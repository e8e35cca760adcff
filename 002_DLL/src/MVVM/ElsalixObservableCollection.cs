using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Elsalix.VelveTia.MVVM
{
    /// <summary>
    /// Observable collection used for the lists the views bind to
    /// </summary>
    public class ElsalixObservableCollection<T> : ObservableCollection<T>
    {
        #region Constructors

        public ElsalixObservableCollection()
        {
        }

        /// <summary>
        /// Copies the items of collection in order. No change notifications are raised for the
        /// copied items.
        /// </summary>
        public ElsalixObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        #endregion
    }
}
