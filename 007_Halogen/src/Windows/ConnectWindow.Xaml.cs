using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

using Elsalix.BridaNix.Utilities;
using System.Windows.Threading;
using Elsalix.BridaNix.Controls;
using System.Net.NetworkInformation;
using System.Timers;
using Microsoft.Win32;

namespace Elsalix.Rooster.View.Windows
{
    public partial class ConnectWindow : OperationWindow, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        private CONNECT_WINDOW_STATE _connectWindowState;

        #endregion

        public ConnectWindow()
        {
            InitializeComponent();
            // The sort is set before any DataContext exists, and it is reapplied whenever the view
            // model raises OnUpdateSortOrder.
            updateSortOrder();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ConnectWindow_DataContextChanged);
        }

        private void ConnectWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ConnectWindow_VM connectWindowVM = this.DataContext as ConnectWindow_VM;
            if (connectWindowVM != null)
            {
                connectWindowVM.OnUpdateSortOrder += new ConnectWindow_VM.UpdateSortOrderHandler(connectWindowVM_OnUpdateSortOrder);
            }
        }

        /// <summary>
        /// Connects the window VM_ on update sort order.
        /// </summary>
        private void connectWindowVM_OnUpdateSortOrder()
        {
            updateSortOrder();
        }

        /// <summary>
        /// Gets or sets the state of the connect window.
        /// </summary>
        /// <value>The state of the connect window.</value>
        public CONNECT_WINDOW_STATE ConnectWindowState
        {
            get
            {
                return _connectWindowState;
            }
            set
            {
                // PropertyChanged is raised only on a real change, and setting the same state
                // again raises nothing.
                if (_connectWindowState != value)
                {
                    _connectWindowState = value;
                    this.RaisePropertyChanged("ConnectWindowState");
                }
            }
        }

        #region Controls

        PopupButtonControl _popupButtonControl;

        #endregion

        #region Control Event Handlers

        #region buttonConnectApply

        /// <summary>
        /// Handles the Click event of the connect apply button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonConnectApply_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region ListDevices

        /// <summary>
        /// Handles the SizeChanged event of the ListDevices control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
     
        private void ListDevices_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The column width is recomputed from the list on every size change.
            _listViewColumnNameAndIP.Width = ControlHelper.ResizeListView(ListDevices, _listViewColumnNameAndIP, 30);
        }


        #endregion

        #region Helper methods

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised and no event args are created.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }

        #endregion

        /// <summary>
        /// Handles the KeyDown event of the _ipAddressControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void _ipAddressControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with an invalid address does nothing, and e.Handled stays false in both cases,
            // so the key keeps routing.
            if (e.Key == Key.Enter && _ipAddressControl.IsValid)
            {
                ConnectWindow_VM vm = this.DataContext as ConnectWindow_VM;
                if (vm != null)
                {
                    // CanExecute is not consulted here, so Execute runs the search directly.
                    vm.SearchForIP.Execute(null);
                }   
            }
        }

        #region Standard Help Button

        /// <summary>
        /// Hyperlinks the control_ URL clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HyperlinkControl_URLClicked(object sender, RoutedEventArgs e)
        {
            VMLocator.MainStatic.HelpTopic.Execute(1485);
        }
        #endregion


        #endregion

        private void popupbuttonResolve_PopupOpening(object sender, RoutedEventArgs e)
        {
            // Remembers which popup button opened, so a sub-button click can close that popup; a
            // sender of any other type stores null, and the click then closes nothing.
            _popupButtonControl = sender as PopupButtonControl;
        }

        private void buttonResolveSubButton_Click(object sender, RoutedEventArgs e)
        {
            if (_popupButtonControl != null)
            {
                _popupButtonControl.ClosePopup();
            }
        }

        /// <summary>
        /// Updates the sort order for the view.
        /// </summary>
        private void updateSortOrder()
        {
            // Cleared first so repeated calls do not stack duplicate sort descriptions. Sorting
            // uses the nested path NameVM.Name, ascending.
            this.ListDevices.Items.SortDescriptions.Clear();
            this.ListDevices.Items.SortDescriptions.Add(new SortDescription("NameVM.Name", ListSortDirection.Ascending));
        }
    }
}
