/*
 * Window that shows links in one list view, kept sorted in ascending order by the property named
 * in the priority column header's Tag. On Loaded it takes DataContext as its view model,
 * subscribes to LinkPriorityChanged and sorts once, and every later priority change sorts again.
 * The selection and resize handlers only scroll and size the list.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for LinkReferencesWindow.xaml
    /// </summary>
    public partial class LinkReferencesWindow : PropertyWindow
    {
        /// <summary>
        /// Null until Loaded fires; the hard cast there throws if DataContext is not a
        /// LinkReferencesProperty_VM.
        /// </summary>
        LinkReferencesProperty_VM _linkRefPropertyVM = null;

        public LinkReferencesWindow()
        {
            InitializeComponent();
        }

        #region property event handlers

        private void LinkReferencesWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _linkRefPropertyVM = (LinkReferencesProperty_VM)DataContext;
            _linkRefPropertyVM.LinkPriorityChanged += new LinkPriorityChangedEventHandler(_linkRefPropertyVM_LinkPriorityChanged);

            sortItNow();
        }

        private void _listviewLinks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Link_VM lv = e.AddedItems[0] as Link_VM;
                if (lv != null)
                    _listviewLinks.ScrollIntoView(lv);
            }
        }

        private void _listviewLinks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnName.Width = ControlHelper.ResizeListView(_listviewLinks, _listviewColumnName, 30);

        }

        private void _linkRefPropertyVM_LinkPriorityChanged(object sender, EventArgs e)
        {
            sortItNow();
        }

        private void sortItNow()
        {
            GridViewColumnHeader header = _columnHeaderPriority;

            string sortBy = header.Tag as string;

            // Clearing first keeps exactly one sort key; without it, each priority change would
            // stack another identical description on the view.
            _listviewLinks.Items.SortDescriptions.Clear();
            _listviewLinks.Items.SortDescriptions.Add(new SortDescription(sortBy, ListSortDirection.Ascending));
        }

        #endregion
    }
}
