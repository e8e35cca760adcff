/*
 * Shows one node's name next to a meter view model. The constructor copies the node's current Name
 * and registers a PropertyObserver so later renames of the node flow into Name. IsMatch finds the
 * entry for a meter, and EnableMeters shows or hides it.
 */
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class DpbChannelProperty_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Constructors
        public DpbChannelProperty_VM(Node_VM nodeVM, StandardMeter_VM meterVM)
        {
            // The backing field starts as an empty string. A node whose name is also empty then
            // raises no change notification on the first assignment below.
            _name = "";
            Name = nodeVM.Node.Name;
            // Keeps the observer in a field. Its handler reassigns Name from the node each time
            // the node's Name property changes.
            _observerNode = new PropertyObserver<Node>(nodeVM.Node)
                            .RegisterHandler((n) => n.Name,
                                             n => Name = n.Name);
            MeterVM = meterVM;
        }
        #endregion

        #region Observers
        void onNodeNameChanged(Node n)
        {
            Name = n.Name;
        }
        #endregion
        protected PropertyObserver<Node> _observerNode;

        #region Properties
        public StandardMeter_VM MeterVM { get; set; }
        
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Notifies only on a real change, so repeated updates from the observer with the
                // same name stay silent.
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// True only when the meter this entry's MeterVM wraps is the given meter, compared with
        /// the != operator.
        /// </summary>
        public bool IsMatch(Meter meter)
        {
            if (MeterVM.Meter != meter)
            {
                return false;
            }
            return true;
        }
        public void EnableMeters(bool enabled)
        {
            MeterVM.IsVisible = enabled;
        }
        #endregion Methods
    }
}
