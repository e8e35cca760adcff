/*
 * Keeps the expansion-port area of a HAL view in step with its view model. updateExpansionPort
 * rebuilds the panel whenever the DataContext changes, when IsBirdsEye changes, and when a
 * PropertyObserver reports a new configured device on the expansion port. Outside bird's-eye mode,
 * each size change of the control goes to the hardware workspace's resize command.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.View.HardwareControls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// The HAL in the hardware workspace (and, with IsBirdsEye, in the bird's-eye view): its ports by family
    /// and the expansion device on its expansion port, which HardwareControlHelper creates.
    /// </summary>
    public partial class HalControl : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty IsBirdsEyeProperty =
            DependencyProperty.Register("IsBirdsEye", typeof(bool), typeof(HalControl),
                new FrameworkPropertyMetadata(false, OnIsBirdsEyeChanged));

        public bool IsBirdsEye
        {
            get { return (bool)GetValue(IsBirdsEyeProperty); }
            set { SetValue(IsBirdsEyeProperty, value); }
        }

        /// <summary>
        /// Rebuilds the panel so the expansion device is created for the new mode.
        /// </summary>
        private static void OnIsBirdsEyeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            HalControl control = source as HalControl;
            if (control != null)
            {
                control.updateExpansionPort();
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Watches ConfiguredDeviceVM on the current HAL's expansion port; replaced on each
        /// DataContext change.
        /// </summary>
        private PropertyObserver<Port_VM> _observer;

        #endregion

        #region Init

        public HalControl()
        {
            InitializeComponent();

            DataContextChanged += HalControl_DataContextChanged;
            SizeChanged += HalControl_SizeChanged;
        }

        #endregion

        #region Event Handlers

        private void HalControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old port's handler is removed first, so a device change on a HAL no longer shown
            // does not rebuild this panel.
            if (_observer != null)
            {
                _observer.UnregisterHandler(n => n.ConfiguredDeviceVM);
                _observer = null;
            }

            HalBase_VM halVM = DataContext as HalBase_VM;
            if (halVM != null && halVM.MyExpansionPortVM != null)
            {
                // The rebuild runs through WPFThreadingHelper.InvokeIfRequired because it changes
                // the panel's children, which belong to the UI thread.
                _observer = new PropertyObserver<Port_VM>(halVM.MyExpansionPortVM)
                    .RegisterHandler(n => n.ConfiguredDeviceVM, n => WPFThreadingHelper.InvokeIfRequired(updateExpansionPort));
            }

            // Runs once for the new context, even when it is not a HAL or has no expansion port;
            // in that case the panel is left empty.
            updateExpansionPort();
        }

        /// <summary>
        /// The workspace's HAL is the hardware workspace's payload: its size scales the bird's-eye view
        /// </summary>
        private void HalControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A bird's-eye instance is skipped so that only the workspace's own control reports
            // its size.
            if (!IsBirdsEye)
            {
                VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM.ResizeWorkspacePayloadCommand.Execute(e.NewSize);
            }
        }

        #endregion

        private void updateExpansionPort()
        {
            // Cleared first in every case, so a missing view model, port or device leaves the
            // panel empty.
            stackPanelExp.Children.Clear();

            HalBase_VM halVM = DataContext as HalBase_VM;
            if (halVM != null && halVM.MyExpansionPortVM != null && halVM.MyExpansionPortVM.ConfiguredDeviceVM != null)
            {
                HardwareControlHelper.ConfiguredExpDeviceChanged(halVM.MyExpansionPortVM.ConfiguredDeviceVM, stackPanelExp, IsBirdsEye);
            }
        }
    }
}
