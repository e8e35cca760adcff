/*
 * Tracks which processing items are selected, keeping each item's UISelectionState in step with
 * its place in one shared SelectionList. SelectItem replaces the selection, AddToSelection extends
 * it, and RemoveFromSelection and DeselectAll shrink it, each setting SELECTED_PRIMARY on entry or
 * NORMAL on exit. Non-workspace items (room processor blocks, or blocks inside blocks) are kept
 * from mixing with workspace items.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.ViewModel.Managers {
    public class ProcessingSelectionManager : ViewModelBase {
        private SelectionList _currentSelection;

        public ProcessingSelectionManager() {
            _currentSelection = new SelectionList();
        }

        public bool HasSelections { get { return _currentSelection.Count > 0; } }

        public SelectionList CurrentSelection { get { return _currentSelection; } }

        public void SelectItem(BaseProcessingItem_VM item) {
            DeselectAll();
            item.UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
            _currentSelection.Add(item);
        }

        public void AddToSelection(BaseProcessingItem_VM item, bool isWorkspaceItem = true) {
            //Remove all non workspace items from selection if a workspace item is selected
            //Deselect all if a non workspace item is selected
            if (isWorkspaceItem) {
                // A lone non-workspace item is dropped before a workspace item joins; a selection
                // of two or more is left alone, so only the single-item case is caught.
                if (_currentSelection.Count == 1 && isNonWorkspaceItem(_currentSelection[0])) {
                    RemoveFromSelection(_currentSelection[0]);
                }
            }
            else {
                DeselectAll();
            }

            // The state check stops an item that is already selected from being added to the list
            // twice.
            if (item.UISelectionState != UI_SELECTION_STATE.SELECTED_PRIMARY) {
                item.UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
                _currentSelection.Add(item);
            }
        }

        public void RemoveFromSelection(BaseProcessingItem_VM item) {
            item.UISelectionState = UI_SELECTION_STATE.NORMAL;
            _currentSelection.Remove(item);
        }

        public void DeselectAll() {
            foreach (var item in _currentSelection) {
                item.UISelectionState = UI_SELECTION_STATE.NORMAL;
            }
            _currentSelection.Clear();
        }

        private bool isNonWorkspaceItem(BaseProcessingItem_VM item) {
            bool found = false;
            // A RoomProcessorBlock_VM, or a Block_VM with IsBlockInBlock set, counts as
            // non-workspace; every other item counts as a workspace item.
            if (item is RoomProcessorBlock_VM) {
                found = true;
            }
            else if (item is Block_VM && (item as Block_VM).IsBlockInBlock) {
                found = true;
            }

            return found;
        }
    }
}
