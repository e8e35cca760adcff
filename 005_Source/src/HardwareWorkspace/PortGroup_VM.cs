/*
 * Pairs a device family with an observable collection of port view models, so ports can be
 * presented grouped by family.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class PortGroup_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Private Variables
        private FAMILY_TYPE _family;
        #endregion //Private Variables

        #region Public Properties
        public ObservableCollection<Port_VM> Ports { get; private set; }

        public FAMILY_TYPE Family
        {
            get { return _family; }
            set
            {
                _family = value;
                RaisePropertyChanged("Family");
            }
        }
        #endregion //Public Properties

        #region Constructor
        public PortGroup_VM(FAMILY_TYPE family, ObservableCollection<Port_VM> portCollection)
        {
            Family = family;
            // The caller's collection is stored by reference. Ports later added to or removed from
            // it therefore show up in this group.
            Ports = portCollection;
        }
        #endregion //Constructor
    }
}
