/*
 * Extends the controllable proxy with a boolean core. Value and NotValue read and write the
 * wrapped Bool_VM, and every PropertyChanged from that core is raised again on the proxy.
 * ReplaceCoreVM swaps the core in both the base proxy and this class and moves the event
 * subscriptions. It then announces Value and NotValue so bindings re-read them from the new core.
 */
using Elsalix.Rooster.Model;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Interfaces;

using Elsalix.Rooster.ViewModel.Enums;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Messaging;
using System.ComponentModel;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class BoolProxy_VM : ControllableProxy_VM
    {
        public BoolProxy_VM(Bool_VM boolVM)
            : base(boolVM)
        {
            // The base constructor has already set its own CoreVM. This call sets the CoreVM
            // declared here, which hides the base one, and subscribes to it.
            this.ReplaceCoreVM(boolVM);
       }

        #region public properties
        public new Bool_VM CoreVM
        {
            get;
            private set;
        }

        public bool Value
        {
            get
            {
                return CoreVM.Value;
            }
            set
            {
                this.CoreVM.Value = value;
            }
        }

        public bool NotValue
        {
            get
            {
                return CoreVM.NotValue;
            }
            set
            {
                this.CoreVM.NotValue = value;
            }
        }

        /// <summary>
        /// newCoreVM must be non-null, because it is subscribed to right after the base swap.
        /// </summary>
        public void ReplaceCoreVM(Bool_VM newCoreVM)
        {
            if (CoreVM != null)
            {
                CoreVM.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);
            }

            CoreVM = null;
            base.ReplaceCoreVM(newCoreVM);

            CoreVM = newCoreVM;
            CoreVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            base.RaisePropertyChanged("Value");
            base.RaisePropertyChanged("NotValue");
        }
        #endregion public properties

        #region event handlers

        private void coreVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(e.PropertyName);
        }

        #endregion event handlers
    }
}
