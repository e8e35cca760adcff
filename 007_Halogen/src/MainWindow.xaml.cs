/*
 * Runs the application's main window. The constructor wires window, control and app-domain events,
 * and the Loaded handler does one-time setup: it restores layout sizes from
 * VMLocator.UserPrefsStatic, processes the command line, optionally starts a background update
 * check, and binds hotkeys. Layout sizes flow back into the same preferences when the birds-eye
 * panel is hidden and when the window closes. The selected index of listboxWorkspaces decides
 * which of the hardware or processing workspaces is visible and active, and which navigation
 * manager receives pans. Shared state lives in view models reached through VMLocator static
 * properties.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Threading;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;
using Elsalix.BridaNix.Controls.Windows;
using Elsalix.BridaNix.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ApplicationWindow
    {
        #region Members

        /// <summary>
        /// Runs the web update check off the UI thread; because RunWorkerAsync is called from the
        /// Loaded handler, the completed handler is raised back on the UI thread, where it can run
        /// the install command.
        /// </summary>
        private BackgroundWorker _backgroundWorkerCheckForUpdates = new BackgroundWorker();
        /// <summary>
        /// Kept in a field so the observer created in Loaded lives as long as the window rather
        /// than only for that call.
        /// </summary>
        private PropertyObserver<Framework_VM> _frameworkVMObserver;

        /// <summary>
        /// Stays null until the Loaded handler creates it.
        /// </summary>
        public IsBusyManager IsBusyManager; // Determines when application goes into busy state
        /// <summary>
        /// WPF can raise Loaded more than once, so this flag makes the Loaded setup run a single
        /// time.
        /// </summary>
        private bool _loadedEventCalled = false;
        #endregion

        #region Construction
        public MainWindow()
        {
            // birdsEyeView and the other named XAML elements are only assigned here, so the
            // subscriptions below must come after this call.
            InitializeComponent();

            // Setup background worker to check for updates
            _backgroundWorkerCheckForUpdates.DoWork += new DoWorkEventHandler(backgroundWorkerCheckForUpdates_DoWork);
            _backgroundWorkerCheckForUpdates.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerCheckForUpdates_RunWorkerCompleted);

            // Showing or hiding the birds-eye panel resizes its grid row through
            // birdsEyeView_OnNavVisibilityChanged.
            birdsEyeView.OnNavVisibilityChanged += new BirdsEyeViewControl.NavVisibilityChangedHandler(birdsEyeView_OnNavVisibilityChanged);

            // Event to record previous window state so we can go back to it if restored from taskbar
            this.LayoutUpdated += Window_LayoutUpdated;

            // Catch un-handled exceptions from the app domain
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // The app-domain event sees unhandled exceptions from any thread, not only those on
            // the UI thread.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
        }

        /// <summary>
        /// Passes the inner exception's message, or an empty string when there is no inner
        /// exception, to GH.Oops together with the outer exception.
        /// </summary>
        void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;
            string exMsg = "";
            if (ex.InnerException != null)
            {
                exMsg = "Inner Exception : " + ex.InnerException.Message;
            }
            GH.Oops("Halogen", "MainWindow", "UnhandledExceptionHandler", exMsg, ex, OOPS.Unexpected);
        }

        /// <summary>
        /// Copies WindowState on every layout pass, so Activate(bool) has a recent state to compare
        /// against when it restores from minimized.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            this.PreviouseWindowState = this.WindowState;
        }

        /// <summary>
        /// Accessor to see window state easily
        /// </summary>
        public WindowState PreviouseWindowState { get; private set; }

        /// <summary>
        /// Use to restore window if minimized and call Activate
        /// </summary>
        /// <param name="restoreIfMinimized">Restore if state is currently minimized?</param>
        /// <returns></returns>
        public bool Activate(bool restoreIfMinimized)
        {
            // If window is in minimized state
            if (restoreIfMinimized && this.WindowState == System.Windows.WindowState.Minimized)
            {
                // Go back to normal if previously normal, else maximize
                this.WindowState = this.PreviouseWindowState == System.Windows.WindowState.Normal ? System.Windows.WindowState.Normal : System.Windows.WindowState.Maximized;
            }

            // Call base class activate
            return base.Activate();
        }

        #endregion

        #region BackgroundWorker Events


        /// <summary>
        /// Runs on a worker thread; the boolean from HelpManager.CheckWebForUpdates is stored as
        /// e.Result for the completed handler.
        /// </summary>
        private void backgroundWorkerCheckForUpdates_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = HelpManager.CheckWebForUpdates(false, VMLocator.MainStatic.ApplicationVersion);
        }

        private void backgroundWorkerCheckForUpdates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only a true result runs the InstallSoftwareFromWeb command, which is passed a null
            // parameter.
            if ((bool)e.Result)
            {
                VMLocator.MainStatic.InstallSoftwareFromWeb.Execute(null);
            }
        }
        #endregion

        #region UI Control Events
        /// <summary>
        /// Showing restores the saved height, while hiding first stores the row's current
        /// ActualHeight and then sets it to Auto. For example, hiding at 180 pixels saves 180, so
        /// the next show brings the row back to 180.
        /// </summary>
        private void birdsEyeView_OnNavVisibilityChanged(bool isBirdsEyeVisible)
        {
            if (isBirdsEyeVisible)
            {
                this.rowDefBirdsEyeHeight.Height = new GridLength(VMLocator.UserPrefsStatic.BirdsEyeHeight);
            }
            else
            {
                VMLocator.UserPrefsStatic.BirdsEyeHeight = this.rowDefBirdsEyeHeight.ActualHeight;
                this.rowDefBirdsEyeHeight.Height = GridLength.Auto;
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Repeat Loaded events return here, which keeps the hotkeys and the property observer
            // from being registered twice.
            if (_loadedEventCalled)
                return;

            _loadedEventCalled = true;

            // Set window icon
            Uri uri = new Uri("pack://application:,,,/Resources/Images/General/Halogen.ico", UriKind.RelativeOrAbsolute);
            // BitmapFrame.Create decodes the icon from the pack URI of an application resource.
            this.Icon = BitmapFrame.Create(uri);

            // Allow busy indication
            IsBusyManager = new IsBusyManager(this);

            // Process command line
            VMLocator.MainStatic.ProcessCommandLine(Environment.GetCommandLineArgs());

            // Check for updates
            if (VMLocator.UserPrefsStatic.CheckForUpdates)
                _backgroundWorkerCheckForUpdates.RunWorkerAsync();

            // Restore UI state
            this.columnDefPaletteWidth.Width = new GridLength(VMLocator.UserPrefsStatic.PaletteWidth);

            // The birds-eye row gets its saved fixed height only when the panel is shown,
            // otherwise Auto, matching the visibility handler above.
            if (VMLocator.UserPrefsStatic.ShowBirdsEye)
                this.rowDefBirdsEyeHeight.Height = new GridLength(VMLocator.UserPrefsStatic.BirdsEyeHeight);
            else
                this.rowDefBirdsEyeHeight.Height = GridLength.Auto;

            // Update tabs
            updateTabSelection();

            // Add hotkeys
            this.AddKeyBindings(VMLocator.MainStatic.HotKeyCollection);

            //Get the visual processing workspace edge element and create a virtual mouse screen VM
            VMLocator.MainStatic.InitializeEdgeDragVMsWithProcessingWorkspaceControl(this.NavControlProcessingWorkspace.Content as UIElement);

            // Register for save baseline from the host
            var vm = this.DataContext as Framework_VM;

            // If DataContext is not a Framework_VM, no observer is registered and a successful
            // baseline save gets no visual cue.
            if (vm != null)
            {
                // Each change of IsSaveBaselineSuccessful calls indicateSuccessfulBaselineSave
                // with the new value.
                _frameworkVMObserver = new PropertyObserver<Framework_VM>(vm).RegisterHandler(x => x.IsSaveBaselineSuccessful,
                                                                                               x => indicateSuccessfulBaselineSave(x.IsSaveBaselineSuccessful));
            }
        }

        private void indicateSuccessfulBaselineSave(bool updateSuccess)
        {
            // Indicate to the user if they saved the baseline to the host successfully
            if (updateSuccess)
            {
                // Going to DEFAULT first, without transitions, means the following move to
                // UPDATE_SUCCESS is a real state change, so the success state replays on every
                // successful save.
                VisualStateManager.GoToElementState(this.gridAppBase, "DEFAULT", false);
                VisualStateManager.GoToElementState(this.gridAppBase, "UPDATE_SUCCESS", false);
            }
        }
        #endregion

        #region Window Events

        /// <summary>
        /// The preference updates after the prompt run even when closing is cancelled, so recent
        /// configs and the palette width are stored on every close attempt.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Prompt to save dirty docs and cancel if user wants too otherwise continue and exit
            if (!VMLocator.MainStatic.PromptToSave())
            {
                e.Cancel = true;
            }

            // Record recent configs
            VMLocator.UserPrefsStatic.RecentConfigs = VMLocator.MainStatic.RecentConfigs.ExportItems();

            // Record pallete width
            VMLocator.UserPrefsStatic.PaletteWidth = this.columnDefPaletteWidth.ActualWidth;

            // The birds-eye height is stored only while the panel is visible, because a hidden row
            // is Auto and the height saved when it was hidden is kept.
            if (VMLocator.UserPrefsStatic.ShowBirdsEye)
                VMLocator.UserPrefsStatic.BirdsEyeHeight = this.rowDefBirdsEyeHeight.ActualHeight;
        }
        #endregion

        #region Mouse Drag Event Handler

        /// <summary>
        /// Handles a routed event from the workspace grids and passes each grid's size, less 4
        /// pixels per dimension, to the navigation manager of the matching workspace.
        /// </summary>
        public void SizeChangedHandler(object sender, RoutedEventArgs e)
        {
            var gridWorkspace = (e.Source as FrameworkElement);

            // Never let the workspace be zero because we can't set it later because its incorrect
            var newSize = new Size(gridWorkspace.ActualWidth, gridWorkspace.ActualHeight);
            
            // The 4-pixel reduction is skipped for a dimension under 4, so neither goes negative;
            // for example, 600 by 3 becomes 596 by 3.
            if (newSize.Width >= 4) newSize.Width = newSize.Width - 4;
            if (newSize.Height >= 4) newSize.Height = newSize.Height - 4;

            // Only sources named gridHardwareView or gridProcessingView are acted on; any other
            // name falls to default and leaves the event unhandled.
            switch (gridWorkspace.Name)
            {
                case "gridHardwareView":
                    
                    var navMgrHardware = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM;

                    if (navMgrHardware != null)
                        navMgrHardware.WS_ContainerSize = newSize;
                    
                    // Marking the event handled stops it from routing further up the tree.
                    e.Handled = true;
                    break;

                case "gridProcessingView":
                    
                    var navMgrProcess = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;

                    if (navMgrProcess != null)                       
                        navMgrProcess.WS_ContainerSize = newSize;
                            
                    e.Handled = true;
                    break;

                default:
                    break;
            }
            
        }
        #endregion

        #region Workspace Events
        /// <summary>
        /// Pans the workspace in the map when the corresponding button is clicked
        /// </summary>
        private void RepeatButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // SOUTH is only an initial value, since every branch below reassigns direction.
            MOVE_DIRECTION direction = MOVE_DIRECTION.SOUTH;

            // The direction comes from the sender's Name: the first of North, East or South found
            // in it wins, and a name containing none of them pans west.
            if ((sender as RepeatButton).Name.Contains("North"))
                direction = MOVE_DIRECTION.NORTH;
            else if ((sender as RepeatButton).Name.Contains("East"))
                direction = MOVE_DIRECTION.EAST;
            else if ((sender as RepeatButton).Name.Contains("South"))
                direction = MOVE_DIRECTION.SOUTH;
            else
                direction = MOVE_DIRECTION.WEST;
            
            // Each click, including each repeat while a RepeatButton is held, pans once by pixel.
            MoveMapOnClick(direction, MOVE_TYPE.BY_PIXEL);   
        }

        private void MoveMapOnClick(MOVE_DIRECTION direction, MOVE_TYPE moveType)
        {
            // Index 0 means the hardware workspace; any other index, including -1 for no
            // selection, targets the processing workspace, and a null navigation manager turns the
            // pan into a no-op.
            NavigationManager_VM panMgr = null;

            // Get the right navigation manager
            if (this.listboxWorkspaces.SelectedIndex == 0)
                panMgr = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM;
            else
                panMgr = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;

            // Pan the workspace
            if (panMgr != null)
                panMgr.PanWorkspace(direction, moveType);
        }

        #endregion

        #region Select Visible Workspace

        private void listboxWorkspaces_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            updateTabSelection();
        }

        /// <summary>
        /// Shows one workspace and hides the other. The hide command for the outgoing workspace's
        /// windows runs before the show command for the incoming one, then the birds-eye view is
        /// rebound to the incoming navigation manager and the Activated flags are swapped, so one
        /// manager is active at a time.
        /// </summary>
        private void updateTabSelection()
        {
            var navMgrHardware = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM;
            var navMgrProcessing = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;

            if (this.listboxWorkspaces.SelectedIndex == 0)
            {
                VMLocator.MainStatic.HideAllProcessingWindows.Execute(null);
                VMLocator.MainStatic.ShowHiddenHardwareWindows.Execute(null);

                // Hack code to set bird's eye view when main view application changes
                if (this.birdsEyeView != null)
                    this.birdsEyeView.DataContext = navMgrHardware;

                // Update active states
                navMgrHardware.Activated = true;
                navMgrProcessing.Activated = false;

                // The null checks let this run even when the grids are not yet assigned, as when
                // SelectionChanged fires during InitializeComponent.
                if (this.gridHardwareView != null)
                    this.gridHardwareView.Visibility = Visibility.Visible;
                if (this.gridProcessingView != null)
                    this.gridProcessingView.Visibility = Visibility.Collapsed;

                // Returning here keeps the hardware path out of the processing setup below.
                return;
            }

            VMLocator.MainStatic.HideAllHardwareWindows.Execute(null);
            VMLocator.MainStatic.ShowHiddenProcessingWindows.Execute(null);

            // Hack code to set bird's eye view when main view application changes
            if (this.birdsEyeView != null)
                this.birdsEyeView.DataContext = navMgrProcessing;

            // Update active states
            navMgrHardware.Activated = false;
            navMgrProcessing.Activated = true;

            if (this.gridHardwareView != null)
                this.gridHardwareView.Visibility = Visibility.Collapsed;
            if (this.gridProcessingView != null)
                this.gridProcessingView.Visibility = Visibility.Visible;

            // Only a switch to the processing workspace refreshes command availability.
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
        }

        #endregion

        #region Select Hardware Workspace
        /// <summary>
        /// No button is checked, so a press of any mouse button on the background clears the
        /// hardware selection.
        /// </summary>
        private void borderHardwareWorkspace_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Deselect doc windows when user clicks on window background
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectionManager.DeselectAll();
        }
        #endregion
    }
}
