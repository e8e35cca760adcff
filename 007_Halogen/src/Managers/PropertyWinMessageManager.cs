/*
 * Opens, reuses, places and closes the application's property windows in response to named
 * messages on a messenger. The constructor restores the last remembered window position from user
 * preferences and registers one handler per message name. Each "show" handler passes a window kind
 * and the payload's DataContext to showPropertyWindow. That method either reshows the window whose
 * view model matches or builds a new one through createWindow and positions it. Every window is
 * found again only through the main window's OwnedWindows collection, and the two
 * _lastNewPropertyWindow fields carry the position for the next window across show, move, pin and
 * close events until Cleanup writes them back.
 */
namespace Elsalix.Rooster.View.Managers
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Windows;

    using Elsalix.Rooster.View.Windows.Property;
    using Elsalix.Rooster.View.Windows.Property.Framework;
    using Elsalix.Rooster.View.Windows.Property.Hardware;
    using Elsalix.Rooster.View.Windows.Property.Processing.DSP;
    using Elsalix.Rooster.View.Windows.Property.Processing.Presets;
    using Elsalix.Rooster.View.Windows.Property.Processing.Linking;
    using Elsalix.Rooster.View.Windows.Property.Processing.General;
    using Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl;
    using Elsalix.Rooster.ViewModel;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.Rooster.ViewModel.Messaging;
    using Elsalix.Rooster.ViewModel.Windows.Property;
    using Elsalix.Rooster.ViewModel.Windows.Property.Framework;
    using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.General;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
    using Elsalix.VelveTia.Utilities;
    using Elsalix.BridaNix.Controls;

    #endregion Using Directives

    /// <summary>
    /// Holds no window list of its own. OwnedWindows of Application.Current.MainWindow is the only
    /// registry, so any code here assumes the main window exists and that every property window has
    /// it as Owner.
    /// </summary>
    public class PropertyWinMessageManager
    {
        #region Private Members

        /// <summary>
        /// Gap kept between a window pulled back onto the screen and the edge of the working area
        /// in verifyWindowIsOnScreen.
        /// </summary>
        private const int _edgeOffset = 5;
        private const int _tileOffset = 32;
        /// <summary>
        /// The value -1 is what determineWindowLocation tests to mean "no position known yet". The
        /// constructor overwrites both fields from user preferences, so that case arises only when
        /// the stored values are themselves -1.
        /// </summary>
        private double _lastNewPropertyWindowTop = -1;
        private double _lastNewPropertyWindowLeft = -1;

        /// <summary>
        /// Selects both the window class built in createWindow and the title strings chosen in
        /// setWindowTitle. Numbering starts at 1, and no code here depends on the numeric values.
        /// </summary>
        private enum PROPERTY_WINDOW_TYPE
        {
            Framework_Notes = 1,
            Framework_ConfigSettings,
            Framework_AppSettings,
            Hardware_GenerateLabels,
            Hardware_Device,
            Processing_Block,
            Processing_Hardware_Control,
            Processing_Presets_All,
            Processing_Preset,
            Processing_Preset_Refs,
            Processing_Links_All,
            Processing_Link_Bool,
            Processing_Link_Command,
            Processing_Link_Level,
            Processing_Link_Selector,
            Processing_Link_Create,
            Processing_Link_Refs,
            Processing_PagingManager,
            Processing_Resources,
            Processing_Meters,
            Processing_RulesCheck
        }

        #region showPropertyWindow

        /// <summary>
        /// Displays a newly generated or existing property window for
        /// the corresponding property type and model.
        /// </summary>
        /// <param name="propertyType">
        /// PROPERTY_WINDOW_TYPE of window to show
        /// </param>
        /// <param name="basePropertyVM">
        /// BaseProperty_VM
        /// </param>
        private void showPropertyWindow(PROPERTY_WINDOW_TYPE propertyType, BaseProperty_VM basePropertyVM)
        {
            // The handlers pass payload.DataContext through an "as" cast, so a context of any
            // other type arrives here as null and the request is dropped.
            if (basePropertyVM == null)
            {
                return;
            }

            // Runs before the lookup so that an already open window also gets refreshed title and
            // details. Its caption is bound one-way to PropertyWindowTitle, so the new text shows
            // up there as well.
            setWindowTitle(propertyType, basePropertyVM);

            // Matching goes through BaseProperty_VM.IsMatch, so a second request for an equivalent
            // model brings back the existing window, hidden or not, instead of opening a
            // duplicate.
            PropertyWindow window = findWindow(basePropertyVM);

            if (window == null)
            {
                // Must create a new PropertyWindow
                window = createWindow(propertyType, basePropertyVM);

                // createWindow yields null for kinds or subtypes it has no class for; in that case
                // nothing is shown and no handlers are attached.
                if (window != null)
                {
                    // One-way binding lets later changes to PropertyWindowTitle on the view model
                    // update the caption without touching the window again.
                    window.SetBinding(
                        Window.TitleProperty,
                        new System.Windows.Data.Binding()
                        {
                            Source = basePropertyVM,
                            Path = new PropertyPath("PropertyWindowTitle"),
                            Mode = System.Windows.Data.BindingMode.OneWay
                        });

                    // Since VW_... windows are not set owners, must do it explicitly
                    window.Owner = Application.Current.MainWindow;

                    // Subscribed before any IsPinned assignment below, so pin changes made while
                    // this window is being placed already reach
                    // propertyWindow_OnIsPinnedValueChanged.
                    window.OnIsPinnedValueChanged += new PropertyWindow.IsPinnedValueChangedHandler(propertyWindow_OnIsPinnedValueChanged);

                    // New PropertyWindow - determine how it will behave depending
                    // on currently active PropertyWindows

                    PropertyWindow activeFirstWindow = null;
                    // The new window is already owned by the main window but not yet shown.
                    // findFirstWindow and findPinnedWindow only count visible windows, so the new
                    // window never finds itself here.
                    PropertyWindow pinnedWindow = null;

                    if ((activeFirstWindow = this.findFirstWindow()) == null)
                    {
                        //
                        // #1 Is this new PropertyWindow the ONLY window?
                        // Behavior --
                        //   1: 1st & unpinned
                        //

                        //show the new window unpinned - Rooster 1 # 7046 - Inappropriate behavior when pinning user window
                        window.IsPinnable = true;
                        // Sole visible window: shown unpinned but pinnable, with its position
                        // taken from the remembered fields.
                        window.IsPinned = false;
                        // Passing true runs determineWindowLocation before showing and
                        // findTiledLocation after showing.
                        showPropertyWindow(window, true);
                    }
                    else if ((pinnedWindow = this.findPinnedWindow()) != null)
                    {
                        //
                        // #3 Is this PropertyWindow opening while another PropertyWindow
                        // is PINNED
                        // Behavior --
                        //   3: Ex window from #2 & pinned
                        //   3: Position immediately overlapping previous PINNED PropertyWindow
                        //   3: Pinned

                        // Place at showing window exactly on TOP of the pinned window
                        window.Top = pinnedWindow.Top;
                        // The pinned window exists to be replaced. The new window takes its exact
                        // top-left corner and, below, its pinned state.
                        window.Left = pinnedWindow.Left;

                        // Since the window will physically be replacing the pinned version, act as if user activates the new window and pins it
                        window.IsPinnable = true;
                        // The new window inherits the pin, so the slot the user pinned keeps
                        // holding the most recently requested window.
                        window.IsPinned = true;

                        // Do not need to determine location since it is determined above to match the pinned window exactly
                        showPropertyWindow(window, false);

                        //close the pinned window

                        // Since closing the pinned window, remove event handlers
                        pinnedWindow.LocationChanged -= new EventHandler(propertyWindow_LocationChanged);
                        // The handlers are removed before Close so that propertyWindow_Closing
                        // does not run for a window being replaced. That handler would otherwise
                        // move focus and possibly overwrite the remembered position. A fresh
                        // delegate removes the old one because delegates compare equal by target
                        // and method.
                        pinnedWindow.Closing -= new CancelEventHandler(propertyWindow_Closing);
                        // Without this removal, activation events during teardown would still call
                        // ModeChanging on the closing window.
                        pinnedWindow.Activated -= new EventHandler(propertyWindow_Activated);
                        // Closed only after the replacement is on screen, so the spot is never
                        // left empty.
                        pinnedWindow.Close();

                        // Do this since the window is not being closed by the user so will not go through the propertyWindow_Closing function
                        this.doWindowClosingCleanup(pinnedWindow);
                    }
                    else
                    {
                        // Rooster 1 # 10960 - When launching a user window use last PropertyWindow position and not some center position

                        window.IsPinnable = true;
                        // Other windows are visible but none is pinned. determineWindowLocation
                        // then offsets from the last position, and findTiledLocation keeps the
                        // window off any exact overlap.
                        window.IsPinned = false;
                        showPropertyWindow(window, true);
                    }

                    // The count is raised here and lowered in doWindowClosingCleanup. A window is
                    // counted once per creation, so reshowing an existing preset window does not
                    // change it.
                    if (window is AllPresetsWindow || window is PresetWindow)
                    {
                        VMLocator.MainStatic.IncrementOpenPresetWindowCount();
                    }

                    // window is now on screen

                    window.LocationChanged += new EventHandler(propertyWindow_LocationChanged);
                    // These are attached only after placement, so the moves made by
                    // findTiledLocation during showPropertyWindow do not pass through
                    // propertyWindow_LocationChanged; findTiledLocation records its own result.
                    window.Closing += new CancelEventHandler(propertyWindow_Closing);
                    window.Activated += new EventHandler(propertyWindow_Activated);
                }
            }
            else
            {
                // An existing window keeps its own Top/Left and is only pulled back inside the
                // working area. Its size is already known from earlier layout, so the bottom and
                // right checks apply.
                verifyWindowIsOnScreen(window);

                // Show on a hidden window makes it visible again; on a visible one it has no
                // visible effect beyond the calls that follow.
                window.Show();

                window.Focus(); // Rooster 1 # 7060 - When showing or activating a user window the look makes it seem like it is the active window (which can take inputs) when in fact the main frmPropertyWindow has the focus and will respond to key strokes

                // Sets the mode to Active, the same mode that propertyWindow_Activated,
                // ShowAllPropertyWindowsByOwner and ReactivateMetersForAllPropertyWindows apply.
                window.ModeChanging(WINDOW_MODE.Active);
            }
        }

        /// <summary>
        /// Returns the first visible PropertyWindow in OwnedWindows order, or null when none is
        /// visible. Its only caller uses it as a test for whether any property window is visible.
        /// </summary>
        private PropertyWindow findFirstWindow()
        {
            PropertyWindow firstWindow = null;
            PropertyWindow window;

            //
            // Iterate all active PropertyWindows
            //  Note the first visible window
            //

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                // Owned windows of other types give null here and are skipped.
                window = ownedWindow as PropertyWindow;

                if (
                    window != null
                    && window.IsVisible)
                {
                    firstWindow = window;
                    break;
                }
            }

            return firstWindow;
        }

        /// <summary>
        /// Returns the first visible PropertyWindow whose IsPinned is true, or null. Hidden pinned
        /// windows are ignored, so a new window opens normally while the pinned one is hidden.
        /// </summary>
        private PropertyWindow findPinnedWindow()
        {
            PropertyWindow pinnedWindow = null;
            PropertyWindow window;

            //
            // Iterate all active PropertyWindows
            //  Note if there is a PINNED window
            //

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                window = ownedWindow as PropertyWindow;

                if (
                    window != null
                    && window.IsVisible
                    && window.IsPinned)
                {
                    pinnedWindow = window;
                    break;
                }
            }

            return pinnedWindow;
        }

        /// <summary>
        /// Returns the first owned PropertyWindow whose DataContext matches by IsMatch, visible or
        /// not. basePropertyVM is dereferenced, so callers must pass a non-null model.
        /// </summary>
        private PropertyWindow findWindow(BaseProperty_VM basePropertyVM)
        {
            PropertyWindow windowFound = null;

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                // Windows whose DataContext is not a BaseProperty_VM cannot be matched and are
                // never reused.
                if (ownedWindow is PropertyWindow
                    && ownedWindow.DataContext is BaseProperty_VM
                    && basePropertyVM.IsMatch(ownedWindow.DataContext as BaseProperty_VM))
                {
                    windowFound = ownedWindow as PropertyWindow;
                    break;
                }
            }

            return windowFound;
        }

        /// <summary>
        /// Cascades a window that sits exactly on another one. Example: if another window is at Top
        /// 100, Left 500, the new window moves to Top 132, Left 468. It is then checked against all
        /// windows again through the recursive call, until no window shares its exact top-left
        /// corner.
        /// </summary>
        private void findTiledLocation(PropertyWindow propertyWindow)
        {
            PropertyWindow window;

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                window = ownedWindow as PropertyWindow;

                // The title comparison is what excludes the window itself. A different window that
                // has the same title and position is also skipped and left overlapping.
                if (window != null
                    && window.Title != propertyWindow.Title
                    && window.Top == propertyWindow.Top
                    && window.Left == propertyWindow.Left)
                {
                    // Docked window is exactly on top of another PropertyWindow
                    propertyWindow.Top = propertyWindow.Top + 32;
                    propertyWindow.Left = propertyWindow.Left - 32;

                    // Clamping inside the recursion lets a cascade that runs off the bottom or
                    // right edge restart from the working area before the next overlap check.
                    verifyWindowIsOnScreen(propertyWindow);

                    findTiledLocation(propertyWindow);

                    // Stored after the recursion returns, so both fields end up with the final
                    // cascaded position. The next window then starts from there.
                    _lastNewPropertyWindowTop = propertyWindow.Top;
                    _lastNewPropertyWindowLeft = propertyWindow.Left;

                    break;
                }
            }
        }

        /// <summary>
        /// Decides where a not-yet-shown window will appear. Example: if the remembered position is
        /// Top 200, Left 600 and another property window is visible, the window goes to Top 232,
        /// Left 568. If none is visible, it reopens exactly at 200, 600.
        /// </summary>
        private void determineWindowLocation(PropertyWindow propertyWindow)
        {
            // Only the top field is tested; the pair is always written together in this class.
            if (_lastNewPropertyWindowTop == -1)
            {
                // First time this function has determined the location, set
                // next to center on parent window (MainWindow)
                // Note: parent window is specified by: window.Owner = Application.Current.MainWindow;
                propertyWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                // Manual is required for the Top and Left set below to be honored when the window
                // is first shown.
                propertyWindow.WindowStartupLocation = WindowStartupLocation.Manual;

                // The window being placed is not yet visible, so it does not count as "other".
                if (this.isOtherPropertyWindowOpen())
                {
                    // Down 32 and left 32 gives a diagonal cascade toward the lower left, matching
                    // the step used in findTiledLocation.
                    propertyWindow.Top = _lastNewPropertyWindowTop + 32;
                    propertyWindow.Left = _lastNewPropertyWindowLeft - 32;
                }
                else
                {
                    propertyWindow.Top = _lastNewPropertyWindowTop;
                    propertyWindow.Left = _lastNewPropertyWindowLeft;
                }
            }
        }

        /// <summary>
        /// True when any owned PropertyWindow is visible. Hidden windows do not count.
        /// </summary>
        private bool isOtherPropertyWindowOpen()
        {
            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                if (ownedWindow.IsVisible)
                {
                    if (ownedWindow is PropertyWindow)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps a window inside the working area of the screen that holds its top-left corner, and
        /// updates the remembered position to match. Example for the right-edge case: with r.Right
        /// 1920, ActualWidth 400 and Left 1700, 1700 + 400 exceeds 1920, so Left becomes 1920 - 400
        /// - 5 = 1515.
        /// </summary>
        private void verifyWindowIsOnScreen(PropertyWindow propertyWindow)
        {
            // The screen is chosen by the window's current top-left point, so a window lying
            // across two monitors is checked against the one holding that corner.
            System.Drawing.Rectangle r = getScreenWorkingArea(propertyWindow);

            if (propertyWindow.Top < r.Top)
            {
                propertyWindow.Top = r.Top + _edgeOffset;
                _lastNewPropertyWindowTop = propertyWindow.Top;
            }
            else if (propertyWindow.Top + propertyWindow.ActualHeight > r.Bottom)
            {
                // A window running past the bottom is sent back to the top edge rather than moved
                // up just enough. This is what restarts a cascade in findTiledLocation.
                propertyWindow.Top = r.Top + _edgeOffset;
                _lastNewPropertyWindowTop = r.Top + _edgeOffset;
            }

            // ActualWidth and ActualHeight are 0 in WPF before a window's first layout. For a
            // window not yet shown, the bottom and right checks therefore reduce to testing its
            // corner alone.
            if (propertyWindow.Left < r.Left)
            {
                propertyWindow.Left = r.Right - propertyWindow.ActualWidth - _edgeOffset;
                _lastNewPropertyWindowLeft = r.Right - _edgeOffset;
            }
            else if (propertyWindow.Left + propertyWindow.ActualWidth > r.Right)
            {
                propertyWindow.Left = r.Right - propertyWindow.ActualWidth - _edgeOffset;
                _lastNewPropertyWindowLeft = propertyWindow.Left;
            }
        }

        /// <summary>
        /// The order of steps matters. Placement is decided before Show so WindowStartupLocation
        /// and Top/Left take effect on first display. Tiling runs after Show because a CenterOwner
        /// window only has real Top/Left once shown.
        /// </summary>
        private void showPropertyWindow(PropertyWindow propertyWindow, bool determineLocation)
        {
            if (determineLocation)
            {
                // Determine a new window location based on
                // existing windows that are active
                determineWindowLocation(propertyWindow);
            }

            // The busy indicator belongs to the main window, so the call is marshalled to the UI
            // thread when needed. StartBusy and StopBusy bracket the Show call as a pair.
            WPFThreadingHelper.InvokeIfRequired((Action)(() =>
            {
                ((MainWindow)Application.Current.MainWindow).IsBusyManager.StartBusy();
            }));

            propertyWindow.Show();
            // Show returns before ModeChanging runs, so the window is already visible when it
            // becomes Active.
            propertyWindow.ModeChanging(WINDOW_MODE.Active);

            WPFThreadingHelper.InvokeIfRequired((Action)(() =>
            {
                ((MainWindow)Application.Current.MainWindow).IsBusyManager.StopBusy();
            }));

            if (determineLocation)
            {
                // Determine a new window location based on
                // existing windows that are active
                findTiledLocation(propertyWindow);
            }

            // Runs after findTiledLocation, so for a centered window the recorded values include
            // any cascade shift applied on top of the centering.
            if (propertyWindow.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                // When the window uses CenterOwner and is minimized then restored, the
                // window's last location on the screen will be the center of
                // the owner window
                _lastNewPropertyWindowTop = propertyWindow.Top;
                _lastNewPropertyWindowLeft = propertyWindow.Left;
            }
        }

        /// <summary>
        /// Screen.GetWorkingArea returns the working area of the monitor containing, or nearest to,
        /// the given point, excluding areas such as the taskbar. The casts drop any fractional part
        /// of the WPF coordinates.
        /// </summary>
        private System.Drawing.Rectangle getScreenWorkingArea(PropertyWindow propertyWindow)
        {
            System.Drawing.Point p = new System.Drawing.Point(
                (int)(propertyWindow.Left),
                (int)(propertyWindow.Top));

            return System.Windows.Forms.Screen.GetWorkingArea(p);
        }

        #endregion showPropertyWindow

        #region Window Events

        /// <summary>
        /// Attached only to PropertyWindows in showPropertyWindow. After the user drags a window,
        /// the next new window opens relative to where that window was left.
        /// </summary>
        private void propertyWindow_LocationChanged(object sender, EventArgs e)
        {
            PropertyWindow window = sender as PropertyWindow;

            _lastNewPropertyWindowTop = window.Top;
            _lastNewPropertyWindowLeft = window.Left;
        }

        /// <summary>
        /// Keeps at most one window pinnable while a pin is active. Pinning records the pinned
        /// window's position and turns off IsPinnable on every other owned PropertyWindow.
        /// Unpinning makes every owned PropertyWindow pinnable again, hidden ones included.
        /// </summary>
        private void propertyWindow_OnIsPinnedValueChanged(PropertyWindow propertyWindow, bool isPinned)
        {
            if (isPinned)
            {
                // The recorded position is where a later window opens when nothing else is
                // visible, which is the pinned window's spot.
                _lastNewPropertyWindowTop = propertyWindow.Top;
                _lastNewPropertyWindowLeft = propertyWindow.Left;
            }

            //
            // Iterate all active PropertyWindows
            //  Turn off IsPinnable for all but newPropertyWindow
            //

            PropertyWindow window;

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                window = ownedWindow as PropertyWindow;

                if (window != null)
                {
                    if (isPinned)
                    {
                        if (window != propertyWindow)
                        {
                            window.IsPinnable = false;
                        }
                    }
                    else
                    {
                        window.IsPinnable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shared teardown for both ways a window goes away: the user closing it through
        /// propertyWindow_Closing, and replacement of a pinned window in showPropertyWindow. A null
        /// window returns at once, since callers pass the result of an "as" cast.
        /// </summary>
        private void doWindowClosingCleanup(PropertyWindow windowClosing)
        {
            if (windowClosing == null)
            {
                return;
            }

            if (windowClosing is AllPresetsWindow || windowClosing is PresetWindow)
            {
                // Mirrors the increment in showPropertyWindow for the same two window types,
                // keeping the open preset window count balanced.
                VMLocator.MainStatic.DecrementOpenPresetWindowCount();
            }

            windowClosing.ModeChanging(WINDOW_MODE.Closing);

            // Detached so that a closed window no longer triggers the pin logic for the remaining
            // windows.
            windowClosing.OnIsPinnedValueChanged -= new PropertyWindow.IsPinnedValueChangedHandler(propertyWindow_OnIsPinnedValueChanged);
        }

        /// <summary>
        /// When a window closes, focus moves to the most recently added visible property window
        /// other than the closing one. If the closing window was pinned, every property window
        /// becomes pinnable again. If no other window is visible, the main window gets focus and
        /// the closing window's position is kept for the next window.
        /// </summary>
        private void propertyWindow_Closing(object sender, CancelEventArgs e)
        {
            // Stays true only when the loop below finds no other visible property window.
            bool activateMainWindow = true;
            PropertyWindow closingWindow = sender as PropertyWindow;
            PropertyWindow window = null;

            doWindowClosingCleanup(closingWindow);

            // Iterate backwards on the window list so that most recent window is found

            int ownedWindowsCount = Application.Current.MainWindow.OwnedWindows.Count;

            // Walks from the end of OwnedWindows so the most recently added window wins. The
            // closing window is still in the collection during Closing, and the title test skips
            // it.
            for (int i = ownedWindowsCount - 1; i >= 0; i--)
            {
                try
                {
                    window = Application.Current.MainWindow.OwnedWindows[i] as PropertyWindow;
                }
                catch
                {
                    // Thrown if no windows are open anymore
                    window = null;
                }

                // A different window whose title equals the closing window's title is also skipped
                // here.
                if (window != null
                    && window.IsVisible
                    && window.Title != closingWindow.Title)
                {
                    window.Focus();

                    // Another window took focus, so the main window is not focused and the
                    // remembered position is not changed.
                    activateMainWindow = false;

                    // Only closing a pinned window needs the pinnable flags reset; an unpinned
                    // close ends the search at the first focused window.
                    if (closingWindow.IsPinned == false)
                    {
                        break;
                    }

                    // Rooster 1 # 6950 - If a PINNED window is closed (needs to be CONFIRMED unpinned)

                    // As the pinned window closes make sure the 1+ property windows remaining are IsPinnable
                    PropertyWindow propWindow;

                    // Resets every owned PropertyWindow, hidden ones included, because
                    // propertyWindow_OnIsPinnedValueChanged turned the flag off on all of them
                    // when this window was pinned.
                    foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
                    {
                        propWindow = ownedWindow as PropertyWindow;

                        if (propWindow != null)
                        {
                            propWindow.IsPinnable = true;
                        }
                    }

                    break;
                }
            }

            // Also reached when only hidden property windows remain, since only visible windows
            // are counted.
            if (activateMainWindow)
            {
                //
                // Can only mean we are down to the last
                // Property window
                //

                Application.Current.MainWindow.Focus();

                // The closed window's corner becomes where the next property window opens.
                _lastNewPropertyWindowTop = closingWindow.Top;
                _lastNewPropertyWindowLeft = closingWindow.Left;
            }
        }

        /// <summary>
        /// Fires when the user brings a property window forward, so the window is set Active again
        /// after being reshown or refocused. sender is cast with "as", and this handler is attached
        /// only to PropertyWindows.
        /// </summary>
        private void propertyWindow_Activated(object sender, EventArgs e)
        {
            PropertyWindow window = sender as PropertyWindow;
            window.ModeChanging(WINDOW_MODE.Active);
        }

        #endregion Window Events

        #region createWindow

        /// <summary>
        /// Creates a new property window, based on the specified type and
        /// associates the model specified.
        /// </summary>
        /// <param name="propertyType">
        /// Type of PropertyWindow desired
        /// </param>
        /// <param name="basePropertyVM">
        /// BaseProperty_VM
        /// </param>
        /// <returns>
        /// New PropertyWindow with the associated model
        /// </returns>
        private PropertyWindow createWindow(PROPERTY_WINDOW_TYPE propertyType, BaseProperty_VM basePropertyVM)
        {
            // Maps a window kind to a new window bound to the model. Processing_Link_Create has no
            // case here and yields null, as does any unmatched kind. Most kinds set DataContext
            // through an initializer; Hardware_Device, Processing_Block and
            // Processing_Hardware_Control receive the model through a constructor instead.
            PropertyWindow window = null;

            switch (propertyType)
            {
                #region Framework

                case PROPERTY_WINDOW_TYPE.Framework_Notes:
                    window = new NotesWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Framework_ConfigSettings:
                    window = new ConfigSettingsWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Framework_AppSettings:
                    window = new AppSettingsWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                #endregion Framework

                #region Hardware

                case PROPERTY_WINDOW_TYPE.Hardware_Device:
                    // Device windows are chosen further by the device family in
                    // createHardwareDeviceWindow.
                    window = createHardwareDeviceWindow(basePropertyVM as BaseHardwareProperty_VM);
                    break;

                case PROPERTY_WINDOW_TYPE.Hardware_GenerateLabels:
                    window = new GenerateLabelsWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                #endregion Hardware

                #region Processing

                case PROPERTY_WINDOW_TYPE.Processing_Block:
                    // Block windows are chosen further by the block type in
                    // createProcessingBlockWindow.
                    window = createProcessingBlockWindow(basePropertyVM as BaseDSPBlockProperty_VM);
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Hardware_Control:
                    // The model is handed to the constructor here, not through a DataContext
                    // initializer.
                    window = new HardwareControlWindow(basePropertyVM as HardwareControlProperty_VM);
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Presets_All:
                    window = new AllPresetsWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Preset:
                    window = new PresetWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Preset_Refs:
                    window = new PresetReferencesWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Links_All:
                    window = new AllLinksWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Bool:
                        window = new BooleanLinkWindow()
                        {
                            DataContext = basePropertyVM
                        };
                        break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Command:
                        window = new CommandLinkWindow()
                        {
                            DataContext = basePropertyVM
                        };
                        break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Level:
                        window = new LevelLinkWindow()
                        {
                            DataContext = basePropertyVM
                        };
                        break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Selector:
                        window = new SelectorLinkWindow()
                        {
                            DataContext = basePropertyVM
                        };
                        break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Refs:
                        window = new LinkReferencesWindow()
                        {
                            DataContext = basePropertyVM
                        };
                        break;

                case PROPERTY_WINDOW_TYPE.Processing_PagingManager:
                    window = new PagingManagerWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Resources:
                    window = new ResourceUsageWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Meters:
                    window = new MetersWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_RulesCheck:
                    window = new RulesCheckWindow()
                    {
                        DataContext = basePropertyVM
                    };
                    break;

                #endregion Processing
            }

            // Key bindings from HotKeyCollection are added to every window built here, so the same
            // hot keys work while a property window has focus.
            if (window != null)
            {
                window.AddKeyBindings(VMLocator.MainStatic.HotKeyCollection);
            }

            return window;
        }

        /// <summary>
        /// Creates a new property window for a Device, based on the corresponding
        /// device model family.
        /// </summary>
        /// <param name="baseHardwarePropertyVM">
        /// BaseHardwareProperty_VM
        /// </param>
        /// <returns>
        /// New PropertyWindow with the associated model
        /// </returns>
        private PropertyWindow createHardwareDeviceWindow(BaseHardwareProperty_VM baseHardwarePropertyVM)
        {
            // HAL devices get their own window. RAD, DR, EXP, LOGIC and RELAY share DeviceWindow,
            // and any other family returns null, so showPropertyWindow shows nothing.
            PropertyWindow window = null;

            // The model is dereferenced through DeviceVM, so the argument must be a
            // BaseHardwareProperty_VM with a device attached.
            FAMILY_TYPE family = baseHardwarePropertyVM.DeviceVM.Family;

            switch (family)
            {
                case FAMILY_TYPE.HAL:
                    window = new HALWindow(baseHardwarePropertyVM);
                    break;

                case FAMILY_TYPE.RAD:
                case FAMILY_TYPE.DR:
                case FAMILY_TYPE.EXP:
                case FAMILY_TYPE.LOGIC:
                case FAMILY_TYPE.RELAY:
                    window = new DeviceWindow(baseHardwarePropertyVM);
                    break;
            }

            return window;
        }

        /// <summary>
        /// Creates a new property window for a DSPBlock, based on the corresponding
        /// block model type.
        /// </summary>
        /// <param name="baseDSPBlockPropertyVM">
        /// BaseDSPBlockProperty_VM
        /// </param>
        /// <returns>
        /// New PropertyWindow with the associated model
        /// </returns>
        private PropertyWindow createProcessingBlockWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
        {
            // Maps the block's type to its window class. Several types share a class: LevelWindow
            // serves four level types, PagingZoneWindow three paging-zone types, and the mixer,
            // auto-mixer, selector, priority-selector and mic-input windows two each. Types not
            // listed return null.
            PropertyWindow window = null;

            switch (baseDSPBlockPropertyVM.BlockVM.Type)
            {
                case BLOCK_TYPE.AGC:
                    window = new AgcWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.COMPRESSOR:
                    window = new CompressorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.DUCKER:
                    window = new DuckerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.EXPANDER:
                    window = new ExpanderWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.GATE:
                    window = new GateWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.LIMITER:
                    window = new LimiterWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.CUT:
                    window = new CutWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.SHELF:
                    window = new ShelfWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PARAMETRIC_EQ:
                    window = new ParametricEQWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.GRAPHIC_EQ:
                    window = new GeqWindow(baseDSPBlockPropertyVM);
                    break;

                // All six crossover variants, mono and stereo, two- to four-way, share
                // XOverWindow.
                case BLOCK_TYPE.XOVER_2WAY_MONO:
                case BLOCK_TYPE.XOVER_3WAY_MONO:
                case BLOCK_TYPE.XOVER_4WAY_MONO:
                case BLOCK_TYPE.XOVER_2WAY_STEREO:
                case BLOCK_TYPE.XOVER_3WAY_STEREO:
                case BLOCK_TYPE.XOVER_4WAY_STEREO:
                    window = new XOverWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ALL_PASS:
                    window = new AllPassWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.CDHORN_EQ:
                    window = new HornEqWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.LEVEL:
                    window = new LevelWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.DELAY_SIMPLE:
                    window = new DelaySimpleWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.DELAY_DISTANCE:
                    window = new DelayDistanceWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.DELAY_VIDEO:
                    window = new DelayVideoWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.METER:
                    window = new MeterWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.NOISE_SIMPLE:
                    window = new PinkNoiseSimpleWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.NOISE_RAMPED:
                    window = new PinkNoiseRampedWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.NOISE_SWEPT:
                    window = new PinkNoiseSweptWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.SINE:
                    window = new SineWaveSimpleWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.MIXER:
                    window = new MixerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.MATRIX_MIXER:
                    window = new MatrixMixerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.GAINSHARE_AUTO_MIXER:
                    window = new AutoMixerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER:
                    window = new AutoMatrixMixerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.DIST_PROG_BUS:
                    window = new DistributedProgramBusWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION:
                    window = new PagingStationWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION_LEVEL:
                    window = new LevelWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION_COMP:
                    window = new PagingStationCompWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION_PEQ:
                    window = new PagingStationPEQWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGING_ZONE:
                    window = new PagingZoneWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ZONE_PROCESSOR:
                    window = new ZoneProcessorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR:
                    window = new PrioritySelectorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE:
                    window = new PagingZoneWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ZONE_PROCESSOR_LEVEL:
                    window = new LevelWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGING_ZONE_EMERG:
                    window = new EmergencyPagingZoneWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR:
                    window = new RoomCombineWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR:
                    window = new RoomProcessorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER:
                    window = new AutoMixerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR_MIXER:
                    window = new MixerWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR:
                    window = new SelectorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR_LEVEL:
                    window = new LevelWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE:
                    window = new PagingZoneWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.SELECTOR:
                    window = new SelectorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PRIORITY_SELECTOR:
                    window = new PrioritySelectorWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.ROUTER:
                    window = new RouterWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.FIXED_ANALOG_INPUT:
                    window = new HalAnalogInputWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.FIXED_ANALOG_OUTPUT:
                    window = new HalAnalogOutputWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.RAD_LINE_INPUT:
                // Line, digital and mix inputs share RadLineDigitalInputWindow.
                case BLOCK_TYPE.RAD_DIGITAL_INPUT:
                case BLOCK_TYPE.RAD_MIX_INPUT:
                    window = new RadLineDigitalInputWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.RAD_LINE_OUTPUT:
                case BLOCK_TYPE.RAD_DIGITAL_OUTPUT:
                    window = new RadLineDigitalOutputWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.RAD16_INPUT:
                    window = new Rad16InputWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.RAD_MIC_INPUT:
                    window = new RadMicInputWindow(baseDSPBlockPropertyVM);
                    break;

                case BLOCK_TYPE.PAGER1:
                    window = new Pager1Window(baseDSPBlockPropertyVM);
                    break;

                // The pager mic input reuses the window used for RAD mic inputs.
                case BLOCK_TYPE.PAGER1_MIC_INPUT:
                    window = new RadMicInputWindow(baseDSPBlockPropertyVM);
                    break;
            }

            return window;
        }

        #endregion createWindow

        #region setWindowTitle

        /// <summary>
        /// Sets PropertyWindowTitle and PropertyWindowDetails on the model before a window is found
        /// or created, from SH.Get calls with the keys shown. Kinds that set only details leave the
        /// model's existing title in place. Processing_Presets_All and Processing_Preset have no
        /// case, so both values stay as the model holds them.
        /// </summary>
        private void setWindowTitle(PROPERTY_WINDOW_TYPE propertyType, BaseProperty_VM basePropertyVM)
        {
            switch (propertyType)
            {
                #region Framework

                case PROPERTY_WINDOW_TYPE.Framework_Notes:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.FramePropWin.Notes.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.FramePropWin.Notes.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Framework_ConfigSettings:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.FramePropWin.ConfigSettings.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.FramePropWin.ConfigSettings.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Framework_AppSettings:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.FramePropWin.AppSettings.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.FramePropWin.AppSettings.TitleDetails");
                    break;

                #endregion Framework

                #region Hardware

                case PROPERTY_WINDOW_TYPE.Hardware_GenerateLabels:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.HWPropWin.GenerateLabels.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.HWPropWin.GenerateLabels.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Hardware_Device:
                    // Device, block and hardware control windows set only details; each derives
                    // them from its model in the helpers below.
                    setDeviceWindowDetails(propertyType, basePropertyVM);
                    break;

                #endregion Hardware

                #region Processing

                case PROPERTY_WINDOW_TYPE.Processing_Block:
                    setDSPBlockWindowDetails(propertyType, basePropertyVM);
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Hardware_Control:
                    setHardwareControlWindowDetails(propertyType, basePropertyVM);
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Preset_Refs:
                    // Only the details are set for references and individual link windows, so
                    // their caption comes from whatever PropertyWindowTitle the model already
                    // carries.
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Presets.References.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Links_All:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.ProcPropWin.Linking.AllLinks.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.AllLinks.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Bool:
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.BooleanLink.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Command:
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.CommandLink.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Level:
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.LevelLink.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Selector:
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.SelectorLink.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Link_Refs:
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.References.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_PagingManager:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.ProcPropWin.PagingManager.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.PagingManager.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Resources:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.ProcPropWin.ResourceUsage.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.ResourceUsage.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_Meters:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.ProcPropWin.Meters.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Meters.TitleDetails");
                    break;

                case PROPERTY_WINDOW_TYPE.Processing_RulesCheck:
                    basePropertyVM.PropertyWindowTitle = SH.Get("String.ProcPropWin.RulesCheck.Title");
                    basePropertyVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.RulesCheck.TitleDetails");
                    break;

                #endregion Processing
            }
        }

        /// <summary>
        /// HAL models get a fixed details string. Other models take their details from the device's
        /// port path. Any exception on that path, including a null from the "as" cast or a missing
        /// device or port, leaves the details empty.
        /// </summary>
        private void setDeviceWindowDetails(PROPERTY_WINDOW_TYPE propertyType, BaseProperty_VM basePropertyVM)
        {
            if (basePropertyVM is HALProperty_VM)
            {
                basePropertyVM.PropertyWindowDetails = SH.Get("String.HWPropWin.HAL.TitleDetails");
                return;
            }

            try
            {
                basePropertyVM.PropertyWindowDetails = (basePropertyVM as BaseHardwareProperty_VM).DeviceVM.PortVM.GetDeviceWindowPath();
            }
            catch
            {
                // Get rid of the Base property window title
                basePropertyVM.PropertyWindowDetails = string.Empty;
            }
        }

        /// <summary>
        /// Details come from the block model, which receives the property model itself. Any
        /// exception on this path, including a null from the "as" cast, leaves the details empty.
        /// </summary>
        private void setDSPBlockWindowDetails(PROPERTY_WINDOW_TYPE propertyType, BaseProperty_VM basePropertyVM)
        {
            try
            {
                basePropertyVM.PropertyWindowDetails = (basePropertyVM as BaseDSPBlockProperty_VM).BlockVM.GetBlockWindowDetails(basePropertyVM);
            }
            catch
            {
                // Get rid of the Base property window title
                basePropertyVM.PropertyWindowDetails = string.Empty;
            }
        }

        /// <summary>
        /// Follows the path from the control item to its device and port. Any exception on this
        /// path, including a null from the "as" cast, leaves the details empty.
        /// </summary>
        private void setHardwareControlWindowDetails(PROPERTY_WINDOW_TYPE propertyType, BaseProperty_VM basePropertyVM)
        {
            try
            {
                basePropertyVM.PropertyWindowDetails = (basePropertyVM as HardwareControlProperty_VM).ControlItemVM.DeviceVM.PortVM.GetDeviceWindowPath();
            }
            catch
            {
                // Get rid of the Base property window title
                basePropertyVM.PropertyWindowDetails = string.Empty;
            }
        }

        #endregion setWindowTitle

        #endregion Private Members

        /// <summary>
        /// Every handler is registered on the same messenger with this instance as recipient. Show
        /// handlers call showPropertyWindow directly on the thread that delivers the message. Close
        /// and hotkey handlers marshal their work to the UI thread through
        /// WPFThreadingHelper.InvokeIfRequired.
        /// </summary>
        public PropertyWinMessageManager()
        {
            //initialize to last known remembered position
            _lastNewPropertyWindowTop = VMLocator.UserPrefsStatic.LastPropertyWindowTop;
            // These stored values take the place of the -1 initializers, so a saved position
            // carries over from the previous session.
            _lastNewPropertyWindowLeft = VMLocator.UserPrefsStatic.LastPropertyWindowLeft;

            #region Framework

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Notes Window", payload =>
            {
                // Each show message reads the model from payload.DataContext; close messages below
                // read it from payload.Parameter instead.
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Framework_Notes, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Config Settings Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Framework_ConfigSettings, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "App Settings Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Framework_AppSettings, payload.DataContext as BaseProperty_VM);
            });

            #endregion Framework

            #region Hardware

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Generate Labels Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Hardware_GenerateLabels, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Device Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Hardware_Device, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close Device Window", payload =>
                {
                    // A parameter that is not a BaseProperty_VM gives null and the message is
                    // ignored.
                    BaseProperty_VM basePropertyVM = payload.Parameter as BaseProperty_VM;

                    if (basePropertyVM != null)
                    {
                        WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                            {
                                // ClosePropertyWindow closes only a window that findWindow
                                // matches, so a model without an open window is a no-op.
                                ClosePropertyWindow(basePropertyVM);
                            }));
                    }
                });

            #endregion Hardware

            #region Processing

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "DSPBlock Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Block, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close DSPBlock Window", payload =>
            {
                BaseProperty_VM basePropertyVM = payload.Parameter as BaseProperty_VM;

                if (basePropertyVM != null)
                {
                    WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                        {
                            ClosePropertyWindow(basePropertyVM);
                        }));
                }
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Hardware Control Window", payload =>
                {
                    showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Hardware_Control, payload.DataContext as BaseProperty_VM);
                });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close Hardware Control Window", payload =>
            {
                BaseProperty_VM basePropertyVM = payload.Parameter as BaseProperty_VM;

                if (basePropertyVM != null)
                {
                    WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                        {
                            ClosePropertyWindow(basePropertyVM);
                        }));
                }
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "All Presets Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Presets_All, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Individual Preset Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Preset, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Preset References Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Preset_Refs, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close Preset Window", payload =>
            {
                BaseProperty_VM basePropertyVM = payload.Parameter as BaseProperty_VM;

                if (basePropertyVM != null)
                {
                    WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                        {
                            ClosePropertyWindow(basePropertyVM);
                        }));
                }
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "All Links Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Links_All, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Boolean Link Window", payload =>
                {
                    showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Link_Bool, payload.DataContext as BaseProperty_VM);
                });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Command Link Window", payload =>
                {
                    showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Link_Command, payload.DataContext as BaseProperty_VM);
                });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Level Link Window", payload =>
                {
                    showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Link_Level, payload.DataContext as BaseProperty_VM);
                });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Selector Link Window", payload =>
                {
                    showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Link_Selector, payload.DataContext as BaseProperty_VM);
                });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Link References Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Link_Refs, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close Link Window", payload =>
            {
                BaseProperty_VM basePropertyVM = payload.Parameter as BaseProperty_VM;

                if (basePropertyVM != null)
                {
                    WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                        {
                            ClosePropertyWindow(basePropertyVM);
                        }));
                }
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Paging Manager Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_PagingManager, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close Paging Manager Window", payload =>
            {
                BaseProperty_VM basePropertyVM = payload.Parameter as BaseProperty_VM;

                if (basePropertyVM != null)
                {
                    WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                        {
                            ClosePropertyWindow(basePropertyVM);
                        }));
                }
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Resources Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Resources, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Meters Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_Meters, payload.DataContext as BaseProperty_VM);
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Rules Check Window", payload =>
            {
                showPropertyWindow(PROPERTY_WINDOW_TYPE.Processing_RulesCheck, payload.DataContext as BaseProperty_VM);
            });

            #endregion Processing

            #region Hotkeys

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Show All Hidden Hardware Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                {
                    // Shows the windows whose model's WindowOwner is the hardware workspace;
                    // windows belonging to other workspaces are left as they are.
                    ShowAllPropertyWindowsByOwner(WINDOW_OWNER.HarwareWorkspace);
                }));
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Show All Hidden Processing Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                {
                    ShowAllPropertyWindowsByOwner(WINDOW_OWNER.ProcessingWorkspace);
                }));
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Hide All Hardware Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                {
                    HideAllPropertyWindowsByOwner(WINDOW_OWNER.HarwareWorkspace);
                }));
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Hide All Processing Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                {
                    HideAllPropertyWindowsByOwner(WINDOW_OWNER.ProcessingWorkspace);
                }));
            });

            // Hides rather than closes, so the windows stay owned and can be brought back by the
            // show-by-owner messages or by findWindow.
            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Hide All Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                    {
                        HideAllPropertyWindows();
                    }));
            });

            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Close All Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                    {
                        CloseAllPropertyWindows();
                    }));
            });

            // Sets processing workspace windows back to Active without changing their visibility.
            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Reactivate Meters for all Property Windows", payload =>
            {
                WPFThreadingHelper.InvokeIfRequired((Action)(() =>
                {
                    ReactivateMetersForAllPropertyWindows();
                }));
            });

            #endregion Hotkeys
        }

        #region Public Members

        /// <summary>
        /// Writes the remembered position back to user preferences; the next instance's constructor
        /// reads it. A position is only carried over when this is called.
        /// </summary>
        public void Cleanup()
        {
            VMLocator.UserPrefsStatic.LastPropertyWindowTop = _lastNewPropertyWindowTop;
            VMLocator.UserPrefsStatic.LastPropertyWindowLeft = _lastNewPropertyWindowLeft;
        }

        /// <summary>
        /// Close raises Closing on the window, so propertyWindow_Closing handles the teardown and
        /// the focus change. If no window matches the model, nothing happens.
        /// </summary>
        public void ClosePropertyWindow(BaseProperty_VM basePropertyVM)
        {
            PropertyWindow window = findWindow(basePropertyVM);

            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Each window's Close goes through propertyWindow_Closing as well. The main window is
        /// focused at the end whatever was open.
        /// </summary>
        public void CloseAllPropertyWindows()
        {
            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                if (ownedWindow is PropertyWindow)
                {
                    ownedWindow.Close();
                }
            }

            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// Hidden windows stay in OwnedWindows with their models, and each is set Inactive when
        /// hidden. The main window then takes focus.
        /// </summary>
        public void HideAllPropertyWindows()
        {
            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                if (ownedWindow is PropertyWindow)
                {
                    ownedWindow.Hide();
                    (ownedWindow as PropertyWindow).ModeChanging(WINDOW_MODE.Inactive);
                }
            }

            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// The direct cast expects every PropertyWindow's DataContext to be a BaseProperty_VM or
        /// null; any other type throws. Windows with a null context are skipped.
        /// </summary>
        public void HideAllPropertyWindowsByOwner(WINDOW_OWNER windowOwner)
        {
            BaseProperty_VM basePropertyVM;

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                if (ownedWindow is PropertyWindow)
                {
                    // A hard cast is used here, unlike the "as" casts elsewhere in this class.
                    basePropertyVM = (BaseProperty_VM)ownedWindow.DataContext;

                    if (basePropertyVM != null
                        && basePropertyVM.WindowOwner == windowOwner)
                    {
                        ownedWindow.Hide();
                        (ownedWindow as PropertyWindow).ModeChanging(WINDOW_MODE.Inactive);
                    }
                }
            }

            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// Shows every matching window, whether or not it was already visible, and sets it Active.
        /// Unlike the hide variant, it does not move focus to the main window.
        /// </summary>
        public void ShowAllPropertyWindowsByOwner(WINDOW_OWNER windowOwner)
        {
            BaseProperty_VM basePropertyVM;

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                if (ownedWindow is PropertyWindow)
                {
                    basePropertyVM = (BaseProperty_VM)ownedWindow.DataContext;

                    if (basePropertyVM != null
                        && basePropertyVM.WindowOwner == windowOwner)
                    {
                        ownedWindow.Show();
                        (ownedWindow as PropertyWindow).ModeChanging(WINDOW_MODE.Active);
                    }
                }
            }
        }

        /// <summary>
        /// Sets Active only on processing workspace windows, whether visible or hidden. Windows of
        /// other owners and windows with a null context are not touched.
        /// </summary>
        public void ReactivateMetersForAllPropertyWindows()
        {
            BaseProperty_VM basePropertyVM;

            foreach (Window ownedWindow in Application.Current.MainWindow.OwnedWindows)
            {
                if (ownedWindow is PropertyWindow)
                {
                    basePropertyVM = (BaseProperty_VM)ownedWindow.DataContext;

                    if (basePropertyVM != null)
                    {
                        if (basePropertyVM.WindowOwner == WINDOW_OWNER.ProcessingWorkspace)
                        {
                            (ownedWindow as PropertyWindow).ModeChanging(WINDOW_MODE.Active);
                        }
                    }
                }
            }
        }

        #endregion Public Members
    }
}
