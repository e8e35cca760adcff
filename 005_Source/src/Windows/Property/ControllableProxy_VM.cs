/*
 * Defines the contract a controllable view model offers to views, and a proxy that implements it
 * along with the drag-and-drop interfaces. The proxy forwards every member to a replaceable
 * Controllable_VM core. It subscribes to the core's PropertyChanged and raises each change under
 * the same name, so views bound to the proxy follow the core. ReplaceCoreVM moves that
 * subscription to a new core and announces the state properties, so one proxy instance can be
 * pointed at another core without rebinding.
 */
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Interfaces;
using System.Windows.Input;

using Elsalix.Rooster.ViewModel.Enums;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// Lists what a view needs to show a control and accept a link drop: control type, state,
    /// read-only and edit flags, a compatibility check and the drop action.
    /// </summary>
    public interface IControllableVM
    {
        CONTROL_TYPE ControlType { get; }
        CONTROL_STATE ControlState { get; set; }
        bool IsReadOnly { get; set; }
        bool IsEditEnabled { get; set; }

        void SourceParamDropped(IControllable sourceParticipant);
        bool IsLinkCompatible(IControllable sourceParticipant);
    }


    public class ControllableProxy_VM : ViewModelBase, IControllableVM, IDragSource, IDropTarget, IDragDropBehavior
    {
        #region private variables
        private IControllable _iControllable;
        #endregion private variables


        #region public variables
        #endregion public variables


        #region public methods
        /// <summary>
        /// The constructor goes through ReplaceCoreVM, so the first core gets the same subscription
        /// as later ones.
        /// </summary>
        public ControllableProxy_VM(Controllable_VM controllableVM)
        {
            this.ReplaceCoreVM(controllableVM);


        }
        #endregion public methods

        #region public properties
        public Controllable_VM CoreVM
        {
            get;
            private set;
        }


        public CONTROL_TYPE ControlType
        {
            get
            {
                return this.CoreVM.ControlType;
            }
        }


        /// <summary>
        /// Virtual so that derived proxies can change what a dropped source does; by default the
        /// source is handed to the core.
        /// </summary>
        public virtual void SourceParamDropped( IControllable sourceParticipant)
        {
            this.CoreVM.SourceParamDropped(sourceParticipant);
        }

        public CONTROL_STATE ControlState
        {
            get
            {
                return CoreVM.ControlState;
            }
            set
            {
                CoreVM.ControlState = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return CoreVM.IsReadOnly;
            }
            set
            {
                CoreVM.IsReadOnly = value;
            }
        }

        public bool IsEditEnabled
        {
            get
            {
                return CoreVM.IsEditEnabled;
            }
            set
            {
                CoreVM.IsEditEnabled = value;
            }
        }


        private RelayCommand _showLinksCommand;
        public System.Windows.Input.ICommand ShowLinks
        {
            get
            {
                // Created on first read and then reused. Both execution and the enabled check call
                // the core's own ShowLinks command through CoreVM, so they follow whichever core
                // is current.
                return _showLinksCommand ?? (_showLinksCommand = new RelayCommand(doShowLinks, canShowLinks));
            }
        }
        private void doShowLinks()
        {

            this.CoreVM.ShowLinks.Execute(null);
        }
        private bool canShowLinks()
        {
            return this.CoreVM.ShowLinks.CanExecute(null);
        }




        public bool IsLinkCompatible(IControllable sourceParticipant)
        {
            return CoreVM.IsLinkCompatible(sourceParticipant);
        }


        public void ReplaceCoreVM(Controllable_VM newCoreVM)
        {
            // Removes the handler from the old core; a new delegate works here because delegates
            // compare equal by target and method. Without this step, the old core would keep
            // raising changes on this proxy.
            if (CoreVM != null)
            {
                CoreVM.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);
            }

            CoreVM = newCoreVM;
            CoreVM.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(coreVM_PropertyChanged);

            //base class specific notifications
            base.RaisePropertyChanged("ControlState");
            // ControlState, IsReadOnly, IsEditEnabled and DnDHighlightState are raised so that
            // bindings read these values from the new core.
            base.RaisePropertyChanged("IsReadOnly");
            base.RaisePropertyChanged("IsEditEnabled");
            base.RaisePropertyChanged("DnDHighlightState");

        }
        #endregion public properties

        #region DnD


        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            CoreVM.StartDrag( dragSourceInfo);
        }

        #region End Drag

        public void EndDrag( DragSourceInfo dragSourceInfo)
        {
            CoreVM.EndDrag(dragSourceInfo);
        }
        #endregion End Drag

        #region Drag Over

        /// <summary>
        /// DragOver, Drop and DragLeave are virtual so that derived proxies can replace the core's
        /// handling; StartDrag and EndDrag always go to the core.
        /// </summary>
        public virtual void DragOver(DropTargetInfo dropInfo)
        {
           CoreVM.DragOver(dropInfo);
        }
        #endregion Drag Over

        #region Drop

        public virtual void Drop(DropTargetInfo dropInfo)
        {
            CoreVM.Drop(dropInfo);
        }

        #endregion Drop

        #region Drag Leave
        public virtual void DragLeave( DropTargetInfo dropInfo)
        {
            CoreVM.DragLeave(dropInfo);
        }
        #endregion Drag Leave

        #region Highlight State
        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get
            {
                return CoreVM.DnDHighlightState;
            }
            set
            {
                CoreVM.DnDHighlightState = value;
            }
        }
        #endregion Highlight State

        #endregion DnD

        #region event handlers

        /// <summary>
        /// Relays the core's property name unchanged, so a view bound to a proxy property of the
        /// same name re-reads it from the current core.
        /// </summary>
        private void coreVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(e.PropertyName);
        }
        #endregion event handlers
    }
}
