/*
 * Wraps a model paging zone for display, giving its name a Name_VM and exposing its emergency
 * flag. Emergency zones get a name that cannot be renamed, and IsMatch lets callers find the
 * wrapper holding a given zone object.
 */
using System;
using Elsalix.Rooster.ViewModel.Common;
using Model = Elsalix.Rooster.Model;
using ViewModel = Elsalix.Rooster.ViewModel;
using Interfaces = Elsalix.Rooster.ViewModel.Interfaces;
using MVVM = Elsalix.VelveTia.MVVM;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using WPFThreadingHelper = Elsalix.VelveTia.Utilities.WPFThreadingHelper;


namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    public class PagingZoneFlag_VM : ViewModelBase, IMatchable
    {
        private Elsalix.VelveTia.MVVM.PropertyObserver<Elsalix.Rooster.Model.PagingZone> _observer;
        private Elsalix.Rooster.Model.PagingZone _zone;

        /// <summary>
        /// The Name_VM is built over the zone before the emergency check, so the check can turn off
        /// renaming on a name model that already exists.
        /// </summary>
        public PagingZoneFlag_VM(Elsalix.Rooster.Model.PagingZone zone)
        {
            _zone = zone;
            NameVM = new Name_VM(_zone);
            if (_zone.IsEmergency)
            {
                NameVM.IsRenamable = false;
            }
        }

        public Name_VM NameVM { get; private set; }
        public Model.PagingZone Zone { get { return _zone; } }
        public bool IsEmergency { get { return _zone.IsEmergency; } }

        /// <summary>
        /// Returns true only when the argument is the wrapped zone object itself; any other object,
        /// null included, gives false.
        /// </summary>
        public bool IsMatch(Object zone)
        {
            if (_zone != zone) return false;
            return true;
        }
    }
}
