using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel;

using System.Runtime.CompilerServices;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls
{    
    public partial class RibbonControl : UserControl
    {
        /// <summary>
        /// The default states are never entered through the callbacks below, because a
        /// DependencyProperty callback runs only when the value changes from its default.
        /// </summary>
        public RibbonControl()
        {
            // InitializeComponent must come first, because _appToolbarSectionEdit is null until
            // the XAML has been loaded.
            InitializeComponent();

            // Make sure the names get registered (for VisualStateManager to operate on)
            // Note: the associated child elements MUST be in the same template/style/etc as the parent control
            NameScope.SetNameScope(_appToolbarSectionEdit, NameScope.GetNameScope(this));        
        }

        #region DP ConnectState
        /// <summary>
        /// DependencyProperty of connectState.  Please, do not bind
        /// to this.  Use PropertyChanged or call GoToState directly.
        /// </summary>
        public static readonly DependencyProperty ConnectStateProperty =
            DependencyProperty.Register("ConnectState",
                                        typeof(CONNECT_STATE),
                                        typeof(RibbonControl),
                                        new FrameworkPropertyMetadata(CONNECT_STATE.Disconnected,
                                        new PropertyChangedCallback(OnConnectStateChanged)));

        /// <summary>
        /// Gets or sets the connect state.
        /// </summary>
        /// <value>The connect state.</value>
        public CONNECT_STATE ConnectState
        {
            get
            {
                return (CONNECT_STATE)GetValue(ConnectStateProperty);
            }
            set
            {
                SetValue(ConnectStateProperty, value);
            }
        }

        private static void OnConnectStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RibbonControl control = source as RibbonControl;

            if (control != null)
            {
                // The enum member name is used as the visual state name, so every CONNECT_STATE
                // name needs a matching VisualState in the XAML; when none matches, GoToState
                // returns false and nothing changes.
                VisualStateManager.GoToState(control, e.NewValue.ToString(), true);
            }
        }
        #endregion

        #region DP MuteState
        /// <summary>
        /// DependencyProperty of MUTE_STATE.  Please, do not bind
        /// to this.  Use PropertyChanged or call GoToState directly.
        /// </summary>
        public static readonly DependencyProperty MuteStateProperty =
            DependencyProperty.Register("MuteState",
                                        typeof(MUTE_STATE),
                                        typeof(RibbonControl),
                                        new FrameworkPropertyMetadata(MUTE_STATE.Unmuted,
                                        new PropertyChangedCallback(OnMuteStateChanged)));

        /// <summary>
        /// Gets or sets the mute state
        /// </summary>
        /// <value>The mute state.</value>
        public MUTE_STATE MuteState
        {
            get
            {
                return (MUTE_STATE)GetValue(MuteStateProperty);
            }
            set
            {
                SetValue(MuteStateProperty, value);
            }
        }

        private static void OnMuteStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RibbonControl control = source as RibbonControl;

            if (control != null)
            {
                // Same rule as ConnectState: each MUTE_STATE member name must match a VisualState
                // name, or the state change has no visible effect.
                VisualStateManager.GoToState(control, e.NewValue.ToString(), true);
            }
        }
        #endregion
        #region DP ShortWidth
        /// <summary>
        /// DependencyProperty of ShortWidth.  
        /// </summary>
        public static readonly DependencyProperty ShortWidthProperty =
             DependencyProperty.Register("ShortWidth",
                                         typeof(bool),
                                         typeof(RibbonControl),
                                         new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets the ShortWidth.
        /// </summary>
        /// <value>True if the width is short.</value>
        public bool ShortWidth
        {
            get
            {
                return (bool)GetValue(ShortWidthProperty);
            }
            set
            {
                SetValue(ShortWidthProperty, value);
            }
        }
        #endregion

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                // Only width changes are checked, so a height-only resize keeps the flag. Example:
                // 1199.5 gives true and 1200 gives false.
                ShortWidth = e.NewSize.Width < 1200;
            }
        }

        /// <summary>
        /// Closing the main window, rather than shutting down the application, lets its Closing
        /// handler run, and that handler can cancel the exit.
        /// </summary>
        private void buttonExit_Click(object sender, RoutedEventArgs e)
        {
            // the main window's Closing prompts to save
            Application.Current.MainWindow.Close();
        }
    }
}
