/*
 * Wraps one Model.Link for the processing workspace view: it mirrors the link's active state,
 * priority, exclusivity and preset state into bindable properties, and keeps one Participant_VM
 * per model participant in step with the link's Participants collection. It also lets the link act
 * as a drag source and as a drop target for controllable parameters. The constructor first copies
 * the starting values, then registers observers on the link, its Name_VM, the main framework VM
 * and user preferences, so that later changes flow into the same properties. Drag state is shared
 * among link view models through "Drag Drop State Change" messages on the UI messenger. Those
 * subscriptions are dropped again when the model reports the link deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
using Model = Elsalix.Rooster.Model;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;
using System.Linq.Expressions;


namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
	public class Link_VM : ViewModelBase, IDragSource, IDropTarget, IDragDropBehavior
	{
		#region Data Members
		private Model.Link _link;
		protected PropertyObserver<Model.Link> _observerLink;
		private readonly PropertyObserver<Framework_VM> _observerFramework;
		private readonly PropertyObserver<UserPreferences_VM> _observerUserPrefs;
		private readonly PropertyObserver<Name_VM> _linkNameObserver;
		private BaseProperty_VM _propertyVM;
		private bool _linkActive;
		private UInt32 _linkPriority;
		private bool _linkNotExclusive = true;
		/// <summary>
		/// -1 means no participant is selected; the participant handlers set it back to -1 on a
		/// reset or when the list becomes empty.
		/// </summary>
		private int _selectedParticipantIndex = -1;
		private ElsalixCursorType _addToPresetCursorType = ElsalixCursorType.DragLink;
		private PRESET_STATE _presetState;
		private bool _isPresetDragInProgress;
		private bool _isPresetBuildingEnabled;
		private bool _showNewUserPrompts;
		private RelayCommand _removeParticipantCommand;
		private RelayCommand _showPresetsCommand;
		private UI_DND_HIGHLIGHT_STATE _dndHighlightState;
		#endregion Data Members


		public Link_VM(Model.Link link)
		{
			_link = link;

			// The collection must exist before populateParticipants and the participant handler
			// write into it.
			ParticipantVMs = new ObservableCollection<Participant_VM>();
			// The observers registered below cover later changes, so the starting values are
			// copied directly here.
			LinkActive = _link.IsActive;
			LinkPriority = _link.Priority;
			LinkNotExclusive = !_link.IsUnderExclusiveControl;
			updatePresetState(_link.Presets.Count, _link.ActivePreset);

			// Adding or removing presets changes the count that updatePresetState tests, so the
			// state is recomputed on every preset collection change as well as on ActivePreset
			// changes.
			_link.Presets.CollectionChanged += Presets_CollectionChanged;
			
			_observerLink = new PropertyObserver<Model.Link>(_link)
				.RegisterHandler(n => n.IsActive, n => {LinkActive = n.IsActive;})
				.RegisterHandler(n => n.Priority, n => {LinkPriority = n.Priority;})
				.RegisterHandler(n => n.IsUnderExclusiveControl, n => {LinkNotExclusive = !n.IsUnderExclusiveControl;})
				.RegisterHandler(n => n.ActivePreset, n => {updatePresetState(n.Presets.Count, n.ActivePreset);});

			LinkName = new Name_VM(_link);
			// Renames made through LinkName are pushed to the property window title; the handler
			// reads PropertyVM when the name changes, not when it is registered.
			_linkNameObserver = new PropertyObserver<Name_VM>(LinkName)
				.RegisterHandler(n => n.Name, n => {PropertyVM.PropertyWindowTitle = n.Name;});

			IsPresetBuildingEnabled = VMLocator.MainStatic.IsPresetBuildingEnabled;
			_observerFramework = new PropertyObserver<Framework_VM>(VMLocator.MainStatic)
				.RegisterHandler(n => n.IsPresetBuildingEnabled, n => {IsPresetBuildingEnabled = n.IsPresetBuildingEnabled;});

			ShowNewUserPrompts = VMLocator.UserPrefsStatic.ShowNewUserPrompts;
			_observerUserPrefs = new PropertyObserver<UserPreferences_VM>(VMLocator.UserPrefsStatic)
				.RegisterHandler(n => n.ShowNewUserPrompts, n => {ShowNewUserPrompts = n.ShowNewUserPrompts;});
			
			// Existing participants are wrapped before the collection handler is attached, so each
			// one is added once and only later changes go through Participants_CollectionChanged.
			populateParticipants();
			_link.Participants.CollectionChanged += Participants_CollectionChanged;

			// Both handlers are keyed by message token; link_OnObjectDeleted unregisters them so a
			// deleted link stops reacting to drag state and property-window requests.
			VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Drag Drop State Change", handleDragDropStateChange);
			VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Show Link Properties", handleShowLinkProperty);
			
			//Must be after members have been instantiated:
			_link.OnObjectDeleted += new Elsalix.VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(link_OnObjectDeleted);
		}


		#region Properties
		public Model.Link Link
		{
			get { return _link; }
		}


		public ProcessingWorkspace_VM ProcessingWorkspaceVM
		{
			get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
		}


		public UserPreferences_VM UserPrefsVM
		{
			get { return VMLocator.UserPrefsStatic; }
		}


		public BaseProperty_VM PropertyVM
		{
			get { return _propertyVM; }
			set { _propertyVM = value; RaisePropertyChanged("PropertyVM"); }
		}


		public ObservableCollection<Participant_VM> ParticipantVMs
		{
			get;
			private set;
		}


		public Name_VM LinkName
		{
			get;
			private set;
		}


		// The link's name as NameControl shows and edits it (the NameVM of its DataContext)
		public Name_VM NameVM
		{
			get { return LinkName; }
		}

		public bool LinkActive
		{
			get { return _linkActive; }
			set {
				if (value != _linkActive)
				{
					_linkActive = value;
					RaisePropertyChanged("LinkActive");
					// Only this setter writes back to the model; the model's IsActive change then
					// returns through the observer, where the equality check above ends the round
					// trip.
					_link.IsActive = _linkActive;
				}
			}
		}

		public UInt32 LinkPriority
		{
			get { return _linkPriority; }
			set {
				if (value != _linkPriority)
				{
					_linkPriority = value;
					// This setter only mirrors the model; in this class the model priority is
					// changed through PriorityUp and PriorityDown.
					RaisePropertyChanged("LinkPriority");
				}
			}
		}

		/// <summary>
		/// Inverse of the model's IsUnderExclusiveControl, so it is true when the link is not under
		/// exclusive control.
		/// </summary>
		public bool LinkNotExclusive
		{
			get { return _linkNotExclusive; }
			set {
				if (value != _linkNotExclusive)
				{
					_linkNotExclusive = value;
					RaisePropertyChanged("LinkNotExclusive");
				}
			}
		}

		public int SelectedParticipantIndex
		{
			get { return _selectedParticipantIndex; }
			set {
				if (value != _selectedParticipantIndex)
				{
					_selectedParticipantIndex = value;
					RaisePropertyChanged("SelectedParticipantIndex");
				}
			}
		}

		public ElsalixCursorType AddToPresetCursorType
		{
			get { return _addToPresetCursorType; }
			set { _addToPresetCursorType = value; RaisePropertyChanged("AddToPresetCursorType"); }
		}

		public PRESET_STATE PresetState
		{
			get { return _presetState; }
			set
			{
				if (value != _presetState)
				{
					_presetState = value;
					RaisePropertyChanged("PresetState");
				}
			}
		}

		public bool IsPresetDragInProgress
		{
			get { return _isPresetDragInProgress; }
			set { _isPresetDragInProgress = value; RaisePropertyChanged("IsPresetDragInProgress"); }
		}
		
		public bool IsPresetBuildingEnabled
		{
			get { return _isPresetBuildingEnabled; }
			set { _isPresetBuildingEnabled = value; RaisePropertyChanged("IsPresetBuildingEnabled"); }
		}
		
		public bool ShowNewUserPrompts
		{
			get { return _showNewUserPrompts; }
			set { _showNewUserPrompts = value; RaisePropertyChanged("ShowNewUserPrompts"); }
		}
		#endregion Properties


		#region Commands
		public ICommand RemoveParticipant
		{
			// Created on first read and reused after that; CanExecute is false while the link has
			// no participants.
			get { return _removeParticipantCommand ?? (_removeParticipantCommand = new RelayCommand(doRemoveParticipant, canRemoveParticipant)); }
		}
		private void doRemoveParticipant()
		{
			try
			{
				// Any exception from indexing or deleting is caught below and passed to GH.Oops
				// with the method context, so the command does not throw to the view.
				ParticipantVMs[SelectedParticipantIndex].DeleteParticipant();
			}
			catch (Exception ex)
			{
				GH.Oops("ViewModel", "Participant_VM", "DeleteParticipant", "", ex, (OOPS)ELSALIX_TYPES.FAMILY.ROOSTER | ELSALIX_TYPES.LINK.PARTICIPANT);
			}
		}
		private bool canRemoveParticipant()
		{
			if (ParticipantVMs.Count == 0)
				return false;

			return true;
		}
		#endregion Commands


		#region Commands
		public ICommand ShowPresets
		{
			get { return _showPresetsCommand ?? (_showPresetsCommand = new RelayCommand(doShowPresets, canShowPresets)); }
		}
		private void doShowPresets()
		{
			try
			{
				// A new PresetReferencesProperty_VM wrapping this link VM is built on each
				// invocation and passed as the command parameter.
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowPresetReferencesWindow.Execute(new PresetReferencesProperty_VM(this));
			}
			catch (Exception ex)
			{
				GH.Oops("ViewModel", "ProcessingWorkspace_VM", "ShowPresetReferencesWindow", "", ex, (OOPS)ELSALIX_TYPES.FAMILY.ROOSTER | ELSALIX_TYPES.LINK.PARTICIPANT);
			}
		}
		private bool canShowPresets()
		{
			return true;
		}
		#endregion Commands


		#region Class Procedures
		private void Presets_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			updatePresetState(_link.Presets.Count, _link.ActivePreset);
		}
		
		private void Participants_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// A reset carries no item lists, so all wrappers are cleared at once and the selection
			// goes back to -1.
			if ( e.Action == NotifyCollectionChangedAction.Reset )
			{
				ParticipantVMs.Clear();
				SelectedParticipantIndex = -1;
			}
			else
			{
				// Captured before the list changes so that a removal can try to keep the same
				// index.
				int currentSelection = SelectedParticipantIndex;

				// Add item to the observable collection
				if ( e.Action == NotifyCollectionChangedAction.Add )
				{
					// Added participants are appended, and after the loop the selection moves to
					// the last one, which is the newest.
					if (e.NewItems != null)
					{
						foreach (Model.Participant addedItem in e.NewItems)
							ParticipantVMs.Add(new Participant_VM(_link, addedItem));
					}
				}

				// Remove item from the observable collection
				if ( e.Action == NotifyCollectionChangedAction.Remove )
				{
					if (e.OldItems != null)
					{
						foreach (Model.Participant removedItem in e.OldItems)
						{
							foreach (Participant_VM participant in ParticipantVMs)
							{
								if (participant.IsMatch(removedItem))
								{
									// Removing from ParticipantVMs while enumerating it would make
									// the next iteration throw, so the inner loop stops at the
									// first match; each removed model participant drops at most
									// one wrapper.
									ParticipantVMs.Remove(participant);
									break;
								}
							}
						}
					}
				}

				//Handle selection for all situations
				if (e.Action == NotifyCollectionChangedAction.Add)
					SelectedParticipantIndex = ParticipantVMs.Count - 1;
				else if (e.Action == NotifyCollectionChangedAction.Remove)
				{
					// Example: with three participants and index 2 selected, removing one leaves
					// Count 2, so 2 > 1 and the selection moves to the new last item, index 1;
					// with index 0 selected it stays 0. Removing the only participant gives Count
					// - 1 = -1, which means no selection.
					if (currentSelection <= ParticipantVMs.Count - 1)
						SelectedParticipantIndex = currentSelection;
					else
						SelectedParticipantIndex = ParticipantVMs.Count - 1;
				}
			}
		}
				
		private void link_OnObjectDeleted(object sender)
		{
			// Unsubscribes from the model event and from both messenger tokens, so neither keeps
			// calling this instance after the link is gone.
			_link.OnObjectDeleted -= new Elsalix.VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(link_OnObjectDeleted);

			VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleDragDropStateChange);
			VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleShowLinkProperty);
		}

		
		
		public void PriorityUp()
		{
			_link.IncrementPriority(true);
		}

		public void PriorityDown()
		{
			_link.DecrementPriority(true);
		}
		
		public void DeleteLink()
		{
			_link.Delete();
		}

		public bool IsMatch(Model.Link link)
		{
			if (_link != link)
				return false;

			return true;
		}

		public bool IsLinkCompatible(Model.IControllable sourceParticipant)
		{
			return (_link.CanAddParticipant(sourceParticipant));
		}

		protected bool containsParticipant(Model.IControllable controllable)
		{
			foreach (Participant_VM aParticipant in ParticipantVMs)
			{
				if (aParticipant.ControllableObject == controllable)
					return (true);
			}

			return (false);
		}
		
		void handleShowLinkProperty(MessagingPayload payload)
		{
			Model.Link aLink = payload.Parameter as Model.Link;
			// Every Link_VM receives this message; only the one wrapping the link in the payload
			// opens the link window, passing its PropertyVM.
			if (aLink == _link)
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowLinkWindow.Execute(PropertyVM);
		}

		private void populateParticipants()
		{
			foreach (Model.Participant aParticipant in _link.Participants )
			{
				ParticipantVMs.Add(new Participant_VM(_link, aParticipant));
			}

			//  If any participants have been added, force the selected participant to be the first of them:
			if (ParticipantVMs.Count > 0)
				SelectedParticipantIndex = 0;
		}

		private void handleDragDropStateChange(MessagingPayload payload)
		{
			// StartDrag broadcasts the dragged object and EndDrag broadcasts null. A link VM shows
			// DROP_TARGET_VALID only while a controllable it can accept is being dragged; any
			// other payload, including null, returns it to NORMAL.
			Model.IControllable controllable = payload.Parameter as Model.IControllable;
			if (controllable != null)
			{
				if (IsLinkCompatible(controllable))
					DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
				else
					DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
			}
			else
				DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
		}

		private void updatePresetState(int presetsCount, Elsalix.Rooster.Model.Preset activePreset)
		{
			// A count of 0 or 1 gives NOT_STORED; above that, the active preset decides. Example:
			// 3 presets with an active preset whose PresetID is 2 gives STORED_ACTIVE, while the
			// same count with PresetID 1 or no active preset gives STORED_NOTACTIVE.
			if (presetsCount <= 1)
				PresetState = PRESET_STATE.NOT_STORED;
			else
			{
				if (activePreset != null && activePreset.PresetID != 1)
					PresetState = PRESET_STATE.STORED_ACTIVE;
				else
					PresetState = PRESET_STATE.STORED_NOTACTIVE;
			}
		}
		#endregion Class Procedures




		#region IDragSource Methods
		public virtual void SourceParamDropped(Model.IControllable sourceParticipant)
		{
			try
			{
				// Exceptions from AddParticipant are caught and passed to GH.Oops, so a rejected
				// drop does not escape the drop handler.
				_link.AddParticipant(sourceParticipant);
			}
			catch (Exception ex)
			{
				GH.Oops("Model", "Link", "AddParticipant", "", ex, (OOPS)ELSALIX_TYPES.FAMILY.ROOSTER | ELSALIX_TYPES.LINK.PARTICIPANT);
			}
		}

		public void StartDrag(DragSourceInfo dragSourceInfo)
		{
			// The model link itself is the drag payload, and DragOver on link targets compares it
			// with their own link.
			dragSourceInfo.Operation = DragDropOp.Move;
			dragSourceInfo.CursorType = ElsalixCursorType.DragLink;
			dragSourceInfo.Name = "Link";
			dragSourceInfo.Data = _link;

			// Marks this VM as the drag source, then tells every registered link VM that a drag
			// started, with the link as the payload.
			DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;
			IsPresetDragInProgress = true;

			MessagingPayload aPayload = new MessagingPayload();
			aPayload.Parameter = _link;
			VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(aPayload, "Drag Drop State Change");
		}

		public void EndDrag(DragSourceInfo dragSourceInfo)
		{
			IsPresetDragInProgress = false;

			MessagingPayload aPayload = new MessagingPayload();
			aPayload.Parameter = null;
			VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(aPayload, "Drag Drop State Change");
		}
		#endregion IDragSource Methods


		#region IDropTarget Methods
		public virtual void DragOver(DropTargetInfo dropInfo)
		{
			if (dropInfo.DragSourceInfo == null)
			{
				return;
			}

			// Dragging a link over itself gives a plain Move. Other data is upgraded to a Link
			// operation only when it is a controllable, this target is highlighted, and the source
			// is named "Controllable Parameter"; everything else falls back to Move.
			if (this.Link == dropInfo.DragSourceInfo.Data as Elsalix.Rooster.Model.Link)
			{
				dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
			}
			else
			{
				Elsalix.Rooster.Model.IControllable src = dropInfo.DragSourceInfo.Data as Elsalix.Rooster.Model.IControllable;

				if (src == null)
				{
					dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
					return;
				}

				// The first DragOver after a valid highlight turns it into HOVER, and DragLeave
				// turns it back to VALID, so the state toggles as the pointer enters and leaves.
				if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID)
					DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER;

				if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
				{
					if (string.Compare(dropInfo.DragSourceInfo.Name, "Controllable Parameter") == 0)
					{
						dropInfo.DragSourceInfo.Operation = Elsalix.BridaNix.DnD.DragDropOp.Link;
						if (this._link != null)
						{
							// OperationPath carries the link's name, read through the
							// ObservableRenamable cast.
							dropInfo.DragSourceInfo.OperationPath = ((ObservableRenamable)(this._link)).Name;
						}
					}
					else
					{
						dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
					}
				}
				else
				{
					dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
				}
			}
		}

		public virtual void Drop(DropTargetInfo dropInfo)
		{
			if (dropInfo.DragSourceInfo == null)
			{
				return;
			}

			// Only sources named "Controllable Parameter" are accepted here; the dropped object is
			// taken from dropInfo.Data and added as a participant through SourceParamDropped.
			if (string.Compare(dropInfo.DragSourceInfo.Name, "Controllable Parameter") == 0)
			{
				SourceParamDropped(dropInfo.Data as Model.IControllable);
			}
		}

		public virtual void DragLeave(DropTargetInfo dropInfo)
		{
			if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
				DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
		}
		#endregion IDropTargetMembers

		#region IDragDropBehavior Members

		public UI_DND_HIGHLIGHT_STATE DnDHighlightState
		{
			get
			{
				return _dndHighlightState;
			}
			set
			{
				// PropertyChanged is raised only on a real change, so repeated DragOver calls that
				// set HOVER do not notify again.
				if (value != _dndHighlightState)
				{
					_dndHighlightState = value;
					this.RaisePropertyChanged("DnDHighlightState");
				}
			}
		}

		#endregion IDragDropBehavior Members
	}
}
