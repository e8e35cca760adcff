#region ----- Using Directives -----

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.BridaNix.Controls;

#endregion

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Logic for PinkNoiseSweptWindow.xaml
    /// </summary>
    public partial class PinkNoiseSweptWindow
    {
        #region Constructor
        
        /// <summary>
        /// Default Contructor.
        /// </summary>
        public PinkNoiseSweptWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            // Builds the XAML controls once the base constructor has received the view model.
            InitializeComponent();
        }
        #endregion
        
        /// <summary>
        /// Without a host connection the meters are left as they were. OPERATE turns them on and
        /// every other mode turns them off. Nothing happens when DataContext is null or not a
        /// PinkNoiseSweptProperty_VM.
        /// </summary>
        public override void ModeChanging(WINDOW_MODE windowMode)
        {
            // Only Enable meters if the host is connected.
            if (VMLocator.MainStatic.IsHostConnected == false) return;
            // Grab the View Model.
            var viewModel = DataContext as PinkNoiseSweptProperty_VM;
            // Enable or disable based on the window mode.
            if (viewModel != null)
                viewModel.EnableMeters((windowMode == WINDOW_MODE.OPERATE));

        }
    } // END class
} // END namespace
