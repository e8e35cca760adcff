/*
 * Exposes one paging station model to the UI. Its name goes through a Name_VM, and its status is
 * converted to the view-model status enum at construction and again each time the model's Status
 * changes. IsMatch lets shared collection code find the wrapper for a given station.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    public class PagingStation_VM : GalaSoft.MvvmLight.ViewModelBase, IMatchable
    {
        private PropertyObserver<PagingStation> _observer;
        private PagingStation _station;
        private PAGING_STATION_STATUS _status;

        #region Constructor/Destructor
        /// <summary>
        /// station must not be null, since its Status is read at once. Status is seeded before the
        /// handler is registered, so it has a value even if the model never raises a change.
        /// </summary>
        public PagingStation_VM(PagingStation station)
        {
            _station = station;
            NameVM = new Name_VM(_station);

            Status = Model_ParamConverters.PagingStationStatusToViewModel(_station.Status);
            _observer = new PropertyObserver<PagingStation>(_station).RegisterHandler(n => n.Status, n => { this.Status = Model_ParamConverters.PagingStationStatusToViewModel(n.Status); });            
        }
        #endregion //Constructor/Destructor

        #region Properties
        public Name_VM NameVM { get; private set; }

        public PagingStation Station
        {
            get
            {
                return _station;
            }
        }

        /// <summary>
        /// Reads the workspace from the shared locator on every access instead of storing it.
        /// </summary>
        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get
            {
                return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            }
        }

        public PAGING_STATION_STATUS Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    RaisePropertyChanged("Status");
                }
            }
        }
        #endregion //Properties

        #region Public Functions
        /// <summary>
        /// Matches by reference only, so a different station object with equal data does not match.
        /// </summary>
        public bool IsMatch(object station)
        {
            if (_station != station)
            {
                return false;
            }
            return true;
        }
        #endregion //Public Functions
    }
}
