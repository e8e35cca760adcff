/*
 * Lists the preset references of one object in priority order, with unprioritised (0) entries at
 * the end. On its first Loaded it installs the namespace-level PresetSorter on the list's default
 * view. It also subscribes to the view model's priority-changed event, so the comparer is
 * re-applied on the UI thread. For Block_VM or ControlItem_VM references it adds an update-button
 * column before sizing the name column.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
namespace Elsalix.Rooster.View.Windows.Property.Processing.Presets
{
    /// <summary>
    /// Interaction logic for PresetReferencesWindow.xaml
    /// </summary>
    public partial class PresetReferencesWindow : PropertyWindow
    {
        /// <summary>
        /// Set by the first Loaded; Loaded can be raised more than once, and without this guard
        /// each time would add another event handler and another button column.
        /// </summary>
        private bool _loadedEventCalled;
        #region Construction

        public PresetReferencesWindow()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        private void rootControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
            {
                return;
            }

            _loadedEventCalled = true;

            // Sort priorities
            ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(_listviewPresets.ItemsSource);
            lcv.CustomSort = new PresetSorter();

            // Monitor for priority changes
            PresetReferencesProperty_VM presetRefPropertyVM = DataContext as PresetReferencesProperty_VM;
            if (presetRefPropertyVM != null)
            {
                presetRefPropertyVM.OnPresetPriorityChanged += new PresetReferencesProperty_VM.PresetPriorityChangedHandler(presetRefPropertyVM_OnPresetPriorityChanged);
            }

            // Add a button for the update reference functionality
            PresetReferencesProperty_VM presetProperty = DataContext as PresetReferencesProperty_VM;
            if (presetProperty != null)
            {
                // Is the referenced object going to changed its target preset?
                if (presetProperty.ReferencedObjectVM is Block_VM || presetProperty.ReferencedObjectVM is Elsalix.Rooster.ViewModel.HardwareWorkspace.ControlItem_VM)
                {
                    // Add a new column
                    GridViewColumn referenceButtonColumn = new GridViewColumn();
                    referenceButtonColumn.Header = string.Empty;
                    referenceButtonColumn.Width = 85;
                    // TryFindResource returns null when the key is not found, leaving the cell
                    // template unset rather than throwing.
                    referenceButtonColumn.CellTemplate = TryFindResource("Template.UpdateButton") as DataTemplate;

                    referencesGridView.Columns.Add(referenceButtonColumn);
                }

                // Resize columns for new widths of window
                _listviewColumnPresetName.Width = ControlHelper.ResizeListView(_listviewPresets, _listviewColumnPresetName, 30);
            }
        }

        private void _listviewPresets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If we have added an item and we're the list that should change
            if (e.AddedItems.Count > 0)
            {
                // Only the first newly selected reference is scrolled into view.
                PresetReference_VM addedItem = e.AddedItems[0] as PresetReference_VM;
                if (addedItem != null)
                {
                    _listviewPresets.ScrollIntoView(addedItem);
                }
            }
        }

        private void presetRefPropertyVM_OnPresetPriorityChanged()
        {
            // Perform in UI thread
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                // Sort priorities
                ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(_listviewPresets.ItemsSource);
                // A fresh comparer forces the view to re-sort, since a changed Priority alone does
                // not reorder items already in the view.
                lcv.CustomSort = new PresetSorter();
            });
        }
        /// <summary>
        /// Recomputed on every resize with the same 30 margin used at load.
        /// </summary>
        private void _listviewPresets_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Smartly resize the column when the ListView changes size, all others will auto-size
            _listviewColumnPresetName.Width = ControlHelper.ResizeListView(_listviewPresets, _listviewColumnPresetName, 30);
        }
    }

    /// <summary>
    /// Orders PresetReference_VM items by ascending Priority with 0 treated as uint.MaxValue, so
    /// priorities 0, 2, 1 come out as 1, 2, 0, and a real priority of uint.MaxValue ties with 0.
    /// Pairs where either item is not a PresetReference_VM compare as equal.
    /// </summary>
    internal class PresetSorter : IComparer
    {
        public int Compare(object A, object B)
        {
            int rVal = 0;
            PresetReference_VM presetA = A as PresetReference_VM;
            PresetReference_VM presetB = B as PresetReference_VM;
            if (presetA != null && presetB != null)
            {
                uint priorityA = (presetA.Priority > 0) ? presetA.Priority : uint.MaxValue;
                uint priorityB = (presetB.Priority > 0) ? presetB.Priority : uint.MaxValue;
                if (priorityA < priorityB)
                {
                    rVal = -1;
                }
                else if (priorityA > priorityB)
                {
                    rVal = 1;
                }
            }
            return rVal;
        }
    }
}
