/*
 * Mirrors a paging zone's Name and IsActive into bindable properties, copying them once at
 * construction and again whenever the model raises a change for either. The copy runs one way
 * only: setting these properties does not write to the zone.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    public class PagingZoneInfo_VM : GalaSoft.MvvmLight.ViewModelBase, IMatchable
    {
        private PropertyObserver<PagingZone> _observer;
        private PagingZone _zone;
        private string _name = string.Empty;
        private bool _isActive;
        
        #region Constructor/Destructor
        /// <summary>
        /// zone must not be null, since both of its values are read at once.
        /// </summary>
        public PagingZoneInfo_VM(PagingZone zone)
        {
            _zone = zone;
            Name = _zone.Name;
            IsActive = _zone.IsActive;
            _observer = new PropertyObserver<PagingZone>(_zone).RegisterHandler(n => n.Name, n => { Name = n.Name; })
                .RegisterHandler(n => n.IsActive, n => { this.IsActive = n.IsActive; });
        }
        #endregion //Constructor/Destructor

        #region Properties
        /// <summary>
        /// The equality check keeps repeated model notifications carrying the same value from
        /// raising PropertyChanged.
        /// </summary>
        public string Name
            {
            get
            {
                return _name;
            }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }

            }
        }
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (value != _isActive)
                {
                    _isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }
        #endregion Properties

        #region Public Functions
        /// <summary>
        /// Matches by reference, as required by IMatchable.
        /// </summary>
        public bool IsMatch(object zone)
        {
            if (_zone != zone)
            {
                return false;
            }

            return true;
        }
        #endregion //Public Functions
    }
}
