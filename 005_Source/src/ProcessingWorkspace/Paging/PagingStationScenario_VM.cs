/*
 * Wraps a model Scenario for the paging workspace, exposing it with a Name_VM built from it.
 * IsMatch lets a caller find the wrapper that belongs to a given scenario object.
 */
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging
{
    public class PagingStationScenario_VM : GalaSoft.MvvmLight.ViewModelBase, IMatchable
    {
        #region Constructors
        public PagingStationScenario_VM(Scenario scenario)
        {
            _scenario = scenario;
            NameVM = new Name_VM(_scenario);
        }
        #endregion

        #region Methods - public
        /// <summary>
        /// The comparison is between a Scenario and an object, so it tests reference identity: only
        /// the exact scenario instance passed to the constructor matches, and an equal-looking copy
        /// does not.
        /// </summary>
        public bool IsMatch(object scenario)
        {
            if (_scenario != scenario)
            {
                return false;
            }
            return true;
        }
        #endregion Methods - public

        #region Observers
        private PropertyObserver<Elsalix.Rooster.Model.Scenario> _observer;
        #endregion Observers

        #region Properties
        //Instance Variables
        private Scenario _scenario;

        //VMs
        public Name_VM NameVM { get; set; }
        
        //Model Objects
        public Elsalix.Rooster.Model.Scenario Scenario
        {
            get
            {
                return _scenario;
            }
        }
        #endregion Properties
    }
}
