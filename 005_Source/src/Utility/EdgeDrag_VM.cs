/*
 * Acts as a drop target for the workspace that forwards drag-over, drop and drag-leave to the
 * processing workspace, and while a drag hovers it runs a 50 ms timer that pans the active
 * workspace. DragOver starts the timer and DragLeave stops it. Each tick pans one line in
 * whichever of MoveDirection_Horz and MoveDirection_Vert is not NONE; other code sets these values
 * during the drag. Property observers on the framework view model also stop the timer when a drag
 * or wire mode ends, so panning does not continue after the gesture.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.DnD;

namespace Elsalix.Rooster.ViewModel.Utility
{
    public class EdgeDrag_VM : ViewModelBase, Elsalix.BridaNix.DnD.IDropTarget
    {
        #region FIELDS

        Framework_VM _frameworkVM;
        UIElement _uiElementWorkspace;

        //property change registrations
        PropertyObserver<Framework_VM> _observer;

        /// <summary>
        /// Windows Forms timer; its Tick handler does the panning.
        /// </summary>
        private Timer _timerEdgeDrag;

        #endregion

        #region INITIALIZATION

        public EdgeDrag_VM(Framework_VM frameworkVM)
        {
            _frameworkVM = frameworkVM;

            this.MoveDirection_Horz = MOVE_DIRECTION.NONE;
            this.MoveDirection_Vert = MOVE_DIRECTION.NONE;

            //create timer - to interact with frame-control maintain
            _timerEdgeDrag = new Timer();
            // 50 ms gives about twenty pan steps per second in each active direction.
            _timerEdgeDrag.Interval = 50;
            _timerEdgeDrag.Tick += new EventHandler(timerEdgeDrag_Tick);

            //setup view observers
            _observer = new PropertyObserver<Framework_VM>(_frameworkVM).RegisterHandler(n => n.IsDragInProgress, n =>
            {
                // Only a change to false has an effect, because resetTimer can stop the timer but
                // never starts it.
                resetTimer(n.IsDragInProgress);
            })
            .RegisterHandler(p => p.ConfigurationVM.ProcessingWorkspaceVM.IsInWireMode, o =>
            {
                resetTimer(o.ConfigurationVM.ProcessingWorkspaceVM.IsInWireMode);
            });
        }

        #endregion

        #region PROPERTIES

        public MOVE_DIRECTION MoveDirection_Horz { get; set; }

        public MOVE_DIRECTION MoveDirection_Vert { get; set; }

        #endregion

        #region METHODS

        /// <summary>
        /// Optional; once set, every forwarded drag event is retargeted to this element.
        /// </summary>
        public void SetWorkspaceUIElement(UIElement uiElement)
        {
            _uiElementWorkspace = uiElement;
        }

        public void StartScrollTimer()
        {
            _timerEdgeDrag.Enabled = true;
        }

        public void StopScrollTimer()
        {
            _timerEdgeDrag.Enabled = false;
        }

        /// <summary>
        /// Called repeatedly while hovering, and enabling an already running timer leaves it
        /// running. The visual target is replaced before forwarding so the processing workspace
        /// sees the workspace element as the target.
        /// </summary>
        public virtual void DragOver(DropTargetInfo dropInfo)
        {
            StartScrollTimer();
            if (_uiElementWorkspace != null)
                dropInfo.VisualTarget = _uiElementWorkspace;
            _frameworkVM.ConfigurationVM.ProcessingWorkspaceVM.DragOver(dropInfo);
        }

        public virtual void Drop(DropTargetInfo dropInfo)
        {
            if (_uiElementWorkspace != null)
                dropInfo.VisualTarget = _uiElementWorkspace;
            _frameworkVM.ConfigurationVM.ProcessingWorkspaceVM.Drop(dropInfo);
        }

        public virtual void DragLeave(DropTargetInfo dropInfo)
        {
            StopScrollTimer();
            if (_uiElementWorkspace != null)
                dropInfo.VisualTarget = _uiElementWorkspace;
            _frameworkVM.ConfigurationVM.ProcessingWorkspaceVM.DragLeave(dropInfo);
        }

        /// <summary>
        /// Stops the timer only when the watched flag is false; true leaves the timer as it is.
        /// </summary>
        private void resetTimer(bool dragInProgress)
        {
            if (!(dragInProgress))
                StopScrollTimer();
        }

        /// <summary>
        /// Uses the hardware navigation manager whenever that workspace is active, and the
        /// processing one only when it holds at least one item; in any other case the tick does
        /// nothing. Both directions can pan in the same tick, so a corner position moves the view
        /// diagonally.
        /// </summary>
        private void timerEdgeDrag_Tick(object sender, EventArgs e)
        {
            ViewModel.Managers.NavigationManager_VM naviMgr = null;

            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                naviMgr = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM;
            }
            else if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing
                && VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ProcessingItems.Count > 0)
            {
                naviMgr = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;
            }

            if (naviMgr != null)
            {
                if (this.MoveDirection_Horz != MOVE_DIRECTION.NONE)
                {
                    naviMgr.PanWorkspace(this.MoveDirection_Horz, ViewModel.Enums.MOVE_TYPE.LINE);
                }
                if (this.MoveDirection_Vert != MOVE_DIRECTION.NONE)
                {
                    naviMgr.PanWorkspace(this.MoveDirection_Vert, ViewModel.Enums.MOVE_TYPE.LINE);
                }
            }
        }
        #endregion
    }
}
