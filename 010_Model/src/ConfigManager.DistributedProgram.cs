namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The distributed program bus part of the configuration
    /// </summary>
    public partial class ConfigManager
    {
        #region Private Members

        private DistributedProgramManager _distributedProgramManager;

        #endregion

        #region Public Properties

        /// <summary>
        /// Whether a program bus may be added or removed; the same manager for every configuration this ConfigManager opens
        /// </summary>
        public DistributedProgramManager distributedProgramManager
        {
            get { return _distributedProgramManager ?? (_distributedProgramManager = new DistributedProgramManager(this)); }
        }

        /// <summary>
        /// The configuration holds its distributed program bus block
        /// </summary>
        public bool IsDistributedProgramBusPresent
        {
            get { return distributedProgramManager.IsBusPresent; }
        }

        #endregion

        #region Internal Methods

        internal void RaiseDistributedProgramBusChanged()
        {
            RaisePropertyChanged("IsDistributedProgramBusPresent");
        }

        #endregion
    }
}
