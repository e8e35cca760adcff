/*
 * Shows a preset property window whose active-presets list is ordered by priority and hides
 * entries with priority 0. The command, toggle and selector lists scroll to each new selection.
 * Loaded installs the sort and filter on the list's default view and subscribes to a static
 * priority-changed event on AllPresetsProperty_VM. Each notification is passed to the UI thread
 * and re-applies the comparer, and Unloaded removes the subscription. Size changes recompute the
 * name column widths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
namespace Elsalix.Rooster.View.Windows.Property.Processing.Presets
{
    /// <summary>
    /// Interaction logic for AllPresetsWindow.xaml
    /// </summary>
    public partial class AllPresetsWindow : PropertyWindow
    {
        #region Construction

        public AllPresetsWindow()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Orders PresetReference_VM items by ascending Priority, so priorities 3, 1, 2 appear as
        /// 1, 2, 3, and any pair where either item is not a PresetReference_VM compares as equal.
        /// Inside this window it hides the namespace-level PresetSorter of the same name, so
        /// priority 0 would sort first here, but those items are filtered out.
        /// </summary>
        private class PresetSorter : IComparer
        {
            public int Compare(object A, object B)
            {
                int rVal = 0;
                PresetReference_VM presetA = A as PresetReference_VM;
                PresetReference_VM presetB = B as PresetReference_VM;
                if (presetA != null && presetB != null)
                {
                    if (presetA.Priority < presetB.Priority)
                    {
                        rVal = -1;
                    }
                    else if (presetA.Priority > presetB.Priority)
                    {
                        rVal = 1;
                    }
                }
                return rVal;
            }
        }

        #endregion

        private void rootControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sort and filter are stored on the default view, which every control bound to the
            // same collection through that view shares.
            updateSorter();

            // Hide presets without a priority
            ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(_listviewActivePresets.ItemsSource);
            // The cast above expects the ItemsSource to be a list, whose default view is a
            // ListCollectionView; items with Priority 0 stay in the collection but are not listed.
            lcv.Filter = delegate(object item)
            {
                // Return true to show, false to hide
                PresetReference_VM data = item as PresetReference_VM;
                return (data.Priority != 0);
            };

            // The event is static, so the subscription keeps this window reachable from the view
            // model type until Unloaded removes it.
            Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets.AllPresetsProperty_VM.OnPresetPriorityChanged += new AllPresetsProperty_VM.PresetPriorityChangedHandler(allPresetsPropertyVM_OnPresetPriorityChanged);
        }

        private void rootControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a new delegate instance works because delegates for the same target and
            // method compare equal.
            Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets.AllPresetsProperty_VM.OnPresetPriorityChanged -= new AllPresetsProperty_VM.PresetPriorityChangedHandler(allPresetsPropertyVM_OnPresetPriorityChanged);
        }

        private void _listviewCommand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If we have added an item
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is scrolled to, even when several are selected at
                // once.
                Preset_VM addedItem = e.AddedItems[0] as Preset_VM;
                if (addedItem != null)
                {
                    _listviewCommandPresets.ScrollIntoView(addedItem);
                }
            }
        }

        private void _listviewToggle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If we have added an item
            if (e.AddedItems.Count > 0)
            {
                Preset_VM addedItem = e.AddedItems[0] as Preset_VM;
                if (addedItem != null)
                {
                    _listviewTogglePresets.ScrollIntoView(addedItem);
                }
            }
        }

        private void _listboxPresetSelectors_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If we have added an item
            if (e.AddedItems.Count > 0)
            {
                PresetSelector_VM addedItem = e.AddedItems[0] as PresetSelector_VM;
                if (addedItem != null)
                {
                    _listboxPresetSelectors.ScrollIntoView(addedItem);
                }
            }
        }

        private void buttonMove_PopupOpening(object sender, RoutedEventArgs e)
        {
            // Move targets are recomputed just before the popup opens, so it lists current
            // choices; nothing happens if DataContext is another type.
            AllPresetsProperty_VM propertyVM = DataContext as AllPresetsProperty_VM;
            if (propertyVM != null)
            {
                propertyVM.UpdatePresetMoveTargets();
            }
        }

        private void allPresetsPropertyVM_OnPresetPriorityChanged()
        {
            // Perform in UI thread
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                // Assigning a new comparer makes the view re-sort, since a changed Priority on an
                // item already in the view does not move it by itself.
                updateSorter();
            });
        }

        private void updateSorter()
        {
            // Sort priorities
            ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(_listviewActivePresets.ItemsSource);
            lcv.CustomSort = new PresetSorter();
        }

        private void _listviewActivePresets_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Each list's name column gets its width from ControlHelper.ResizeListView with the
            // same 30 margin, recomputed on every size change.
            _listviewColumnActivePresetsName.Width = ControlHelper.ResizeListView(_listviewActivePresets, _listviewColumnActivePresetsName, 30);
        }

        private void _listviewCommandPresets_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnCommandName.Width = ControlHelper.ResizeListView(_listviewCommandPresets, _listviewColumnCommandName, 30);
        }

        private void _listviewTogglePresets_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnToggleName.Width = ControlHelper.ResizeListView(_listviewTogglePresets, _listviewColumnToggleName, 30);
        }

        private void ListviewSelectorList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Smartly resize the column when the ListView changes size, all others will auto-size
            try
            {
                // The list comes from the sender, so this handler can serve any ListView, and the
                // second column (index 1) is the one sized.
                ListView listView = sender as ListView;
                if (listView != null)
                {
                    // A view that is not a GridView is skipped, and a grid with fewer than two
                    // columns throws, which the catch below swallows.
                    GridView grid = listView.View as GridView;
                    if (grid != null)
                    {
                        double width = ControlHelper.ResizeListView(listView, grid.Columns[1], 30);					// Need to remove 30 to cover rares invisible scroll bar

                        grid.Columns[1].Width = width;
                    }
                }
            }
            catch (Exception)
            {
                // Rare crash when the control hasn't been completely initialized
            }
        }
    }
}
