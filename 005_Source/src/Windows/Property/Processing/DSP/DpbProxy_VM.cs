/*
 * Proxies let views bind to fixed objects while the underlying DpbChannelProperty_VM instances are
 * swapped. DpbChannelProxy_VM wraps one channel and a proxy of its meter, and relays the channel's
 * property changes. DpbCore pairs a count of valid inputs with an array of channel view models.
 * DpbProxy_VM builds one channel proxy per non-null entry and derives column visibility from the
 * count. Its ReplaceCoreVM points the existing proxies at a new core, then shows the meters and
 * re-announces the column flags.
 */
using System.Linq.Expressions;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.DnD;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{ 
    // Proxy to the dcvm
    public class DpbChannelProxy_VM : ViewModelBase
    {
        public DpbChannelProxy_VM(DpbChannelProperty_VM dpbChannelVM)
        {
            // The meter proxy has to exist first, because ReplaceCoreVM points it at the channel's
            // meter and would fail on a null MeterVM.
            MeterVM = new StandardMeterProxy_VM(dpbChannelVM.MeterVM);
            ReplaceCoreVM(dpbChannelVM);
        }


        #region public properties
        public DpbChannelProperty_VM CoreVM { get; private set; }
        public StandardMeterProxy_VM MeterVM { get; set; }

        public string Name 
        { 
            get 
            {
                return CoreVM.Name;
            }
            set
            {
                CoreVM.Name = value;
            }
        }

        #endregion public properties

        #region commands
        #endregion commands

        #region  event handers

        public void ReplaceCoreVM(DpbChannelProperty_VM newCoreVM)
        {
            // The old channel is unsubscribed so it no longer raises changes here, and the meter
            // proxy moves to the new channel's meter along with it.
            if (CoreVM != null)
            {
                CoreVM.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);
            }

            CoreVM = newCoreVM;
            MeterVM.ReplaceCoreVM(CoreVM.MeterVM);
            CoreVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            base.RaisePropertyChanged("Name");
        }

        private void coreVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relays each channel change by name. Any exception thrown while raising it here is
            // caught and dropped, so it never reaches the channel that raised the event.
            try
            {
                base.RaisePropertyChanged(e.PropertyName);
            }
            catch { }
        }
        #endregion event handlers
    }


    // wrapper class for the core
    public struct DpbCore
    {
        /// <summary>
        /// Count of inputs on which the column flags of DpbProxy_VM are based.
        /// </summary>
        public int ValidInputs;

        //when wrapped used to specific number of inputs 
        //of nodes because some of the parameters are not all in the same array
        //if these values are originally null that means that they won't be exposed
        public DpbChannelProperty_VM[] InputVMs;

        /// <summary>
        /// Stores the array reference itself, not a copy.
        /// </summary>
        public DpbCore(int validInputs, DpbChannelProperty_VM[] inputs)
        {
            this.ValidInputs = validInputs;


            this.InputVMs = inputs;
        }
    }


    // Proxy to the dcvm
    public class DpbProxy_VM : ViewModelBase
    // useless unless model blocks require wrappers serving 
    // as a keychain to other parameters
    {
        public DpbProxy_VM(DpbCore dpbCore)
        {
            _validInputs = dpbCore.ValidInputs;
           
            // Inputs has the same length as the core's array, and a null entry there leaves a null
            // slot, so code that walks Inputs must skip nulls as EnableMeters does. InputVMs must
            // be non-null.
            this.Inputs = new DpbChannelProxy_VM[dpbCore.InputVMs.Length];

            for (int i = 0; i < dpbCore.InputVMs.Length; i++)
            {
                if (dpbCore.InputVMs[i] != null)
                {
                    this.Inputs[i] = new DpbChannelProxy_VM(dpbCore.InputVMs[i]);
                }
            }
        }
        public DpbChannelProxy_VM[] Inputs { get; private set; }
       
        #region public properties

        private int _validInputs;

        /// <summary>
        /// The column flags map to the count as follows: Column3 needs more than 0 valid inputs,
        /// Column0 more than 1, Column1 more than 2 and Column2 more than 3. With 2 valid inputs,
        /// Column3 and Column0 show.
        /// </summary>
        public bool IsColumn0Visible
        {
            get
            {
                return (_validInputs > 1);
            }
        }

        public bool IsColumn1Visible
        {
            get
            {
                return (_validInputs > 2);
            }
        }

        public bool IsColumn2Visible
        {
            get
            {
                return (_validInputs > 3); ;
            }
        }

        public bool IsColumn3Visible
        {
            get
            {
                return (_validInputs > 0); ;
            }
        }


        #endregion public properties

         
        #region public methods

        /// <summary>
        /// Sets IsVisible on the meter proxy of every non-null channel to the given flag.
        /// </summary>
        public void EnableMeters(bool enabled)
        {


            foreach (DpbChannelProxy_VM vm in this.Inputs)
            {
                if (vm == null)
                {
                    continue;
                }
                if (enabled == false)
                {
                    vm.MeterVM.IsVisible = false;
                }
                else
                {
                    vm.MeterVM.IsVisible = true;
                }
                   
            }


        }


        #endregion public methods

        #region public methods
        /// <summary>
        /// Points the existing proxies at the new core instead of building new ones. The new core
        /// must therefore have no more entries than Inputs, and non-null entries only where a proxy
        /// was created at construction. Afterwards the meters are shown again and all four column
        /// flags are re-raised, because ValidInputs may have changed.
        /// </summary>
        public void ReplaceCoreVM(DpbCore dpbCore)
        {
            _validInputs = dpbCore.ValidInputs;

            for (int i = 0; i < dpbCore.InputVMs.Length; i++)
            {
                if (dpbCore.InputVMs[i] != null)
                {
                    this.Inputs[i].ReplaceCoreVM(dpbCore.InputVMs[i]);
                }
            }

            this.EnableMeters(true);
            base.RaisePropertyChanged("IsColumn0Visible");
            base.RaisePropertyChanged("IsColumn1Visible");
            base.RaisePropertyChanged("IsColumn2Visible");
            base.RaisePropertyChanged("IsColumn3Visible");
        }
        #endregion public methods
    }
}
