/*
 * Wraps a BooleanLink model as a bindable view-model and keeps its local LinkValue in two-way sync
 * with the model's Value. The constructor seeds LinkValue from the model, then registers an
 * observer so that model-side changes flow into LinkValue. Setting LinkValue raises a change
 * notification and writes the model only when the model differs.
 */
using GalaSoft.MvvmLight.Messaging;

using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class BooleanLink_VM : Link_VM
    {
        private BooleanLink _booleanLink;
        protected VelveTia.MVVM.PropertyObserver<BooleanLink> _observerBooleanLink;
        private bool _linkValue;

        public BooleanLink_VM(BooleanLink booleanLink)
            :base(booleanLink)
        {
            
            _booleanLink = booleanLink;          
            PropertyVM = new BooleanLinkProperty_VM(this);

            PropertyVM.PropertyWindowTitle = LinkName.Name;

            //Initializing LinkValue here because it watches at runtime if _booleanLink.Value changes
            LinkValue = _booleanLink.Value;

            //Checks and handles changes from Model layer (server side)
            _observerBooleanLink = new VelveTia.MVVM.PropertyObserver<BooleanLink>(_booleanLink)
                .RegisterHandler(n => n.Value, n => { LinkValue = n.Value; });
        }

        
        public bool LinkValue
        {
            get
            {
                return _linkValue;
            }
            set
            {
                // The equality check stops repeated notifications when the same value arrives
                // again.
                if (value != _linkValue)
                {
                    _linkValue = value;
                    RaisePropertyChanged("LinkValue");

                    // When the observer has just set LinkValue from the model, the model already
                    // matches, so nothing is written back and the update does not echo.
                    if (_booleanLink.Value != value)
                    {
                        _booleanLink.Value = value;
                    }
                }
            }
        }

    }
}
