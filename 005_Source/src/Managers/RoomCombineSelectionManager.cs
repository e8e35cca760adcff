/*
 * Tracks the set of workspace items selected in the room-combine view and keeps each item's
 * UISelectionState matched to its membership. Adding marks an item SELECTED_PRIMARY, and removing
 * or deselecting resets it to NORMAL. SelectItem gives single selection by clearing everything
 * first.
 */
namespace Elsalix.Rooster.ViewModel.Managers
{
  using Elsalix.VelveTia.MVVM;
  using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

  /// <summary>
  /// 
  /// </summary>
  public class RoomCombineSelections : ElsalixObservableCollection<WorkspaceItem_VM>
  {
    /// <summary>
    /// 
    /// </summary>
    public RoomCombineSelections()
    {
    }
  }

  /// <summary>
  /// 
  /// </summary>
  public class RoomCombineSelectionManager : GalaSoft.MvvmLight.ViewModelBase
  {
    /// <summary>
    /// 
    /// </summary>
    private RoomCombineSelections _currentSelection;

    /// <summary>
    /// 
    /// </summary>
    public RoomCombineSelectionManager()
    {
      _currentSelection = new RoomCombineSelections();
    }

    /// <summary>
    /// 
    /// </summary>
    public bool HasSelections
    {
      get
      {
        // Computed on each read from the collection count.
        return(_currentSelection.Count > 0);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public RoomCombineSelections CurrentSelection
    {
      get
      {
        return (_currentSelection);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="workspaceItemVM"></param>
    public void SelectItem(WorkspaceItem_VM workspaceItemVM)
    {
      // Clearing first makes this a single-item selection.
      DeselectAll();
      AddToSelection(workspaceItemVM);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="workspaceItemVM"></param>
    public void AddToSelection(WorkspaceItem_VM workspaceItemVM)
    {
      // Every item added is marked primary; there is no secondary state.
      workspaceItemVM.UISelectionState = Enums.UI_SELECTION_STATE.SELECTED_PRIMARY;
      _currentSelection.Add(workspaceItemVM);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="workspaceItemVM"></param>
    public void RemoveFromSelection(WorkspaceItem_VM workspaceItemVM)
    {
      // The state is reset even if the item was not in the selection.
      workspaceItemVM.UISelectionState = Enums.UI_SELECTION_STATE.NORMAL;
      _currentSelection.Remove(workspaceItemVM);
    }

    /// <summary>
    /// 
    /// </summary>
    public void DeselectAll()
    {
      foreach (WorkspaceItem_VM workspaceItemVM in _currentSelection)
      {
        // States are reset before clearing, while the items can still be reached through the
        // collection.
        workspaceItemVM.UISelectionState = Enums.UI_SELECTION_STATE.NORMAL;
      }

      _currentSelection.Clear();
    }
  }
}
