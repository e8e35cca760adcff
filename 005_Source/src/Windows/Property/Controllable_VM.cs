/*
 * Wraps an IControllable model and derives bindable state from it. ControlState comes from the
 * link count and the active link. IsReadOnly and IsEditEnabled come from the model's read-only
 * flag, the active link's exclusive control and the application-wide device connection state.
 * Property observers and a collection-changed handler keep this state current. The class also acts
 * as drag source and drop target for building links between controllables: a drag start or end is
 * broadcast through the UI messenger, every instance recomputes its highlight, and a compatible
 * drop opens the create-link window.
 */
using System;
using System.Linq;
using Elsalix.Rooster.Model;
using System.Collections.Specialized;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.BridaNix.Utilities;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class Controllable_VM : GalaSoft.MvvmLight.ViewModelBase, IControllableVM, IDragSource, IDropTarget, IDragDropBehavior
    {
        #region Fields
        /// <summary>
        /// Remains null when the constructor is given null, and in that case none of the observers
        /// or subscriptions below are set up.
        /// </summary>
        private IControllable _iControllable;
        private PropertyObserver<IControllable> _observer;
        /// <summary>
        /// Watches the current active link's IsUnderExclusiveControl; it is reassigned whenever the
        /// active link changes to a non-null link.
        /// </summary>
        private PropertyObserver<Link> _observerLink;
        private PropertyObserver<Framework_VM> _observerFramework;

        private CONTROL_STATE _controlState;
        private bool _isReadOnly;
        private bool _isEditEnabled;

        /// <summary>
        /// Computed on each read from the model's LinkType, so it needs a non-null model.
        /// </summary>
        public CONTROL_TYPE ControlType
        {
            get { return Model_IDConverters.GetControlTypeFromLinkType(_iControllable.LinkType); }
        }
        #endregion

        #region Constructors and Declarations
        public Controllable_VM(IControllable iControllable)
        {
            _isReadOnly = true;
            _isEditEnabled = true;

            if(iControllable == null)
            {
                return;
            }

            _iControllable = iControllable;

            // Runs before the observers are registered so ControlState, IsReadOnly and
            // IsEditEnabled start out matching the model.
            activeLinkChanged(_iControllable.ActiveLink);
            _iControllable.ControlLinks.CollectionChanged += ControlLinks_CollectionChanged;
            this.IsReadOnly = _iControllable.IsReadOnly;

            _observer = new PropertyObserver<IControllable>(_iControllable)
                .RegisterHandler(n =>
                    n.ActiveLink,
                    n =>
                    {
                        activeLinkChanged(n.ActiveLink);
                    }
            )
            .RegisterHandler
            (
                n => n.IsReadOnly,
                n => { updateEnableState(n.IsReadOnly, n.ActiveLink, VMLocator.MainStatic.DeviceConnectState); }
            );

            // Every instance registers on the same token, which lets a drag started on one
            // controllable reach all the others.
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Drag Drop State Change", handleDragDropStateChange);

            if (_iControllable is ObservableObject)
            {
                (_iControllable as ObservableObject).OnObjectDeleted += observableObject_OnObjectDeleted;
            }

            // A device connecting or disconnecting can flip IsEditEnabled for read-only controls
            // that have an active link, so the global connection state is observed as well.
            _observerFramework = new PropertyObserver<Framework_VM>(VMLocator.MainStatic)
                .RegisterHandler(n => n.DeviceConnectState, n =>
                {
                    updateEnableState(_iControllable.IsReadOnly, _iControllable.ActiveLink, n.DeviceConnectState);
                }
            );
        }
        
        /// <summary>
        /// Restores the cursor saved before the drag, then asks the processing workspace to open
        /// the create-link window, with the dropped parameter as source and this controllable as
        /// target.
        /// </summary>
        public virtual void SourceParamDropped(IControllable sourceParticipant)
        {
            CursorHelper.SetOnApplication(Elsalix.BridaNix.DnD.DragDrop.GetPreDragCursor);

            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowCreateLinkWindow.Execute(new LinkSourceTarget(sourceParticipant, _iControllable));
        }

        /// <summary>
        /// Delegates to the model, and is used both for drop-target highlighting and for accepting
        /// a drop.
        /// </summary>
        public bool IsLinkCompatible(IControllable sourceParticipant)
        {
            return _iControllable.CanCreateLink(sourceParticipant);
        }

        /// <summary>
        /// Unregisters the drag-drop handler from the messenger; it also runs when the model
        /// reports its own deletion.
        /// </summary>
        public override void Cleanup()
        {
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleDragDropStateChange);
        }
        #endregion

        #region Bindable and Helper Methods

        public CONTROL_STATE ControlState
        {
            get { return _controlState; }
            set
            {
                if (value != _controlState)
                {
                    _controlState = value;
                    RaisePropertyChanged("ControlState");
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        public bool IsEditEnabled
        {
            get { return _isEditEnabled; }
            set
            {
                if (value != _isEditEnabled)
                {
                    _isEditEnabled = value;
                    RaisePropertyChanged("IsEditEnabled");
                }
            }
        }

        private void ControlLinks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updateLinkState(_iControllable.ControlLinks.Count, _iControllable.ActiveLink);
        }

        /// <summary>
        /// Unsubscribes first so a repeated deletion notification does not call Cleanup again
        /// through this handler.
        /// </summary>
        private void observableObject_OnObjectDeleted(object sender)
        {
            if (_iControllable is ObservableObject)
            {
                (_iControllable as ObservableObject).OnObjectDeleted -= observableObject_OnObjectDeleted;
            }

            Cleanup();
        }
        
        #region Show Link References

        private RelayCommand _showLinksCommand;
        /// <summary>
        /// The command is created lazily on first access and is always executable, because
        /// canShowLinks returns true.
        /// </summary>
        public ICommand ShowLinks { get { return _showLinksCommand ?? (_showLinksCommand = new RelayCommand(doShowLinks, canShowLinks)); } }

        private void doShowLinks()
        {
            try
            {
                LinkReferencesProperty_VM linkReferencesVM = new LinkReferencesProperty_VM(_iControllable);

                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowLinkReferencesWindow.Execute(linkReferencesVM);
            }
            catch (Exception ex)
            {
                GH.Oops("ViewModel", "ProcessingWorkspace_VM", "ShowLinkReferencesWindow", "", ex,
                    GH.BF_SystemNET | GH.BF_SystemPublic | GH.BF_Instance | GH.BF_DeclaredOnly);
            }
        }

        private bool canShowLinks()
        {
            return true;
        }
        #endregion
        #endregion

        #region Drag-Drop Source
        /// <summary>
        /// Marks this instance as the drag source and then broadcasts the dragged model. The
        /// highlight is set before sending because this instance also receives the message, and
        /// handleDragDropStateChange keeps DRAG_SOURCE unchanged.
        /// </summary>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            dragSourceInfo.Operation = DragDropOp.Move;
            dragSourceInfo.CursorType = ElsalixCursorType.Redundo;
            dragSourceInfo.Name = "Controllable Parameter";
            dragSourceInfo.Data = _iControllable;

            DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;

            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = _iControllable;

            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Drag Drop State Change");

        }

        /// <summary>
        /// A non-null controllable in the payload means a drag has started. The source keeps its
        /// highlight, and every other instance shows DROP_TARGET_VALID or NORMAL according to link
        /// compatibility. A null payload means the drag ended, and all instances, the source
        /// included, go back to NORMAL.
        /// </summary>
        private void handleDragDropStateChange(MessagingPayload payload)
        {
            IControllable iControllable = payload.Parameter as IControllable;

            if (iControllable != null)
            {
                if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE)
                {
                    //We will not do anything to preserve the DRAG_SOURCE highlight
                }
                else
                {
                    if (IsLinkCompatible(iControllable))
                    {
                        DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                    }
                    else
                    {
                        DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
                    }
                }
            }
            else
            {
                //We have an end drag situation, and we simply return to normal state
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
            }
        } 

        /// <summary>
        /// Sends a null payload, which every listener treats as end of drag.
        /// </summary>
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = null;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Drag Drop State Change");
        }

        #endregion

        #region Drag-Drop Target

        /// <summary>
        /// Only IControllable payloads are handled. The highlight goes from DROP_TARGET_VALID to
        /// DROP_TARGET_HOVER on the first DragOver, and while hovering the operation becomes Scroll
        /// with this control's name as the path. Targets that are not valid, and dragging over the
        /// source itself, report Move.
        /// </summary>
        public virtual void DragOver(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null) { return; }

            IControllable source = dropInfo.DragSourceInfo.Data as IControllable;

            if (source == null) { return; }

            // Hovering over the source itself does not change its DRAG_SOURCE highlight.
            if(_iControllable == source)
            {
                dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
                return;
            }

            if(DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID)
            {
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER;
            }

            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                dropInfo.DragSourceInfo.Operation = DragDropOp.Scroll;
                dropInfo.DragSourceInfo.OperationPath = _iControllable.Name;
            }
            else
            {
                dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
            }

        }

        /// <summary>
        /// The name has to match the one StartDrag sets, and compatibility is checked again here,
        /// so only a controllable drag that can form a link reaches SourceParamDropped.
        /// </summary>
        public virtual void Drop(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null) { return; }

            if (string.Compare(dropInfo.DragSourceInfo.Name, "Controllable Parameter") == 0 && IsLinkCompatible(dropInfo.DragSourceInfo.Data as IControllable))
            {
                SourceParamDropped(dropInfo.DragSourceInfo.Data as IControllable);
            }
        }

        /// <summary>
        /// Drops the highlight from hover back to valid so it can rise again on the next DragOver;
        /// other states are left alone.
        /// </summary>
        public virtual void DragLeave(DropTargetInfo dropInfo)
        {
            if (DnDHighlightState == UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            }
        }

        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get { return _dndHighlightState; }
            set
            {
                if (value != _dndHighlightState)
                {
                    _dndHighlightState = value;

                    RaisePropertyChanged("DnDHighlightState");
                }
            }
        }
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;


        #endregion

        #region Helper Methods
        /// <summary>
        /// Refreshes participation and edit state for the new link. For a non-null link it also
        /// starts observing exclusive control, because that flag decides whether a writable control
        /// can be edited.
        /// </summary>
        private void activeLinkChanged(Link activeLink)
        {
            updateLinkState(_iControllable.ControlLinks.Count, activeLink);
            updateEnableState(_iControllable.IsReadOnly, _iControllable.ActiveLink, VMLocator.MainStatic.DeviceConnectState);

            if(activeLink != null)
            {
                _observerLink = new PropertyObserver<Link>(activeLink)
                    .RegisterHandler(n => n.IsUnderExclusiveControl, n =>
                {
                    updateEnableState(_iControllable.IsReadOnly, _iControllable.ActiveLink, VMLocator.MainStatic.DeviceConnectState);
                }
                    );
            }
        }

        /// <summary>
        /// The count is checked first, so with no links the state is NOT_PARTICIPATING even if an
        /// active link is given. With links present, it is PARTICIPATING_ACTIVE when a link is
        /// active and PARTICIPATING_NOTACTIVE otherwise.
        /// </summary>
        private void updateLinkState(int controlLinksCount, Link activeLink)
        {
            if (controlLinksCount == 0)
            {
                this.ControlState = CONTROL_STATE.NOT_PARTICIPATING;

                return;
            }

            if (activeLink != null)
            {
                this.ControlState = CONTROL_STATE.PARTICIPATING_ACTIVE;

                return;
            }

            this.ControlState = CONTROL_STATE.PARTICIPATING_NOTACTIVE;
        }

        /// <summary>
        /// IsReadOnly always follows the model, while IsEditEnabled is decided case by case.
        /// </summary>
        private void updateEnableState(bool controlIsReadOnly, Link activeLink, CONNECT_STATE deviceConnectState)
        {
            this.IsReadOnly = controlIsReadOnly;

            // Command controls stay editable whatever the read-only, link or connection state.
            if (ControlType == CONTROL_TYPE.COMMAND)
            {
                this.IsEditEnabled = true;

                return;
            }

            if (controlIsReadOnly)
            {
                // Read-only with no active link: editing is off.
                if (activeLink == null)
                {
                    this.IsEditEnabled = false;

                    return;
                }

                // Read-only with an active link: editable only while the device is Disconnected,
                // so with a Connected device IsEditEnabled is false.
                this.IsEditEnabled = (deviceConnectState == CONNECT_STATE.Disconnected);
            }
            else
            {
                if (activeLink != null)
                {
                    // Writable with an active link: editing is blocked while the link holds
                    // exclusive control; writable with no link is always editable.
                    this.IsEditEnabled = !activeLink.IsUnderExclusiveControl;
                }
                else
                {
                    this.IsEditEnabled = true;
                }
            }
        }
        #endregion
    }
}
