using GalaSoft.MvvmLight;
using System.ComponentModel;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// Forwards every member to a swappable MeterBase_VM, so bindings stay on this one object while
    /// the meter VM behind it changes.
    /// </summary>
    public class MeterBaseProxy_VM : ViewModelBase
    {
        public MeterBaseProxy_VM(MeterBase_VM meterBaseVM)
        {
            ReplaceCoreVM(meterBaseVM);
        }

        /// <summary>
        /// Gets the core VM.
        /// </summary>
        public MeterBase_VM CoreVM { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return CoreVM.IsVisible;
            }
            set
            {
                CoreVM.IsVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in use.
        /// </summary>
        public bool IsInUse
        {
            get
            {
                return CoreVM.IsInUse;
            }
            set
            {
                CoreVM.IsInUse = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="MeterBaseProxy_VM"/> is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CoreVM.Enabled;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MeterBaseProxy_VM"/> is active.
        /// </summary>
        public bool Active
        {
            get
            {
                return CoreVM.Active;
            }
            set
            {
                CoreVM.Active = value;
            }
        }

        public Meter Meter
        {
            get
            {
                return CoreVM.Meter;
            }
        }

        /// <summary>
        /// Replaces the core VM.
        /// </summary>
        /// <param name="newCoreVM">The new core VM.</param>
        public void ReplaceCoreVM(MeterBase_VM newCoreVM)
        {
            // CoreVM is null only on the first call, from the constructor.
            if (CoreVM != null)
            {
                CoreVM.PropertyChanged -= coreVM_PropertyChanged;
                // Hiding the outgoing VM makes it recompute Enabled as false, which disables its
                // meter through MeterVMManager.
                CoreVM.IsVisible = false;
            }

            // newCoreVM must not be null, because the subscription below dereferences it.
            CoreVM = newCoreVM;
            CoreVM.PropertyChanged += new PropertyChangedEventHandler(coreVM_PropertyChanged);
            // Only Enabled, Active and Meter are re-announced; IsVisible and IsInUse are not
            // raised on a swap.
            RaisePropertyChanged("Enabled");           
            RaisePropertyChanged("Active");
            RaisePropertyChanged("Meter");
        }

        private void coreVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any exception from relaying, including one from this proxy's own listeners, is
            // swallowed so it never reaches the core VM setter that raised the event.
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
