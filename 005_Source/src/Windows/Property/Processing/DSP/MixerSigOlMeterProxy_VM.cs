/*
 * Bindable proxy over a MixerSigOlMeter_VM that adds PeakValue, Signal and Overload to the base
 * proxy, forwards reads and writes to the current core, and re-raises the core's property
 * notifications so the core behind it can be swapped without rebinding.
 */
using GalaSoft.MvvmLight;
using System.ComponentModel;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class MixerSigOlMeterProxy_VM : MeterBaseProxy_VM
    {
        public MixerSigOlMeterProxy_VM(MixerSigOlMeter_VM meterVM) 
            : base(meterVM)
        {
            ReplaceCoreVM(meterVM);
        }

        /// <summary>
        /// Hides the base CoreVM with the typed core; after ReplaceCoreVM both references point at
        /// the same object.
        /// </summary>
        public MixerSigOlMeter_VM CoreVM { get; private set; }

        public double PeakValue
        {
            get { return CoreVM.PeakValue; }
            set { CoreVM.PeakValue = value; }
        }

        public bool Signal
        {
            get { return CoreVM.Signal; }
        }

        public bool Overload
        {
            get { return CoreVM.Overload; }
        }

        public void ReplaceCoreVM(MixerSigOlMeter_VM newCoreVM)
        {
            if (CoreVM != null)
            {
                CoreVM.PropertyChanged -= coreVM_PropertyChanged;
            }

            // Stays null while base.ReplaceCoreVM runs, and receives the new core only once the
            // base proxy has rewired its handler and raised its own properties.
            CoreVM = null;

            base.ReplaceCoreVM(newCoreVM);

            CoreVM = newCoreVM;
            CoreVM.PropertyChanged += new PropertyChangedEventHandler(coreVM_PropertyChanged);
            RaisePropertyChanged("PeakValue");
            RaisePropertyChanged("Signal");
            RaisePropertyChanged("Overload");
        }

        /// <summary>
        /// Re-raises any core property name on this proxy; an exception thrown by a listener is
        /// swallowed rather than propagated to the core.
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
