using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Messaging;
using System.Windows;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
  /// <summary>
  /// Base view model for Rooster Processing GUI related classes
  /// </summary>
  public class BaseProcessingItem_VM : ViewModelBase
  {
    #region methods

    /// <summary>
    /// move location by a delta, usually used for move by mouse operations
    /// this method will likely be overwritten by objects that can be moved around on the UI,
    /// as additional data related to Model may be necessary to store with the move operation
    /// </summary>
    /// <param name="xDelta_PU"></param>
    /// <param name="yDelta_PU"></param>
    public virtual void MoveItemByDelta(double xDelta_PU, double yDelta_PU)  
    {
      // Uses the properties rather than the fields so each axis raises its own change
      // notification. A zero delta on an axis raises none for it.
      XPixelPos += xDelta_PU;
      YPixelPos += yDelta_PU;
    }

    #endregion

    #region variables

    /// <summary>
    /// Items start at the canvas origin in the NORMAL state, so IsSelected is false until a
    /// selection state is set.
    /// </summary>
    private double    _xPixelPos = 0;
    private double    _yPixelPos = 0;
    private UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;
   
    #endregion

    #region properties

    /// <summary>
    /// gets a value that indicates the item is currently selected
    /// </summary>
    public bool IsSelected
    {
      get
      {
        // Primary and secondary selection both count as selected. Every other state does not.
        return ( _uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY ||
                 _uiSelectionState == UI_SELECTION_STATE.SELECTED_SECONDARY  );
      }
    }
    
    /// <summary>
    /// Gets and sets the horizontal position (X-pos) of the Item on the current Page canvas of the UI 
    /// Note that the value is relative to the editable canvas, ie. a mouse's mco.X-Margin.Width position, thus changing the margins of a Page
    /// should not change the relative position of the Item on the page, although at some point it might end up being off the bounds of the Page (currently this is not a concern)
    /// </summary>
    public double XPixelPos
    {
      get { return _xPixelPos; }
      set
      {
        // Only a real change raises PropertyChanged, so setting the same value again leaves
        // bindings alone. NaN never equals itself, so assigning NaN raises it every time.
        if (value != _xPixelPos)
        {
          _xPixelPos = value;
          RaisePropertyChanged("XPixelPos");
        }
      }
    }

    /// <summary>
    /// Gets and sets the item's vertical position (Y-pos) on the current Page canvas of the UI
    /// Note that the value is relative to the editable canvas, ie. a mouse's mco.Y-Margin.Height position, thus changing the margins of a Page
    /// should not change the relative position of the Item on the page, although at some point it might end up being off the bounds of the Page (currently this is not a concern)
    /// </summary>
    public double YPixelPos
    {
      get { return _yPixelPos; }
      set
      {
        if (value != _yPixelPos)
        {
          _yPixelPos = value;
          RaisePropertyChanged("YPixelPos");
        }
      }
    }

    /// <summary>
    /// Gets and sets the UI_SELECTION_STATE value for the instance
    /// Some instances have limits on the number of selections allowed, insuring only one instance is SELECTED_PRIMARY at a time
    /// </summary>
    public UI_SELECTION_STATE UISelectionState
    {
      get { return _uiSelectionState; }
      set
      {
        // There is no equality check here, so every set raises both notifications, even when the
        // value is unchanged.
        _uiSelectionState = value; 
        RaisePropertyChanged("UISelectionState");
        // IsSelected has no setter and is derived from this state, so it must be raised here or
        // bindings to it go stale.
        RaisePropertyChanged("IsSelected");
      }
    }

    #endregion
  }
}
