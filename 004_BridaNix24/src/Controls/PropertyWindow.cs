/*
 * Property windows derive from BaseWindow with a fixed Property window type and a pin state
 * reported through an event. They save their bounds on each resize when resizable.
 * DSPPropertyWindow adds a view model that it uses as DataContext.
 */
using System.Windows;
using GalaSoft.MvvmLight;


namespace Elsalix.BridaNix.Controls
{
    public class PropertyWindow : BaseWindow
    {
        public static readonly DependencyProperty IsPinnableProperty = DependencyProperty.Register(
            "IsPinnable",
            typeof(bool),
            typeof(PropertyWindow),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Each change raises OnIsPinnedValueChanged with the new value, when a handler is
        /// attached.
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register(
            "IsPinned",
            typeof(bool),
            typeof(PropertyWindow),
            new FrameworkPropertyMetadata
            (false,
            new PropertyChangedCallback(OnIsPinnedChanged)));

        public delegate void IsPinnedValueChangedHandler(PropertyWindow propertyWindow, bool isPinned);

        public event IsPinnedValueChangedHandler OnIsPinnedValueChanged;

        /// <summary>
        /// Setting WindowType to Property runs BaseWindow's presets: the main window as owner, no
        /// taskbar entry and IsResizable false. So the SizeChanged save below does nothing until
        /// IsResizable is set to true.
        /// </summary>
        public PropertyWindow()
        {
            this.WindowType = WINDOW_TYPE.Property;
            SizeChanged += new SizeChangedEventHandler(PropertyWindow_SizeChanged);
        }

        /// <summary>
        /// Empty hook that derived windows may override.
        /// </summary>
        public virtual void ModeChanging(WINDOW_MODE windowMode)
        {

        }

        #region Public Properties
        public bool IsPinnable
        {
            get { return (bool)GetValue(IsPinnableProperty); }
            set { SetValue(IsPinnableProperty, value); }
        }

        public bool IsPinned
        {
            get { return (bool)GetValue(IsPinnedProperty); }
            set { SetValue(IsPinnedProperty, value); }
        }

        private static void OnIsPinnedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            PropertyWindow window = o as PropertyWindow;
            if (window != null)
            {
                if (window.OnIsPinnedValueChanged != null)
                {
                    window.OnIsPinnedValueChanged(window, window.IsPinned);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Saves bounds on each size change while resizable, so the frame properties follow the
        /// window's size. The callbacks of those writes return early through BaseWindow's
        /// _savingStates flag.
        /// </summary>
        private void PropertyWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (IsResizable == true)
            {
                SaveWindowStateAndPosition();
            }
        }
        #endregion
    }

    public class DSPPropertyWindow : PropertyWindow
    {
        #region Protected Fields
        protected ViewModelBase _viewModelBase;
        #endregion

        #region Constructors
        public DSPPropertyWindow()
        {
            this._viewModelBase = null;
        }

        /// <summary>
        /// The given view model becomes DataContext; the parameterless constructor does not set
        /// DataContext here.
        /// </summary>
        public DSPPropertyWindow(ViewModelBase viewModelBase)
        {
            this._viewModelBase = viewModelBase;
            this.DataContext = this._viewModelBase;
        }
        #endregion
    }
}
