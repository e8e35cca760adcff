using System.Collections;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The paging part of the configuration: the paging manager, filled while the file is read
    /// </summary>
    public partial class ConfigManager
    {
        #region Private Members

        private PagingManager _pagingManager;

        #endregion

        #region Public Properties

        /// <summary>
        /// The paging stations, zones and scenarios; the same manager for every configuration this ConfigManager opens
        /// </summary>
        public PagingManager PagingManager
        {
            get { return _pagingManager ?? (_pagingManager = new PagingManager(this)); }
        }

        #endregion

        #region Private Methods

        partial void readPagingData(ArrayList scenarios, ArrayList stationScenarios)
        {
            PagingManager.Read(scenarios, stationScenarios);
        }

        partial void readCompletePaging()
        {
            PagingManager.ReadComplete();
            distributedProgramManager.Update();
        }

        partial void clearPaging()
        {
            PagingManager.Clear();
        }

        #endregion
    }
}
