/*
 * Hosts a collapsible mini map whose visibility follows the IsBirdsEyeVisible dependency property.
 * The toggle button flips that property and then tells OnNavVisibilityChanged subscribers the new
 * value. When the miniViewGrid element resizes, its rendered size is written to the navigation
 * managers of both the hardware and the processing workspace through the static configuration
 * locator. Both managers therefore always hold the same container size.
 */
using Elsalix.Rooster.ViewModel.Managers;
using static Elsalix.Rooster.ViewModel.VMLocator;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls
{
    public partial class BirdsEyeViewControl : UserControl, INotifyPropertyChanged
    {
        public BirdsEyeViewControl()
        {
            InitializeComponent();
        }

        #region DEPENDENCY PROPERTIES

        /// <summary>
        /// The default is true, so the mini map starts visible. The callback runs only when the
        /// value actually changes.
        /// </summary>
        public static readonly DependencyProperty IsBirdsEyeVisibleProperty = DependencyProperty.Register(
            "IsBirdsEyeVisible",
            typeof(bool),
            typeof(BirdsEyeViewControl),
            new FrameworkPropertyMetadata(true, OnIsBirdsEyeVisibleChanged));

        public bool IsBirdsEyeVisible
        {
            get { return (bool)GetValue(IsBirdsEyeVisibleProperty); }
            set { SetValue(IsBirdsEyeVisibleProperty, value); }
        }

        /// <summary>
        /// Skips the update if the named grid field has not been assigned yet. Otherwise it maps
        /// true to Visible and false to Collapsed.
        /// </summary>
        private static void OnIsBirdsEyeVisibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var beView = source as BirdsEyeViewControl;
            if (beView != null && beView.miniViewGrid != null)
            {
                beView.miniViewGrid.Visibility = beView.IsBirdsEyeVisible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion

        #region FIELDS

        public delegate void NavVisibilityChangedHandler(bool isBirdsEyeVisible);

        /// <summary>
        /// This event is raised only from the toggle button. Setting IsBirdsEyeVisible in any other
        /// way, such as through a binding, does not raise it.
        /// </summary>
        public event NavVisibilityChangedHandler OnNavVisibilityChanged;

        #endregion

        /// <summary>
        /// Called when the BES is resized - updates the nav manager BE sizes.
        /// </summary>
        public void SizeChangedHandler(object sender, RoutedEventArgs e)
        {
            var source = e.Source as FrameworkElement;

            // Only a source named miniViewGrid is acted on. Any other source falls through without
            // changes but is still marked handled below.
            switch (source.Name)
            {
                case "miniViewGrid":
                    var hwNavVM = ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM;
                    var pwNavVM = ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;

                    // ActualWidth and ActualHeight give the size after layout, not the requested
                    // size.
                    var size = new Size(source.ActualWidth, source.ActualHeight);

                    //Tell the NAV VMs
                    hwNavVM.BE_ContainerSize = size;
                    pwNavVM.BE_ContainerSize = size;
                    break;

                default: break;
            }

            // Marking the event handled stops it from routing further to ancestors, whatever the
            // source was.
            e.Handled = true;
        }

        private void HideShowMiniMap_Button_Click(object sender, RoutedEventArgs e)
        {
            // The property is flipped before the event is raised, so subscribers receive the new
            // visibility.
            IsBirdsEyeVisible = !IsBirdsEyeVisible;
            if (OnNavVisibilityChanged != null) 
                OnNavVisibilityChanged(IsBirdsEyeVisible);
        }

        #region PROPERTY CHANGED

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate being invoked.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }

        #endregion
    }
}
