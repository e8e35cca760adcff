/*
 * Mirrors a controllable model's active selector link into a list of display-name view models, and
 * keeps the link's Value and the list's CurrentVmIndex in step both ways. Whenever the model's
 * ActiveLink changes, setupActiveLink releases the observers of the old link and list, builds a
 * new Collection_VM over the new link's SelectorItems and wires fresh observers. A change of the
 * link's Value moves the list index through updateCollectionIndex. A change of the list index is
 * written back to the link through updateLinkIndex. Cleanup unregisters whichever observers are
 * still held.
 */
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// ViewModel for working with Dynamic Selector parameters.
    /// </summary>
    public class DynamicSelector_VM : ViewModelBase
    {
        IControllable                                   _controllable;  // Model object of this ViewModel
        /// <summary>
        /// Kept for the object's whole life so Cleanup can unregister its ActiveLink handler; the
        /// link and collection observers are replaced on each link change.
        /// </summary>
        readonly PropertyObserver<IControllable>        _observerControllable;

        PropertyObserver<SelectorLink>                  _observerLink;
        PropertyObserver<Collection_VM<SelectorItem>>   _observerCollection;

        SelectorLink                                    _activeLink;

        /// <summary>
        /// Initializes a new instance of a Dynamic Selector_VM object.
        /// </summary>
        /// <param name="controllable">The Model object.</param>
        public DynamicSelector_VM(IControllable controllable)
        {
            _controllable = controllable;
 
            // The initial link is wired before the model observer exists, so later ActiveLink
            // changes go through the same setupActiveLink path. The cast passes null through but
            // throws if the model's link is of another type.
            setupActiveLink((SelectorLink)_controllable.ActiveLink);

            _observerControllable = new PropertyObserver<IControllable>(_controllable)
                                            .RegisterHandler(n => n.ActiveLink, n => {
                                                        setupActiveLink((SelectorLink)n.ActiveLink);
                                            });
        }

        /// <summary>
        /// Factory handed to Collection_VM that wraps each SelectorItem in a display-name view
        /// model.
        /// </summary>
        private IMatchable createSelectionNameVM(object modelObject)
        {
            return new SelectorDisplayName_VM((SelectorItem)modelObject);
        }

        /// <summary>
        /// Gets the selector item ViewModels.
        /// </summary>
        public Collection_VM<SelectorItem> SelectionNameVMs { get; private set; }

        /// <summary>
        /// Gets and sets the active selector link.
        /// </summary>
        public SelectorLink ActiveLink
        {
            get
            {
                return _activeLink;
            }
            set
            {
                if (value != _activeLink)
                {
                    _activeLink = value;
                    RaisePropertyChanged("ActiveLink");
                }
            }
        }

        private void SelectionNameVMsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // After the items change, the index is reapplied from the link's value so the list
            // keeps pointing at the linked item.
            if (ActiveLink != null)
                updateCollectionIndex(ActiveLink.Value);
        }

        /// <summary>
        /// Cleans-up the ViewModel for final disposal.
        /// </summary>
        public override void Cleanup()
        {
            if (_observerCollection != null)
                _observerCollection.UnregisterHandler(n => n.CurrentVmIndex);

            if (_observerControllable != null)
                _observerControllable.UnregisterHandler(x => x.ActiveLink);

            if(_observerLink != null)
                _observerLink.UnregisterHandler(x => x.Value);

            base.Cleanup();
        }

        //  Routine to manage the Active Link
        private void setupActiveLink(SelectorLink newActiveLink)
        {
            // Re-selecting the same link does nothing, so its existing collection and observers
            // are kept.
            if (newActiveLink != ActiveLink)
            {
                if (SelectionNameVMs != null)
                {
                    // The collection and its observer are always created together here, so a
                    // non-null collection means there is an observer to release.
                    _observerCollection.UnregisterHandler(n => n.CurrentVmIndex);
                    _observerCollection = null;
                }

                if (ActiveLink != null)
                {
                    // An observer on the link exists whenever ActiveLink is non-null, because both
                    // are set in the branch below.
                    _observerLink.UnregisterHandler(n => n.Value);
                    _observerLink = null;
                }
                
                ActiveLink = newActiveLink;

                if (ActiveLink != null)
                {
                    SelectionNameVMs = new Collection_VM<SelectorItem>(newActiveLink.SelectorItems, createSelectionNameVM);
                    // The index is set from the link before the collection observer is registered,
                    // so this first assignment is not written back to the link.
                    SelectionNameVMs.CurrentVmIndex = ActiveLink.Value;
                    SelectionNameVMs.OnCollectionChanged += SelectionNameVMsCollectionChanged;

                    _observerLink = new PropertyObserver<SelectorLink>(ActiveLink)    // ModelObject holding the property
                                            .RegisterHandler(n => n.Value, n => {
                                                updateCollectionIndex(n.Value);
                                            });
                    _observerCollection = new PropertyObserver<Collection_VM<SelectorItem>>(SelectionNameVMs)
                                                .RegisterHandler(n => n.CurrentVmIndex, n => {
                                                    updateLinkIndex(n.CurrentVmIndex);
                                                });
                }
                else SelectionNameVMs = null;

                // Raised in both branches, because the collection is either rebuilt or cleared to
                // null whenever the link changes.
                RaisePropertyChanged("SelectionNameVMs");
            }
        }

        // Update the Selector's Name Collection moving to a new index
        private void updateCollectionIndex(int index)
        {
            if (SelectionNameVMs != null)
                SelectionNameVMs.CurrentVmIndex = index;
        }

        // Update the Link value moving to a new index
        private void updateLinkIndex(int index)
        {
            // Negative indices are ignored, so an index of -1 leaves the link's Value unchanged.
            if (index >= 0 && ActiveLink != null)
                ActiveLink.Value = index;
        }
    }
}
