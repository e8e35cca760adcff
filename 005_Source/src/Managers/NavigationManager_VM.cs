using System;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Managers {
    /// <summary>
    /// Management of the size, position, and zoom of the workspaces views and controls.
    /// </summary>
    /// <remarks>
    /// Zoom center is the center of the display; for mouse zoom operations, this should
    /// be set to the mouse input point before changing WS_ScaleFactor.
    /// When zooming, WS_OffsetX and WS_OffsetY Bindings should use Mode OneWay and
    /// Converter:ZoomCenterToOffsetConverter; Default (TwoWay) mode should be used to drag 
    /// the Workspace surface.
    /// When dragging the Workspace, WS_PanX and WS_PanY properties should be Bound for
    /// Canvas.Offsets.  These represent the offset in "real-world" units.
    /// 
    /// Some misc notes that may be helpful in dealing with Workspace sizing and ViewModel update logic:
    /// -Zoom and Pan operations always zoom on TopLeft corner, and the corresponding Payload heirarchy responses
    ///  are sized in respect to these operations.
    /// -The Origin of the Workspace is {20,20}.
    /// -Zoom operations refers to "WS_ScaleFactor" in the source code.
    /// -Pan operations refers to "WS_PanX" and "WS_PanY", where the Workspace is offset by "WS_OffsetX" and "WS_OffsetY", respectively.
    /// -The WS_ start to WS_Boundary distance is the Origin; WS_Boundary to WS_Container determines the Padding.
    /// -Once Pan limits are exceeded in "real-world" units, the Model and ViewModel are updated to reflect the container sizes.
    /// </remarks>
    public class NavigationManager_VM : ViewModelBase {
        /// <summary>
        /// The screen offset is WS_PanX/Y * WS_ScaleFactor plus the zoom part kept in
        /// _ws_CurrentOffsetX/Y. _ws_PreviousScaleFactor is the scale that zoom part was computed
        /// at.
        /// </summary>
        private double _ws_PreviousScaleFactor;
        private double _ws_CurrentOffsetX;
        private double _ws_CurrentOffsetY;
        private double _ws_ScaleFactor;
        private int _ws_OffsetX;
        private int _ws_OffsetY;

        private bool _ws_ThumbPanIsEnabled;

        private int _be_PositionX;
        private int _be_PositionY;
        private int _be_Width;
        private int _be_Height;
        private double _be_ScaleFactor;
        private int _be_ContainerWidth;
        private int _be_ContainerHeight;

        private int _vr_PositionX;
        private int _vr_PositionY;
        private int _vr_Height;
        private int _vr_Width;
        private double _vr_ScaleFactor;

        private bool _ws_ShowZoomCenter;
        private int _ws_ZoomCenterX;
        private int _ws_ZoomCenterY;

        private Visibility _be_Visibility;

        private int _ws_PanRectWidth;
        private int _ws_PanRectHeight;
        private int _ws_PanRectOffsetY;
        private int _ws_PanRectOffsetX;

        private Size _ws_Container_Size;
        private Size _be_Container_Size;
        private Size _workspacePayload_Size;
        private Point _workspacePayload_Origin;
        private Size _workspaceBoundary_Size;

        private bool _activated;
        private string _parentName;

        private int _ws_PanX;
        private int _ws_PanY;

        //commands
        private RelayCommand<Size> resizeWsContainerCommand;
        private RelayCommand<Size> resizeBeContainerCommand;
        private RelayCommand<Size> resizeWorkspacePayloadCommand;
        private RelayCommand<string> panWorkspaceXCommand;
        private RelayCommand<string> panWorkspaceYCommand;
        private RelayCommand<ZOOM_DIRECTION> zoomWorkspaceCommand;

        public NavigationManager_VM() {
            _ws_PanX = 0;
            _ws_PanY = 0;

            _ws_ScaleFactor = 1;
            _ws_PreviousScaleFactor = _ws_ScaleFactor;

            // 20 is the workspace origin padding, the same value ResetWorkspace and PanWorkspace
            // use.
            _ws_OffsetX = 20;
            _ws_OffsetY = 20;

            _ws_CurrentOffsetX = _ws_OffsetX;
            _ws_CurrentOffsetY = _ws_OffsetY;

            _ws_PanRectHeight = 1;
            _ws_PanRectWidth = 1;

            _ws_PanRectOffsetX = 0;
            _ws_PanRectOffsetY = 0;

            _be_PositionX = 0;
            _be_PositionY = 0;
            _be_Width = 0;
            _be_Height = 0;
            _be_ContainerHeight = 1;
            _be_ContainerWidth = 1;

            _vr_PositionX = 0;
            _vr_PositionY = 0;
            _vr_Height = 0;
            _vr_Width = 0;
            _vr_ScaleFactor = 1;

            // Sizes start at 1, not 0, because updateNavigation and FitWorkspace divide by the
            // payload size. A zero would give infinite or NaN offsets and ratios.
            _ws_Container_Size.Width = 1;
            _ws_Container_Size.Height = 1;

            _be_Container_Size.Width = 1;
            _be_Container_Size.Height = 1;
            _be_ContainerHeight = 1;
            _be_ContainerWidth = 1;

            _be_ScaleFactor = 1;

            _workspacePayload_Size.Width = 1;
            _workspacePayload_Size.Height = 1;
            _workspacePayload_Origin.X = 0;
            _workspacePayload_Origin.Y = 0;

            _workspaceBoundary_Size.Width = 1;
            _workspaceBoundary_Size.Height = 1;

            _be_Visibility = Visibility.Collapsed;

            _ws_ZoomCenterX = 0;
            _ws_ZoomCenterY = 0;

            _ws_ShowZoomCenter = false;
            _parentName = "";
            _ws_ThumbPanIsEnabled = false;
        }

        #region Properties (Defaults)

        /// <summary>
        /// updateNavigation runs before this notification, so the WS_OffsetX/Y notifications go out
        /// first. To leave the zoom part unchanged, set _ws_PreviousScaleFactor to the new value
        /// before setting this.
        /// </summary>
        public double WS_ScaleFactor {
            get { return _ws_ScaleFactor; }
            set {
                _ws_ScaleFactor = value;
                updateNavigation();
                RaisePropertyChanged("WS_ScaleFactor");

                // update scaled grid units
                ProcessingUtil.UpdateScaledGridUnits(_ws_ScaleFactor);
            }
        }

        /// <summary>
        /// updateNavigation overwrites this on every call, so a value written through a binding
        /// lasts only until the next update. panLimit reads it as the current screen offset.
        /// </summary>
        public int WS_OffsetX {
            get { return _ws_OffsetX; }
            set {
                _ws_OffsetX = value;
                RaisePropertyChanged("WS_OffsetX");
            }
        }

        public int WS_OffsetY {
            get { return _ws_OffsetY; }
            set {
                _ws_OffsetY = value;
                RaisePropertyChanged("WS_OffsetY");
            }
        }

        public bool WS_ThumbPanIsEnabled {
            get { return _ws_ThumbPanIsEnabled; }
            set {
                _ws_ThumbPanIsEnabled = value;
                RaisePropertyChanged("WS_ThumbPanIsEnabled");
            }
        }

        public int BirdsEye_PositionX {
            get { return _be_PositionX; }
            set {
                _be_PositionX = value;
                RaisePropertyChanged("BirdsEye_PositionX");
            }
        }

        public int BirdsEye_PositionY {
            get { return _be_PositionY; }
            set {
                _be_PositionY = value;
                RaisePropertyChanged("BirdsEye_PositionY");
            }
        }

        public int BirdsEye_Width {
            get { return _be_Width; }
            set {
                _be_Width = value;
                RaisePropertyChanged("BirdsEye_Width");
            }
        }

        public int BirdsEye_Height {
            get { return _be_Height; }
            set {
                _be_Height = value;
                RaisePropertyChanged("BirdsEye_Height");
            }
        }

        public double BirdsEye_ScaleFactor {
            get { return _be_ScaleFactor; }
            set {
                _be_ScaleFactor = value;
                RaisePropertyChanged("BirdsEye_ScaleFactor");
            }
        }

        public int BE_ContainerWidth {
            get { return _be_ContainerWidth; }
            set {
                _be_ContainerWidth = value;
                RaisePropertyChanged("BE_ContainerWidth");
            }
        }

        public int BE_ContainerHeight {
            get { return _be_ContainerHeight; }
            set {
                _be_ContainerHeight = value;
                RaisePropertyChanged("BE_ContainerHeight");
            }
        }

        public int VR_PositionX {
            get { return _vr_PositionX; }
            set {
                _vr_PositionX = value;
                RaisePropertyChanged("VR_PositionX");
            }
        }

        public int VR_PositionY {
            get { return _vr_PositionY; }
            set {
                _vr_PositionY = value;
                RaisePropertyChanged("VR_PositionY");
            }
        }

        public int VR_Height {
            get { return _vr_Height; }
            set {
                _vr_Height = value;
                RaisePropertyChanged("VR_Height");
            }
        }

        public int VR_Width {
            get { return _vr_Width; }
            set {
                _vr_Width = value;
                RaisePropertyChanged("VR_Width");
            }
        }

        public double VR_ScaleFactor {
            get { return _vr_ScaleFactor; }
            set {
                _vr_ScaleFactor = value;
                RaisePropertyChanged("VR_ScaleFactor");
            }
        }

        public bool WS_ShowZoomCenter {
            get { return _ws_ShowZoomCenter; }
            set {
                _ws_ShowZoomCenter = value;
                RaisePropertyChanged("WS_ShowZoomCenter");
            }
        }

        public int WS_ZoomCenterX {
            get { return _ws_ZoomCenterX; }
            set {
                _ws_ZoomCenterX = value;
                RaisePropertyChanged("WS_ZoomCenterX");
            }
        }

        public int WS_ZoomCenterY {
            get { return _ws_ZoomCenterY; }
            set {
                _ws_ZoomCenterY = value;
                RaisePropertyChanged("WS_ZoomCenterY");
            }
        }

        public Visibility BE_Visibility {
            get { return _be_Visibility; }
            set {
                _be_Visibility = value;
                RaisePropertyChanged("BE_Visibility");
            }
        }

        public int WS_PanRectWidth {
            get { return _ws_PanRectWidth; }
            set {
                _ws_PanRectWidth = value;
                RaisePropertyChanged("WS_PanRectWidth");
            }
        }

        public int WS_PanRectHeight {
            get { return _ws_PanRectHeight; }
            set {
                _ws_PanRectHeight = value;
                RaisePropertyChanged("WS_PanRectHeight");
            }
        }

        public int WS_PanRectOffsetY {
            get { return _ws_PanRectOffsetY; }
            set {
                _ws_PanRectOffsetY = value;
                RaisePropertyChanged("WS_PanRectOffsetY");
            }
        }

        public int WS_PanRectOffsetX {
            get { return _ws_PanRectOffsetX; }
            set {
                _ws_PanRectOffsetX = value;
                RaisePropertyChanged("WS_PanRectOffsetX");
            }
        }

        public Size WS_ContainerSize {
            set {
                _ws_Container_Size = value;
                WS_ZoomCenterX = (int)(value.Width / 2);
                WS_ZoomCenterY = (int)(value.Height / 2);
                updateNavigation();
            }
            get { return _ws_Container_Size; }
        }

        public Size BE_ContainerSize {
            set {
                _be_Container_Size = value;
                // The rounded values are only for binding. The birds eye ratios use the unrounded
                // _be_Container_Size.
                BE_ContainerWidth = (int)(Math.Round(value.Width));
                BE_ContainerHeight = (int)(Math.Round(value.Height));
                updateNavigation();
            }
            get { return _be_Container_Size; }
        }

        //WorkspacePayloadSize is the size of the container for logical items, zoomed to the appropriate WS_ScaleFactor
        public Size WorkspacePayloadSize {
            get { return _workspacePayload_Size; }
            set {
                _workspacePayload_Size = value;
                updateNavigation();
            }
        }

        //WorkspacePayloadOrigin is the start point of the payload container, with top left of the surface canvas as the staring point
        //example: if the top left corner of the container is {50,50} then WorkspacePayloadOrigin should be {30,30}
        public Point WorkspacePayloadOrigin {
            get { return _workspacePayload_Origin; }
            set {
                // This setter does not call updateNavigation, so a new origin shows only after the
                // next update.
                _workspacePayload_Origin = value;
            }
        }

        //WorkspaceBoundarySize is the size of the padding, in real world units
        //boundary adds a constant of {80,80} to WorkspaceContainerSize, making the total size of the actual workspace payload
        //container size {120,120}
        public Size WorkspaceBoundarySize {
            get { return _workspaceBoundary_Size; }
            set {
                // This setter does not call updateNavigation, so the new size is used only by the
                // next pan or update.
                _workspaceBoundary_Size = value;
            }
        }

        //when the workspace navigation becomes the active focus
        //the birds eye view is shown; otherwise it is collapsed
        public bool Activated {
            get { return _activated; }
            set {
                _activated = value;
                if (value) {
                    BE_Visibility = Visibility.Visible;
                }
                else {
                    BE_Visibility = Visibility.Collapsed;
                }
            }
        }

        public string ParentName {
            get { return _parentName; }
            set {
                _parentName = value;
            }
        }

        //WS_PanX and WS_PanY are used to represent the current pan state in real world units
        private int WS_PanX {
            get { return _ws_PanX; }
            set {
                // Callers write WS_PanX += d, so value - _ws_PanX recovers d. Only the part of d
                // that panLimit allows is added, rounded to whole units. Callers run
                // updateNavigation afterwards.
                double newXValue = value - _ws_PanX;
                _ws_PanX += (int)Math.Round(panLimit(newXValue, WS_OffsetX, _workspaceBoundary_Size.Width, _ws_Container_Size.Width, _ws_ScaleFactor));
            }
        }

        private int WS_PanY {
            get { return _ws_PanY; }
            set {
                double newYValue = value - _ws_PanY;
                _ws_PanY += (int)Math.Round(panLimit(newYValue, WS_OffsetY, _workspaceBoundary_Size.Height, _ws_Container_Size.Height, _ws_ScaleFactor));
            }
        }

        #endregion

        #region Commands

        //configure bindings for size controls
        public ICommand ResizeWsContainerCommand {
            get {
                if (resizeWsContainerCommand == null) {
                    resizeWsContainerCommand = new RelayCommand<Size>(doResizeWsContainerCommand);
                }

                return resizeWsContainerCommand;
            }
        }

        private void doResizeWsContainerCommand(Size newSize) {
            WS_ContainerSize = newSize;
            updateNavigation();
        }

        public ICommand ResizeBeContainerCommand {
            get {
                if (resizeBeContainerCommand == null) {
                    resizeBeContainerCommand = new RelayCommand<Size>(doResizeBeContainerCommand);
                }

                return resizeBeContainerCommand;
            }
        }

        private void doResizeBeContainerCommand(Size newSize) {
            BE_ContainerSize = newSize;
            updateNavigation();
        }

        public ICommand ResizeWorkspacePayloadCommand {
            get {
                if (resizeWorkspacePayloadCommand == null) {
                    resizeWorkspacePayloadCommand = new RelayCommand<Size>(doResizeWorkspacePayloadCommand);
                }

                return resizeWorkspacePayloadCommand;
            }
        }

        private void doResizeWorkspacePayloadCommand(Size newSize) {
            WorkspacePayloadSize = newSize;
            updateNavigation();
        }

        //configure keyboard and scroll handling in X axis
        public ICommand PanWorkspaceXCommand {
            get {
                if (panWorkspaceXCommand == null) {
                    panWorkspaceXCommand = new RelayCommand<string>(doPanWorkspaceX);
                }

                return panWorkspaceXCommand;
            }
        }

        /// <summary>
        /// deltaX must be an integer string in real-world units. int.Parse throws on anything else,
        /// and the result is still clamped by panLimit.
        /// </summary>
        private void doPanWorkspaceX(string deltaX) {
            WS_PanX += int.Parse(deltaX);
            updateNavigation();
        }

        //configure keyboard and scroll handling in Y axis
        public ICommand PanWorkspaceYCommand {
            get {
                if (panWorkspaceYCommand == null) {
                    panWorkspaceYCommand = new RelayCommand<string>(doPanWorkspaceY);
                }

                return panWorkspaceYCommand;
            }
        }

        private void doPanWorkspaceY(string deltaY) {
            WS_PanY += int.Parse(deltaY);
            updateNavigation();
        }

        //configure zoom buttons
        public ICommand ZoomWorkspaceCommand {
            get {
                if (zoomWorkspaceCommand == null) {
                    zoomWorkspaceCommand = new RelayCommand<ZOOM_DIRECTION>(doZoomWorkspace);
                }

                return zoomWorkspaceCommand;
            }
        }

        private void doZoomWorkspace(ZOOM_DIRECTION zoomDirection) {
            zoomWorkspace(zoomDirection);
        }
        #endregion

        //zoom via mousewheel, +- keys calls this at the current setting of WS_ZoomCenterX and WS_ZoomCenterY
        public void ZoomAtPoint(Point center, ZOOM_DIRECTION zoomDirection) {
            // The point is in container coordinates. updateNavigation zooms around it, then moves
            // the zoom center back to the container middle.
            WS_ZoomCenterX = (int)center.X;
            WS_ZoomCenterY = (int)center.Y;

            zoomWorkspace(zoomDirection);
        }

        //set the workspace view to a scale factor of 1, centered on the container with initial padding
        public void ResetWorkspace() {
            // Fields are written directly, so nothing is recomputed until WS_ScaleFactor runs
            // updateNavigation once. With the previous scale already 1, the zoom part stays 20 -
            // origin, which puts the payload start at screen 20. Example: origin {30,30} gives
            // offset -10.
            _ws_PanX = 0;
            _ws_PanY = 0;

            _ws_ZoomCenterX = (int)(WS_ContainerSize.Width / 2);
            _ws_ZoomCenterY = (int)(WS_ContainerSize.Height / 2);

            _ws_CurrentOffsetX = 20 - (WorkspacePayloadOrigin.X);
            _ws_CurrentOffsetY = 20 - (WorkspacePayloadOrigin.Y);

            _ws_PreviousScaleFactor = 1;
            WS_ScaleFactor = 1;
        }

        //set the container to fit the entire workspace payload as the largest aspect ratio
        // subtract 40 for initial zoom padding
        public void FitWorkspace() {
            // Pan is cleared so the computed offset alone positions the payload.
            _ws_PanX = 0;
            _ws_PanY = 0;

            // 40 leaves 20 of padding on each side. Example: container 840x640 and payload 400x400
            // give 2.0 and 1.5, so 1.5 is used.
            double widthRatioFit = (WS_ContainerSize.Width - 40) / _workspacePayload_Size.Width;
            double heightRatioFit = (WS_ContainerSize.Height - 40) / _workspacePayload_Size.Height;

            double fitRatio = 1;

            //use the smallest ratio of {widthFit, heightFit} 
            fitRatio = widthRatioFit < heightRatioFit ? widthRatioFit : heightRatioFit;

            // This is the same 0.2 to 2.0 range that zoomWorkspace and ResizeVR keep.
            if (fitRatio > 2.0) {
                fitRatio = 2.0;
            }
            else if (fitRatio < 0.2) {
                fitRatio = 0.2;
            }

            // Setting the previous scale to the new one first makes updateNavigation keep this
            // offset unchanged. The payload ends up centered: with the example above it spans 120
            // to 720 across and 20 to 620 down.
            _ws_PreviousScaleFactor = fitRatio;
            _ws_CurrentOffsetX = (WS_ContainerSize.Width - (_workspacePayload_Size.Width * fitRatio)) / 2 - (WorkspacePayloadOrigin.X * fitRatio);
            _ws_CurrentOffsetY = (WS_ContainerSize.Height - (_workspacePayload_Size.Height * fitRatio)) / 2 - (WorkspacePayloadOrigin.Y * fitRatio);

            WS_ScaleFactor = fitRatio;
        }

        //used with ScalableResizer-- Birds Eye View window will zoom while remaining stationary.
        public void ResizeVR(Point resizeDelta) {
            // Dragging the resizer by resizeDelta.X changes the scale by deltaWidth / _vr_Width,
            // so VR_Width must not be 0. Example: scale 1, VR_Width 80, birds eye scale 0.1 and
            // delta 40 give deltaWidth 4, ratio 0.05 and new scale 0.95.
            Point zoomCenter = new Point(0, 0);
            double deltaWidth = resizeDelta.X * _be_ScaleFactor;
            double ratio = ((_vr_Width + deltaWidth) / _vr_Width) - 1;
            double newRatio = _ws_ScaleFactor - ratio;
            if (newRatio > 2.0) {
                newRatio = 2.0;
            }
            else if (newRatio < 0.2) {
                newRatio = 0.2;
            }

            //top left corner
            _ws_ZoomCenterX = (int)Math.Round(zoomCenter.X);
            _ws_ZoomCenterY = (int)Math.Round(zoomCenter.Y);

            WS_ScaleFactor = newRatio;
        }

        //Pan Visible Range window when scrollbar is utilized
        public void PanVR(Point panDelta) {
            // Birds eye deltas become real-world units by dividing by its scale. They are negated
            // because moving the visible range right moves the workspace left. Example: birds eye
            // scale 0.1 and delta 5 give a pan of -50.
            WS_PanX += (int)Math.Round(-panDelta.X / _be_ScaleFactor);
            WS_PanY += (int)Math.Round(-panDelta.Y / _be_ScaleFactor);
            updateNavigation();
        }

        //Pan Workspace using item dragging
        public void PanWS(Point panDelta) {
            // Drag deltas are added as real-world units without dividing by the zoom.
            WS_PanX += (int)Math.Round(panDelta.X);
            WS_PanY += (int)Math.Round(panDelta.Y);
            updateNavigation();
        }

        //Sets Workspace pan to an Absolute reference relative to the Center at the provided position
        public void PanWS_Absolute(Point position) {
            // Pan is cleared and the zoom part is set so that position * scale lands at the
            // container middle. This offset does not go through panLimit.
            _ws_PanX = _ws_PanY = 0;
            _ws_CurrentOffsetX = (int)Math.Round((WS_ContainerSize.Width / 2) - (position.X * WS_ScaleFactor));
            _ws_CurrentOffsetY = (int)Math.Round((WS_ContainerSize.Height / 2) - (position.Y * WS_ScaleFactor));
            updateNavigation();
        }

        //center view on position of the item selected on Birds Eye View; pan delta corresponds to the center of the VR to the provides position
        public void CenterOnBEPosition(Point position) {
            // position is in birds eye coordinates, the same space as VR_PositionX/Y. The delta
            // runs from the visible range center to that point.
            Point panDelta = new Point((position.X - (_vr_PositionX + (_vr_Width / 2.0))), (position.Y - (_vr_PositionY + (_vr_Height / 2.0))));
            PanVR(panDelta);
        }

        public void PanWorkspace(MOVE_DIRECTION moveDirection, MOVE_TYPE moveType) {
            // HOME and END clear the pan and set offsets directly, without panLimit. HOME puts the
            // payload top at screen 20, END puts its bottom at the container bottom. EAST aligns
            // the right edge with the container right, and any other direction puts the left edge
            // at 20.
            if (moveType == MOVE_TYPE.HOME || moveType == MOVE_TYPE.END) {
                _ws_PanX = 0;
                _ws_PanY = 0;

                if (moveType == MOVE_TYPE.HOME) {
                    _ws_CurrentOffsetY = 20 - WorkspacePayloadOrigin.Y * WS_ScaleFactor;
                }
                else {
                    _ws_CurrentOffsetY = (int)(Math.Round(WS_ContainerSize.Height - (WorkspacePayloadSize.Height + WorkspacePayloadOrigin.Y) * WS_ScaleFactor));
                }
                if (moveDirection == MOVE_DIRECTION.EAST) {
                    _ws_CurrentOffsetX = (int)(Math.Round(WS_ContainerSize.Width - (WorkspacePayloadSize.Width + WorkspacePayloadOrigin.X) * WS_ScaleFactor));
                }
                else {
                    _ws_CurrentOffsetX = 20 - WorkspacePayloadOrigin.X * WS_ScaleFactor;
                }

                updateNavigation();
                return;
            }

            // Deltas are negative real-world units: LINE moves 10, PAGE one container's worth at
            // the current zoom (800 / 2 = 400). NORTH and WEST subtract, so they pan the opposite
            // way. Any other move type leaves both deltas at 0, so only the panLimit clamp runs.
            int pageDeltaX = 0, pageDeltaY = 0;

            switch (moveType) {
                case MOVE_TYPE.LINE:
                    pageDeltaX = pageDeltaY = -10;
                    break;
                case MOVE_TYPE.PAGE:
                    pageDeltaX = -(int)(Math.Round(WS_ContainerSize.Width / WS_ScaleFactor));
                    pageDeltaY = -(int)(Math.Round(WS_ContainerSize.Height / WS_ScaleFactor));
                    break;
            }

            switch (moveDirection) {
                case MOVE_DIRECTION.NORTH:
                    WS_PanY -= pageDeltaY;
                    break;
                case MOVE_DIRECTION.SOUTH:
                    WS_PanY += pageDeltaY;
                    break;
                case MOVE_DIRECTION.EAST:
                    WS_PanX += pageDeltaX;
                    break;
                case MOVE_DIRECTION.WEST:
                    WS_PanX -= pageDeltaX;
                    break;
            }

            updateNavigation();
        }

        //updates the model, behind-the-scenes with the current Workspace Navigation state
        private void updateNavigation() {
            // This keeps the world point under the zoom center fixed. Example: center 400,
            // previous scale 1, new scale 1.2 and zoom offset 20 give (400 * -0.2 + 20 * 1.2) / 1
            // = -56, and world point 380 stays at screen 400. _ws_PreviousScaleFactor must not be
            // 0.
            double zoomOffsetX = (WS_ZoomCenterX * (_ws_PreviousScaleFactor - WS_ScaleFactor) + _ws_CurrentOffsetX * WS_ScaleFactor) / _ws_PreviousScaleFactor;
            double zoomOffsetY = (WS_ZoomCenterY * (_ws_PreviousScaleFactor - WS_ScaleFactor) + _ws_CurrentOffsetY * WS_ScaleFactor) / _ws_PreviousScaleFactor;

            Point newOffset = new Point(WS_PanX * WS_ScaleFactor + zoomOffsetX, WS_PanY * WS_ScaleFactor + zoomOffsetY);

            WS_OffsetX = (int)Math.Round(newOffset.X);
            WS_OffsetY = (int)Math.Round(newOffset.Y);

            // The pan rectangle is twice the larger of the boundary and the container seen at the
            // minimum zoom 0.2, centered on 0. Example: an 800 wide container gives 8000 with
            // offset -4000.
            WS_PanRectWidth = (int)Math.Round(Math.Max(WorkspaceBoundarySize.Width, WS_ContainerSize.Width / 0.2) * 2);
            WS_PanRectHeight = (int)Math.Round(Math.Max(WorkspaceBoundarySize.Height, WS_ContainerSize.Height / 0.2) * 2);
            WS_PanRectOffsetX = -WS_PanRectWidth / 2;
            WS_PanRectOffsetY = -WS_PanRectHeight / 2;

            // These are stored only after the offsets are computed, so the next call zooms from
            // this state.
            _ws_PreviousScaleFactor = WS_ScaleFactor;
            _ws_CurrentOffsetX = zoomOffsetX;
            _ws_CurrentOffsetY = zoomOffsetY;

            // The smaller ratio fits the whole payload and centers it on the other axis. Example:
            // view 200x100 and payload 1000x1000 give 0.2 and 0.1, so 0.1 is used, leaving 50 on
            // each side across.
            double beRatioX = _be_Container_Size.Width / _workspacePayload_Size.Width;
            double beRatioY = _be_Container_Size.Height / _workspacePayload_Size.Height;

            //BE workspace viewport is in turn affected by WS_Pan, WS_Zoom, and the above ratios
            if (beRatioX < beRatioY) {

                BirdsEye_ScaleFactor = beRatioX;

                BirdsEye_PositionX = (int)(-(_workspacePayload_Origin.X * BirdsEye_ScaleFactor));
                BirdsEye_PositionY = (int)((_be_Container_Size.Height - (_workspacePayload_Size.Height * BirdsEye_ScaleFactor)) / 2 - (_workspacePayload_Origin.Y * BirdsEye_ScaleFactor));
            }
            else {
                BirdsEye_ScaleFactor = beRatioY;

                BirdsEye_PositionX = (int)((_be_Container_Size.Width - (_workspacePayload_Size.Width * BirdsEye_ScaleFactor)) / 2 - (_workspacePayload_Origin.X * BirdsEye_ScaleFactor));
                BirdsEye_PositionY = (int)(-(_workspacePayload_Origin.Y * BirdsEye_ScaleFactor));
            }

            BirdsEye_Width = (int)_workspacePayload_Size.Width;
            BirdsEye_Height = (int)_workspacePayload_Size.Height;

            // The visible range is the container in real-world units (size / scale) times the
            // birds eye scale. Example: container 800, scale 2 and birds eye scale 0.1 give width
            // 40.
            VR_ScaleFactor = (1 / WS_ScaleFactor) * BirdsEye_ScaleFactor;
            VR_Width = (int)(Math.Round(_ws_Container_Size.Width * VR_ScaleFactor));
            VR_Height = (int)(Math.Round(_ws_Container_Size.Height * VR_ScaleFactor));

            // -newOffset / scale is the real-world point at the view's top left, converted here to
            // birds eye coordinates.
            VR_PositionX = (int)Math.Round(-newOffset.X * VR_ScaleFactor + BirdsEye_PositionX);
            VR_PositionY = (int)Math.Round(-newOffset.Y * VR_ScaleFactor + BirdsEye_PositionY);

            //reset zoomcenter to center of visible workspace unless zoom is specified
            WS_ZoomCenterX = (int)(_ws_Container_Size.Width / 2);
            WS_ZoomCenterY = (int)(_ws_Container_Size.Height / 2);
        }

        //called when Zoom button is pressed
        private void zoomWorkspace(ZOOM_DIRECTION zoomDirection) {
            double delta = 0.2;
            if (zoomDirection == ZOOM_DIRECTION.OUT) {
                delta = delta * -1;
            }

            double roundedScaleFactor = Math.Round(WS_ScaleFactor, 2);
            double epsilon = 0.05;
            double remainder = 0;

            // This snaps the scale to a 0.2 step, then moves one step. The loop runs at least once
            // and stops at the first multiple of 0.2 no more than 0.15 below the rounded scale.
            // Example: 1.07 snaps to 1.0 and zooms in to 1.2, while 1.17 snaps to 1.2 and zooms in
            // to 1.4.
            do {
                remainder += 0.2;
            } while ((roundedScaleFactor - remainder) > (0.2 - epsilon));
            remainder += delta;

            if (remainder > 2.0) {
                remainder = 2.0;
            }
            else if (remainder < 0.2) {
                remainder = 0.2;
            }
            // Rounding to one decimal removes the drift from adding 0.2 repeatedly.
            remainder = Math.Round(remainder, 1);

            WS_ScaleFactor = remainder;
        }

        //used in panning to limit the workspace window from exceeding the payload bounds
        private double panLimit(double pan, double offset, double boundarySize, double containerSize, double scaleFactor) {
            // pan is a delta in real-world units, and the result is the allowed delta. MIN puts
            // the workspace's near edge at screen 0, and MAX puts the far edge of the boundary at
            // the container edge.
            double MIN = -offset / scaleFactor;
            double MAX = (containerSize - offset) / scaleFactor - boundarySize;

            double returnVal = pan;

            // A scaled boundary larger than the container must keep covering the whole view, so
            // even a zero delta at offset 20 snaps to offset 0. Otherwise the boundary stays
            // inside the container. Example: container 800, boundary 1000, scale 1 and offset 20
            // give MIN -20 and MAX -220, so offsets stay between -200 and 0.
            if (boundarySize * scaleFactor > containerSize) {
                if (pan > MIN) {
                    returnVal = MIN;
                }
                else if (pan < MAX) {
                    returnVal = MAX;
                }
            }
            else {
                if (pan < MIN) {
                    returnVal = MIN;
                }
                else if (pan > MAX) {
                    returnVal = MAX;
                }
            }

            return returnVal;
        }
    }
}
