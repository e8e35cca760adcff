/*
 * Binds a SelectorLink model to a list of selectable names, using the model's float Value as the
 * index of the current item. Names wraps the model's SelectorItems and creates a
 * SelectorDisplayName_VM for each item. Two observers keep the index in step. A model Value change
 * sets LinkValue, which pushes the index into Names.CurrentVmIndex. A UI change to CurrentVmIndex
 * is written back into the model's Value.
 */
using System.Linq;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class SelectorLink_VM : Link_VM
    {
        private SelectorLink _selectLink;
        protected VelveTia.MVVM.PropertyObserver<SelectorLink> _observerSelectLink;
        private VelveTia.MVVM.PropertyObserver<Collection_VM<SelectorItem>> _observerCollection;
        /// <summary>
        /// Starting at -1 makes the constructor's first assignment differ from any non-negative
        /// model value, so LinkValue notifies.
        /// </summary>
        private float _linkValue = -1;
        private double _verticalOffset;

        public SelectorLink_VM(SelectorLink selectLink)
            :base(selectLink)
        {
            _selectLink = selectLink;
            // The cast throws InvalidCastException unless SelectorItems really is an
            // ObservableCollection<SelectorItem>.
            Names = new Collection_VM<SelectorItem>((System.Collections.ObjectModel.ObservableCollection<SelectorItem>)selectLink.SelectorItems, createSelectionVM, false);
            PropertyVM = new SelectorLinkProperty_VM(this);
            PropertyVM.PropertyWindowTitle = LinkName.Name;                       
            //Initializing LinkValue here ... it watches at run-time if _selectLink.Value changes
            LinkValue = _selectLink.Value;          
            
            //Checks and handles changes from Model layer (server side)
            _observerSelectLink = new VelveTia.MVVM.PropertyObserver<SelectorLink>(_selectLink)
                .RegisterHandler(n => n.Value, n => { LinkValue = n.Value; });

            //Checks and handles changes back from View layer (client side)
            _observerCollection = new VelveTia.MVVM.PropertyObserver<Collection_VM<SelectorItem>>(Names)
                .RegisterHandler(n => n.CurrentVmIndex, n => { _selectLink.Value= n.CurrentVmIndex; });
        }

        private IMatchable createSelectionVM(object viewModelObject)
        {
            return new SelectorDisplayName_VM((SelectorItem)viewModelObject);
        }

        //Must be a Collection of SelectionItem_VMs so the UI can render the current name
        public Collection_VM<SelectorItem> Names { get; private set; }

        public float LinkValue
        {
            get
            {
                return _linkValue;
            }
            set
            {
                if (value != _linkValue)
                {
                    _linkValue = value;
                    RaisePropertyChanged("LinkValue");
                }
                // Runs even when the value is unchanged, so the selection is reapplied on every
                // assignment. The int cast truncates, so 2.7 selects index 2.
                Names.CurrentVmIndex = (int)_linkValue;
            }
        }
        
        public double VerticalOffset
        {
            get
            {
                return _verticalOffset;
            }
            set
            {
                if (value != _verticalOffset)
                {
                    _verticalOffset = value;
                    RaisePropertyChanged("VerticalOffset");
                }
            }
        }
    }
}
