using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;


namespace Elsalix.Rooster.View.UserControls
{
    public partial class PaletteControl : UserControl
    {
        public PaletteControl()
        {
            InitializeComponent();
        }

        #region DependencyProperty ActiveStateProperty
        /// <summary>
        /// DependencyProperty of ActiveState.  Please, do not bind
        /// to this.  Use PropertyChanged or call GoToState directly.
        /// </summary>
        public static readonly DependencyProperty ActiveStateProperty =
            DependencyProperty.Register("ActiveState",
                                        typeof(ACTIVE_WORKSPACE?),
                                        typeof(PaletteControl),
                                        new FrameworkPropertyMetadata(null, 
                                        new PropertyChangedCallback(OnActiveStateChanged)));

        /// <summary>
        /// Gets or sets the active state
        /// </summary>
        /// <value>The active state.</value>
        public ACTIVE_WORKSPACE ActiveState
        {
            get
            {
                return (ACTIVE_WORKSPACE)GetValue(ActiveStateProperty);
            }
            set
            {
                SetValue(ActiveStateProperty, value);
            }
        }

        /// <summary>
        /// Called when active state property changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The EventArgs.</param>
        private static void OnActiveStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            PaletteControl control = source as PaletteControl;

            // A null new value is skipped, so clearing the property leaves the control in whatever
            // visual state it was last sent to.
            if (control != null && e.NewValue != null)
            {
                // The enum member's name is used as the visual state name, so each
                // ACTIVE_WORKSPACE value needs a VisualState of that exact name in the XAML.
                // Otherwise GoToState returns false and nothing changes.
                VisualStateManager.GoToState(control, e.NewValue.ToString(), true);
            }
        }

        #endregion

        #region StackPanel Events

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the stackPanelDevice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void stackPanelDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click adds the device to the host; single clicks do nothing here.
            if(e.ClickCount == 2)
            {
                // The clicked element's DataContext has to be a HardwarePaletteDevice_VM; a null
                // one is ignored below.
                HardwarePaletteDevice_VM device = (HardwarePaletteDevice_VM)(sender as FrameworkElement).DataContext;
                if(device != null)
                {
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.AddDeviceFromPalette(device.Family, device.Model);
                }
            }
        }


        #endregion
    }
}
