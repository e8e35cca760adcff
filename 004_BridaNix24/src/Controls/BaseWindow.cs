/*
 * Provides a base window whose template supplies a close button, a title-bar drag area and eight
 * resize thumbs. OnApplyTemplate finds these by name and wires them to handlers that change Left,
 * Top, Width and Height directly. Placement is kept in two dependency properties. Setting
 * WindowFrameBounds or WindowFrameState moves the window through RestoreWindowStateAndPosition,
 * which fits the rectangle into a screen's working area. On Closing, SaveWindowStateAndPosition
 * writes the current bounds and state back, with _savingStates blocking the re-entry that those
 * writes would cause. WindowType picks owner, taskbar, resize and sizing presets, and Escape
 * closes any window not of type Application.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Elsalix.BridaNix.Prompts;
using System.ComponentModel;

namespace Elsalix.BridaNix.Controls
{
    public abstract class BaseWindow : Window
    {
        /// <summary>
        /// Kept from OnApplyTemplate; its Click handler closes the window.
        /// </summary>
        private ImageButton _imageButtonClose;
        /// <summary>
        /// Template element named rectHitArea; a left press on it starts DragMove, so the window
        /// can be moved by this area.
        /// </summary>
        private FrameworkElement _titleBarHitArea;
        /// <summary>
        /// Default Normal. Changing it calls RestoreWindowStateAndPosition with the current
        /// WindowFrameBounds. SaveWindowStateAndPosition stores Normal for a minimized window, so a
        /// restore never starts minimized.
        /// </summary>
        public static readonly DependencyProperty WindowFrameStateProperty = DependencyProperty.Register(
            "WindowFrameState",
            typeof(WindowState),
            typeof(BaseWindow),
            new FrameworkPropertyMetadata(WindowState.Normal, new PropertyChangedCallback(OnWindowFrameStateChanged)));

        /// <summary>
        /// Default 0,0,500,300. Because its Left is 0, restoring this value only sizes the window
        /// to 500 by 300, capped to the working area, and centres it on screen. An empty Rect is
        /// ignored by the change callback.
        /// </summary>
        public static readonly DependencyProperty WindowFrameBoundsProperty = DependencyProperty.Register(
            "WindowFrameBounds",
            typeof(Rect),
            typeof(BaseWindow),
            new FrameworkPropertyMetadata
            (new Rect(0, 0, 500, 300),
            new PropertyChangedCallback(OnWindowFrameBoundsChanged)));

        /// <summary>
        /// Only stored here; OnWindowTypeChanged sets it per type, and PropertyWindow reads it
        /// before saving bounds on resize.
        /// </summary>
        public static readonly DependencyProperty IsResizableProperty = DependencyProperty.Register(
            "IsResizable",
            typeof(bool),
            typeof(BaseWindow),
            new PropertyMetadata(false));

        /// <summary>
        /// Changing it applies the presets in OnWindowTypeChanged; it also decides whether Escape
        /// closes the window.
        /// </summary>
        public static readonly DependencyProperty WindowTypeProperty = DependencyProperty.Register(
            "WindowType",
            typeof(WINDOW_TYPE),
            typeof(BaseWindow),
            new FrameworkPropertyMetadata(WINDOW_TYPE.Default, new PropertyChangedCallback(OnWindowTypeChanged)));

        #region Public Properties

        //State
        public WindowState WindowFrameState
        {
            get { return (WindowState)GetValue(WindowFrameStateProperty); }
            set { SetValue(WindowFrameStateProperty, value); }
        }

        /// <summary>
        /// Runs on every change of WindowFrameState, including the write made by
        /// SaveWindowStateAndPosition, where _savingStates makes the restore return at once.
        /// </summary>
        private static void OnWindowFrameStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var window = source as BaseWindow;
            window.RestoreWindowStateAndPosition(window.WindowFrameBounds, (WindowState)e.NewValue);
        }

        //Bounds
        public Rect WindowFrameBounds
        {
            get { return (Rect)GetValue(WindowFrameBoundsProperty); }
            set { SetValue(WindowFrameBoundsProperty, value); }
        }

        /// <summary>
        /// Rect.Empty has infinite coordinates and negative infinite size, so it is skipped instead
        /// of being passed to the screen lookup.
        /// </summary>
        private static void OnWindowFrameBoundsChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var window = source as BaseWindow;
            Rect rect = (Rect)e.NewValue;
            if (!rect.IsEmpty)
            {
                window.RestoreWindowStateAndPosition(rect, window.WindowFrameState);
            }
        }
        //IsResizable
        public bool IsResizable
        {
            get { return (bool)GetValue(IsResizableProperty); }
            set { SetValue(IsResizableProperty, value); }
        }
        //WindowType
        public WINDOW_TYPE WindowType
        {
            get { return (WINDOW_TYPE)GetValue(WindowTypeProperty); }
            set { SetValue(WindowTypeProperty, value); }
        }

        /// <summary>
        /// Reads the new WindowType and sets Owner, ShowInTaskbar and IsResizable. Every type
        /// except Application and the default case gets Application.Current.MainWindow as owner and
        /// stays out of the taskbar. Only Application, Operation and the default case are
        /// resizable.
        /// </summary>
        private static void OnWindowTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var window = source as BaseWindow;
            if (window != null)
            {
                switch (window.WindowType)
                {
                    case WINDOW_TYPE.Application:
                        window.ShowInTaskbar = true;
                        window.IsResizable = true;
                        break;
                    case WINDOW_TYPE.Operation:
                        window.Owner = Application.Current.MainWindow;
                        window.ShowInTaskbar = false;
                        window.IsResizable = true;
                        break;
                    case WINDOW_TYPE.Property:
                        window.Owner = Application.Current.MainWindow;
                        window.ShowInTaskbar = false;
                        window.IsResizable = false;
                        break;
                    case WINDOW_TYPE.Popup:
                        window.Owner = Application.Current.MainWindow;
                        window.ShowInTaskbar = false;
                        window.IsResizable = false;
                        break;
                    case WINDOW_TYPE.Choice:
                    // Choice and Notification windows also size to their content and open centred
                    // over their owner.
                    case WINDOW_TYPE.Notification:
                        window.Owner = Application.Current.MainWindow;
                        window.ShowInTaskbar = false;
                        window.IsResizable = false;
                        window.SizeToContent = SizeToContent.WidthAndHeight;
                        window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        break;
                    case WINDOW_TYPE.Simple:
                        window.Owner = Application.Current.MainWindow;
                        window.ShowInTaskbar = false;
                        window.IsResizable = false;
                        break;
                    default:
                        window.ShowInTaskbar = true;
                        window.IsResizable = true;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Points the default style key at BaseWindow, so the theme style for this type, with its
        /// named template parts, is applied to the window.
        /// </summary>
        static BaseWindow()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseWindow),
                new FrameworkPropertyMetadata(typeof(BaseWindow)));
        }

        protected BaseWindow()
        {
            Closing += new CancelEventHandler(BaseWindow_Closing);
            // Registered with handledEventsToo set to true, so Escape still reaches
            // BaseWindow_KeyDown when a child control has already marked the key event handled.
            this.AddHandler(Window.KeyDownEvent, new KeyEventHandler(BaseWindow_KeyDown), true);
        }

        /// <summary>
        /// Stores bounds and state into the two frame properties just before the window closes.
        /// </summary>
        private void BaseWindow_Closing(Object sender, CancelEventArgs e)
        {
            SaveWindowStateAndPosition();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each template part is optional. FindName returns null for a missing name, and the
            // cast gives null for an element of another type; in either case that part is simply
            // left unwired.
            this._imageButtonClose = this.Template.FindName("imageButtonClose", this) as ImageButton;
            if (this._imageButtonClose != null)
                this._imageButtonClose.Click += new RoutedEventHandler(CloseButton_Click);

            this._titleBarHitArea = this.Template.FindName("rectHitArea", this) as FrameworkElement;
            if (this._titleBarHitArea != null)
            {
                this._titleBarHitArea.MouseLeftButtonDown += new MouseButtonEventHandler(TitleBarHitArea_MouseLeftButtonDown);
            }

            // Thumb names give the edge they drag. E and W change width, with W also moving Left.
            // S and N change height, with N also moving Top. The two-letter names combine both.
            Thumb _thumbEResize = this.Template.FindName("_thumbEResize", this) as Thumb;
            if (_thumbEResize != null)
                _thumbEResize.DragDelta += new DragDeltaEventHandler(thumbEResize_DragDelta);

            Thumb _thumbWResize = this.Template.FindName("_thumbWResize", this) as Thumb;
            if (_thumbWResize != null)
                _thumbWResize.DragDelta += new DragDeltaEventHandler(thumbWResize_DragDelta);

            Thumb _thumbSResize = this.Template.FindName("_thumbSResize", this) as Thumb;
            if (_thumbSResize != null)
                _thumbSResize.DragDelta += new DragDeltaEventHandler(thumbSResize_DragDelta);

            Thumb _thumbNResize = this.Template.FindName("_thumbNResize", this) as Thumb;
            if (_thumbNResize != null)
                _thumbNResize.DragDelta += new DragDeltaEventHandler(thumbNResize_DragDelta);

            Thumb _thumbESResize = this.Template.FindName("_thumbESResize", this) as Thumb;
            if (_thumbESResize != null)
                _thumbESResize.DragDelta += new DragDeltaEventHandler(thumbESResize_DragDelta);

            Thumb _thumbENResize = this.Template.FindName("_thumbENResize", this) as Thumb;
            if (_thumbENResize != null)
                _thumbENResize.DragDelta += new DragDeltaEventHandler(thumbENResize_DragDelta);

            Thumb _thumbWSResize = this.Template.FindName("_thumbWSResize", this) as Thumb;
            if (_thumbWSResize != null)
                _thumbWSResize.DragDelta += new DragDeltaEventHandler(thumbWSResize_DragDelta);

            Thumb _thumbWNResize = this.Template.FindName("_thumbWNResize", this) as Thumb;
            if (_thumbWNResize != null)
                _thumbWNResize.DragDelta += new DragDeltaEventHandler(thumbWNResize_DragDelta);
        }

        #region Public Methods
        /// <summary>
        /// Starts as Cancel; derived windows set it through the protected _promptResult field.
        /// </summary>
        public PROMPT_RESULT PromptResult
        {
            get { return _promptResult; }
        }

        /// <summary>
        /// Copies each binding into this window's InputBindings; the foreach cast requires every
        /// entry to be a KeyBinding.
        /// </summary>
        public void AddKeyBindings(InputBindingCollection inputBindings)
        {
            foreach (KeyBinding keyBinding in inputBindings)
            {
                this.InputBindings.Add(keyBinding);
            }
        }

        /// <summary>
        /// Returns at once while SaveWindowStateAndPosition is writing the frame properties.
        /// Otherwise it fits windowRect into the working area of the screen nearest its top-left
        /// corner. Rect is a struct, so the adjustments below change only this local copy.
        /// </summary>
        public void RestoreWindowStateAndPosition(Rect windowRect, WindowState windowState)
        {
            if (_savingStates)
            {
                return;
            }

            // The top-left corner is truncated to whole pixels to pick the screen.
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.GetWorkingArea(
                new System.Drawing.Point((int)windowRect.Left, (int)windowRect.Top));

            // A Left of exactly 0 counts as no stored position. The else branch then only sizes
            // and centres the window instead of placing it.
            if (windowRect.Left != 0)
            {
                // A Left or Top outside the working area snaps to the area's left or top edge.
                // Example: with an area of 0,0,1920,1040, a Left of 2500 becomes X 0.
                if (windowRect.Left < rect.Left || windowRect.Left > rect.Left + rect.Width)
                    windowRect.X = rect.Left;

                if (windowRect.Top < rect.Top || windowRect.Top > rect.Top + rect.Height)
                    windowRect.Y = rect.Top;

                // Width and height are then cut so the window ends at the area's right and bottom
                // edges. Example: Left 1500 and Width 800 in a 1920-wide area give Width 420.
                if ((windowRect.Left + windowRect.Width) > (rect.Left + rect.Width))
                    windowRect.Width = (rect.Left + rect.Width) - windowRect.Left;

                if ((windowRect.Top + windowRect.Height) > (rect.Top + rect.Height))
                    windowRect.Height = (rect.Top + rect.Height) - windowRect.Top;

                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = windowRect.Left;
                Top = windowRect.Top;
                Width = windowRect.Width;
                Height = windowRect.Height;

                // A minimized state is not applied, so the window appears in its normal or
                // maximized state.
                if (windowState != WindowState.Minimized)
                    WindowState = windowState;
            }
            else
            {
                Width = windowRect.Width;
                Height = windowRect.Height;

                // Only the size is capped to the working area; placement is left to CenterScreen.
                if (Width > rect.Width)
                    Width = rect.Width;

                if (Height > rect.Height)
                    Height = rect.Height;

                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// Called on Closing and, for resizable PropertyWindows, on every size change.
        /// </summary>
        public void SaveWindowStateAndPosition()
        {
            // Set first because both property writes below fire change callbacks that call
            // RestoreWindowStateAndPosition. The flag makes those calls return instead of moving
            // the window while it is being read.
            _savingStates = true;

            // RestoreBounds gives the normal-state rectangle even while the window is maximized or
            // minimized.
            WindowFrameBounds = RestoreBounds;
            // A minimized window is stored as Normal. Other states are written only when they
            // differ, which avoids a needless change callback.
            if (this.WindowState == WindowState.Minimized)
                WindowFrameState = WindowState.Normal;
            else
            {
                if (WindowFrameState != WindowState)
                    WindowFrameState = WindowState;
            }

            _savingStates = false;
        }

        /// <summary>
        /// DragMove throws InvalidOperationException when the left button is not pressed; the empty
        /// catch ignores that and any other exception from it.
        /// </summary>
        protected void TitleBarHitArea_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            {
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Escape closes every window type except Application and marks the key as handled.
        /// </summary>
        private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && WindowType != WINDOW_TYPE.Application)
            {
                Close();
                e.Handled = true;
            }
        }

        protected void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void thumbEResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowWidth(e.HorizontalChange);
        }

        private void thumbWResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowLeft(e.HorizontalChange);
        }

        private void thumbSResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowHeight(e.VerticalChange);
        }

        private void thumbNResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowTop(e.VerticalChange);
        }

        private void thumbESResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowWidth(e.HorizontalChange);
            changeWindowHeight(e.VerticalChange);
        }

        private void thumbENResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowWidth(e.HorizontalChange);
            changeWindowTop(e.VerticalChange);
        }

        private void thumbWSResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowLeft(e.HorizontalChange);
            changeWindowHeight(e.VerticalChange);
        }

        private void thumbWNResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            changeWindowLeft(e.HorizontalChange);
            changeWindowTop(e.VerticalChange);
        }

        /// <summary>
        /// Clamps Width plus the drag delta into MinWidth..MaxWidth and assigns it only on change.
        /// Example: Width 400, MinWidth 200 and delta -250 give 150, which is clamped to 200.
        /// </summary>
        private void changeWindowWidth(double horizontalChange)
        {
            double t = rangeCheck(this.Width + horizontalChange, this.MinWidth, this.MaxWidth);

            if (this.Width != t)
            {
                this.Width = t;
            }
        }

        private void changeWindowHeight(double verticalChange)
        {
            double t = rangeCheck(this.Height + verticalChange, this.MinHeight, this.MaxHeight);

            if (this.Height != t)
            {
                this.Height = t;
            }
        }

        /// <summary>
        /// Drags the west edge: a positive delta shrinks Width and moves Left right by the same
        /// amount. Example: Width 400 and delta +50 give Width 350 and Left increased by 50. When
        /// Width already sits at the limit, t equals Width and neither value changes.
        /// </summary>
        private void changeWindowLeft(double horizontalChange)
        {
            double t = rangeCheck(this.Width - horizontalChange, this.MinWidth, this.MaxWidth);

            if (this.Width != t)
            {
                //this.Left는 왼쪽으로 갈수록 줄어들고 오른쪽으로 갈수록 커진다
                this.Left += horizontalChange;
                this.Width = t;
            }
        }

        /// <summary>
        /// Works like changeWindowLeft for the north edge: a positive delta lowers the window's top
        /// and shrinks Height.
        /// </summary>
        private void changeWindowTop(double verticalChange)
        {
            double t = rangeCheck(this.Height - verticalChange, this.MinHeight, this.MaxHeight);

            if (this.Height != t)
            {
                this.Top += verticalChange;
                this.Height = t;
            }
        }

        /// <summary>
        /// min is tested first, so a value below min returns min even when min exceeds max.
        /// </summary>
        private double rangeCheck(double value, double min, double max)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;

            return value;
        }
        #endregion

        /// <summary>
        /// Protected so derived windows can set the result exposed by PromptResult; it stays Cancel
        /// when nothing sets it before closing.
        /// </summary>
        protected PROMPT_RESULT _promptResult = PROMPT_RESULT.Cancel;
        /// <summary>
        /// True only while SaveWindowStateAndPosition runs.
        /// </summary>
        private bool _savingStates;
    }
}
