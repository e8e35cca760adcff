/*
 * Code-behind for a window that shows four kinds of links (level, select, boolean, command), each
 * in its own list view. Each list's SelectionChanged handler scrolls the first newly selected link
 * into view, and each SizeChanged handler recomputes that list's name column width. A shared
 * GotFocus handler maps the focused list to its position in a fixed array (level 0, select 1,
 * boolean 2, command 3, or -1 for any other sender) and stores that as SelectedLinkType; its hard
 * cast throws if DataContext is not an AllLinksProperty_VM.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for AllLinksWindow.xaml
    /// </summary>
    public partial class AllLinksWindow : PropertyWindow
    {
        public AllLinksWindow()
        {
            InitializeComponent();
        }

        private void _listviewLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when a selection is only cleared, so this check keeps the
            // index-0 read from throwing; if several rows are added at once, only the first is
            // scrolled to.
            if (e.AddedItems.Count > 0)
            {
                Link_VM levelLinkVM = e.AddedItems[0] as Link_VM;
                this._listviewLevelLinks.ScrollIntoView(levelLinkVM);
            }
        }
        private void _listviewBoolean_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Link_VM lv = e.AddedItems[0] as Link_VM;
                this._listviewBooleanLinks.ScrollIntoView(lv);
            }
        }
        private void _listviewCommand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Link_VM lv = e.AddedItems[0] as Link_VM;
                this._listviewCommandLinks.ScrollIntoView(lv);
            }
        }
        private void _listviewSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Link_VM selectorVM = e.AddedItems[0] as Link_VM;
                this._listviewSelectLinks.ScrollIntoView(selectorVM);
            }
        }

        // A row chosen in a list (its name, its box) makes that list's links the ones Remove and Priority act on; the combo box follows
        private void _listview_GotFocus(object sender, RoutedEventArgs e)
        {
            ((AllLinksProperty_VM)DataContext).SelectedLinkType = Array.IndexOf(new object[] { _listviewLevelLinks, _listviewSelectLinks, _listviewBooleanLinks, _listviewCommandLinks }, sender);
        }

        private void _listviewLevelLinks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs on every resize of the list, so the name column keeps a width computed from the
            // list's current size; the other three size handlers do the same for their own lists.
            _listviewColumnLevelName.Width = ControlHelper.ResizeListView(_listviewLevelLinks, _listviewColumnLevelName, 30);

        }

        private void _listviewSelectLinks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnSelectName.Width = ControlHelper.ResizeListView(_listviewSelectLinks, _listviewColumnSelectName, 30);
        }

        private void _listviewBooleanLinks_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            _listviewColumnBooleanName.Width = ControlHelper.ResizeListView(_listviewBooleanLinks, _listviewColumnBooleanName, 30);
        }

        private void _listviewCommandLinks_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            _listviewColumnCommandName.Width = ControlHelper.ResizeListView(_listviewCommandLinks, _listviewColumnCommandName, 30);
        }
    }
}
