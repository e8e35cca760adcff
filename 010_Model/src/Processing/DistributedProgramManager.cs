using System.Collections.Specialized;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Keeps the configuration to one distributed program bus block, which stays while zone processors or room combine
    /// processors take their program channels from it
    /// </summary>
    public class DistributedProgramManager : ObservableObject
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "DistributedProgramManager";

        /// <summary>
        /// The block types whose program inputs come from the bus: zone processor and room combine processor
        /// </summary>
        private static readonly uint[] BUS_USERS = { Block.ZONE_PROCESSOR, Block.ROOM_COMBINE_PROCESSOR };

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private bool _isBusPresent;
        private bool _canRemoveDPB;

        #endregion

        internal DistributedProgramManager(ConfigManager configManager)
            : base(false)
        {
            _configManager = configManager;
            _configManager.Blocks.CollectionChanged += blocks_CollectionChanged;
            Update();
        }

        #region Public Properties

        /// <summary>
        /// No program bus block is there yet
        /// </summary>
        public bool CanAddDPB
        {
            get { return !_isBusPresent; }
        }

        /// <summary>
        /// The program bus block is there and no block takes channels from it
        /// </summary>
        public bool CanRemoveDPB
        {
            get { return _canRemoveDPB; }
        }

        #endregion

        #region Internal Members

        internal bool IsBusPresent
        {
            get { return _isBusPresent; }
        }

        /// <summary>
        /// Looks at the configuration's blocks again
        /// </summary>
        internal void Update()
        {
            bool present = _configManager.Blocks.Any(b => b is BlockDistributedProgramBus);
            bool canRemove = present && !_configManager.Blocks.Any(b => BUS_USERS.Contains(b.BlockTypeID));
            if (present != _isBusPresent)
            {
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Update", "", present ? "Bus added" : "Bus removed");
                _isBusPresent = present;
                RaisePropertyChanged("CanAddDPB");
                _configManager.RaiseDistributedProgramBusChanged();
            }
            if (canRemove != _canRemoveDPB)
            {
                _canRemoveDPB = canRemove;
                RaisePropertyChanged("CanRemoveDPB");
            }
        }

        #endregion

        private void blocks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Update();
        }
    }
}
