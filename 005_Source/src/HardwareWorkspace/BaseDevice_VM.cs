/*
 * Base view model for hardware devices, holding the device family plus UI selection and
 * drag-and-drop highlight states for views to bind to. Each of these three setters raises a change
 * notification on every assignment, even when the value is the same.
 */
using System.Windows;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Messaging;
using System.Windows.Controls;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	public class BaseDevice_VM : ViewModelBase
	{
		/// <summary>
		/// This plain auto-property raises no change notification when assigned.
		/// </summary>
		public Port_VM PortVM { get; set; }

    FAMILY_TYPE _family;
    public FAMILY_TYPE Family
    {
      get { return _family; }
      set { _family = value; RaisePropertyChanged("Family"); }
    }

    /// <summary>
    /// Selection and drag-and-drop highlight both start at NORMAL until set.
    /// </summary>
    UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;
    public UI_SELECTION_STATE UISelectionState
    {
      get { return _uiSelectionState; }
      set { _uiSelectionState = value; RaisePropertyChanged("UISelectionState"); }
    }

    UI_DND_HIGHLIGHT_STATE _uiDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
    public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
    {
      get { return _uiDnDHighlightState; }
      set { _uiDnDHighlightState = value; RaisePropertyChanged("UIDnDHighlightState"); }
    }
		
	}
}
