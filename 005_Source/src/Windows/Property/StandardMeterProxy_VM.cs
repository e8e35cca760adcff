/*
 * Bindable proxy over a StandardMeter_VM that adds RMSValue, PeakValue and PeakDecayValue to the
 * base proxy, forwarding reads and writes to the current core and relaying its change
 * notifications so the core can be swapped without rebinding.
 */
using GalaSoft.MvvmLight;
using System.ComponentModel;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class StandardMeterProxy_VM : MeterBaseProxy_VM
    {
        public StandardMeterProxy_VM(StandardMeter_VM meterVM) 
            : base(meterVM)
        {
            // Runs after the base constructor has already attached the core, so this call sets the
            // typed CoreVM and announces the three meter values.
            ReplaceCoreVM(meterVM);
        }

        /// <summary>
        /// Hides the base CoreVM with the typed core; after ReplaceCoreVM both references point at
        /// the same object.
        /// </summary>
        public StandardMeter_VM CoreVM { get; private set; }

        public double RMSValue
        {
            get { return CoreVM.RMSValue; }
            set { CoreVM.RMSValue = value; }
        }

        public double PeakValue
        {
            get { return CoreVM.PeakValue; }
            set { CoreVM.PeakValue = value; }
        }

        public double PeakDecayValue
        {
            get { return CoreVM.PeakDecayValue; }
            set { CoreVM.PeakDecayValue = value; }
        }

        public void ReplaceCoreVM(StandardMeter_VM newCoreVM)
        {
            if (CoreVM != null)
            {
                CoreVM.PropertyChanged -= coreVM_PropertyChanged;
            }

            // Stays null while base.ReplaceCoreVM runs, and receives the new core only after the
            // base proxy has rewired its handler and raised its own properties.
            CoreVM = null;

            base.ReplaceCoreVM(newCoreVM);

            CoreVM = newCoreVM;
            CoreVM.PropertyChanged += new PropertyChangedEventHandler(coreVM_PropertyChanged);
            RaisePropertyChanged("RMSValue");
            RaisePropertyChanged("PeakValue");
            RaisePropertyChanged("PeakDecayValue");
        }

        /// <summary>
        /// Re-raises any core property name on this proxy; an exception thrown by a listener is
        /// swallowed rather than reaching the core.
        /// </summary>
        private void coreVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                RaisePropertyChanged(e.PropertyName);
            }
            catch
            {
                // Ugly, but we don't want a hard exception here
            }
        }
    }
}
