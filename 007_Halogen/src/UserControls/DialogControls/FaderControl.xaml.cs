using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
    /// <summary>
    /// Interaction logic for FaderControl.xaml
    /// </summary>
    public partial class FaderControl : System.Windows.Controls.UserControl
    {

        #region Dependency properties

        /// <summary>
        /// Nothing in this class reacts to a change of Value; the drag writes the view model's
        /// RatioValue instead.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
           "Value", typeof(float), typeof(FaderControl), new FrameworkPropertyMetadata(-10000f));

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Elsalix")]
        public float Value
        {
            get { return (float)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// ControlLength drives Height, whatever the orientation; rotation for Horizontal does not
        /// swap it with ControlWidth.
        /// </summary>
        public static readonly DependencyProperty ControlLengthProperty = DependencyProperty.Register(
           "ControlLength", typeof(float), typeof(FaderControl), new FrameworkPropertyMetadata(0f, new PropertyChangedCallback(OnControlLengthChanged)));

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Elsalix")]
        public float ControlLength
        {
            get { return (float)GetValue(ControlLengthProperty); }
            set { SetValue(ControlLengthProperty, value); }
        }
        public static readonly DependencyProperty ControlWidthProperty = DependencyProperty.Register(
           "ControlWidth", typeof(float), typeof(FaderControl), new FrameworkPropertyMetadata(0f, new PropertyChangedCallback(OnControlWidthChanged)));

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Elsalix")]
        public float ControlWidth
        {
            get { return (float)GetValue(ControlWidthProperty); }
            set { SetValue(ControlWidthProperty, value); }
        }

        /// <summary>
        /// Called when [Control Length changed].
        /// </summary>
        /// <param name="o">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnControlLengthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FaderControl faderControl = o as FaderControl;
            // The callback is registered only for FaderControl, so the cast always yields a
            // FaderControl here.
            faderControl.Height = (float)e.NewValue;
        }

        /// <summary>
        /// Called when [Control Width changed].
        /// </summary>
        /// <param name="o">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnControlWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FaderControl faderControl = o as FaderControl;
            faderControl.Width = (float)e.NewValue;
        }

        #endregion 

        #region Orientation Properties and events

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(FaderControl), new FrameworkPropertyMetadata(Orientation.Vertical, new PropertyChangedCallback(OnOrientationChanged)));

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        /// <value>The orientation.</value>
        [Category("Elsalix")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Called when [orientation changed].
        /// </summary>
        /// <param name="o">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnOrientationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The orientation is copied into a plain field because updateFaderInBG runs on a
            // worker thread, and reading a dependency property off the UI thread throws.
            FaderControl faderControl = o as FaderControl;
            faderControl._orientation = (Orientation)e.NewValue;
            // Horizontal turns the drawn fader 90 degrees; the drag then reads X movement instead
            // of Y.
            faderControl._rotateTransformControl.Angle = faderControl._orientation == Orientation.Horizontal ? 90 : 0;
        }

        /// <summary>
        /// Handles the DataContextChanged event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Dragging requires a DataContext that implements IBaseSpinner; with any other
            // DataContext this field is null and the background update dereferences it.
            this._baseSpinnerVM = this.DataContext as IBaseSpinner;
        }

        #endregion


        #region FaderControl methods

        /// <summary>
        /// The radius of square which bounds FaderControl mouse hit area.
        /// </summary>
        private const int _hitSize = 1;

        /// <summary>
        /// Hold FaderControl mouse down position.
        /// </summary>
        private Point _startPosition;
        /// <summary>
        /// Holds last mouse position
        /// </summary>
        private Point _lastPosition;

        /// <summary>
        /// Must match the OrientationProperty default, since the change callback does not fire for
        /// the default value.
        /// </summary>
        private Orientation _orientation = Orientation.Vertical;

        /// <summary>
        /// Ratio value of parameter
        /// </summary>
        private IBaseSpinner _baseSpinnerVM;
        /// <summary>
        /// flag to check if mouse moved to much in the startposition
        /// </summary>
        private bool _moveFaderOk;

        /// <summary>
        /// Initializes a new instance of the <see cref="FaderControl"/> class.
        /// </summary>
        public FaderControl()
        {
            InitializeComponent();

            // Register FaderControl mouse events.
            CursorHelper.SetOnElement(ElsalixCursorType.HAND_OPEN, this);
            // Preview (tunnelling) events reach the fader before any child element in its XAML can
            // handle the mouse.
            this.PreviewMouseDown += new MouseButtonEventHandler(FaderControl_MouseDown);
            this.PreviewMouseUp += new MouseButtonEventHandler(FaderControl_MouseUp);
            this.PreviewMouseMove += new MouseEventHandler(FaderControl_MouseMove);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(UserControl_DataContextChanged);
        }

        /// <summary>
        /// Handles the MouseDown event of the FaderControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void FaderControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The press point anchors the 1 pixel dead zone; the last point is the base for each
            // delta.
            this._startPosition = e.GetPosition(this);
            this._lastPosition = _startPosition;
            CursorHelper.SetOnElement(ElsalixCursorType.HAND_CLOSE, this);
            ((FrameworkElement)sender).CaptureMouse();
            // While the button is held, losing capture triggers an immediate recapture, so the
            // drag continues until mouse up.
            Mouse.AddLostMouseCaptureHandler(this, OnMouseCaptureLost);
            // Lets the first move after the press start a worker.
            _moveFaderOk = true; // set to true to set first value;
        }

        /// <summary>
        /// Handles the MouseUp event of the FaderControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void FaderControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The handler is removed before releasing capture; otherwise ReleaseMouseCapture
            // raises LostMouseCapture and OnMouseCaptureLost would capture the mouse again.
            Mouse.RemoveLostMouseCaptureHandler(this, OnMouseCaptureLost);
            ((FrameworkElement)sender).ReleaseMouseCapture();

            CursorHelper.SetOnElement(ElsalixCursorType.HAND_OPEN, this);
            _moveFaderOk = false;
        }

        /// <summary>
        /// Handles the MouseMove event of the FaderControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void FaderControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.IsMouseCaptured)
            {
                if (_moveFaderOk)
                {
                    // Clearing the flag before starting the worker keeps at most one update in
                    // flight. Moves that arrive meanwhile are dropped, but their distance is not
                    // lost because the next delta is measured from _lastPosition.
                    _moveFaderOk = false;

                    Point curPos = e.GetPosition(this);

                    // Move fader in background thread.
                    Elsalix.VelveTia.Utilities.WorkerThreadHelper.RunInBackground(updateFaderInBG, curPos, updateFaderDone);
                }
            }
        }


        /// <summary>
        /// Called when [mouse capture lost].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void OnMouseCaptureLost(object sender, MouseEventArgs e)
        {
            // Keeps the fader owning the mouse until FaderControl_MouseUp removes this handler.
            this.CaptureMouse();
        }

        #region Mouse event  methods

        /// <summary>
        /// Update fader value in background.
        /// </summary>
        /// <param name="Sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        void updateFaderInBG(object Sender, DoWorkEventArgs e)
        {
            // The dead zone is tested against the press point, not the last point. Once past it,
            // small moves count, but returning within 1 pixel of the press point freezes the value
            // again.
            Point curPos = (Point)e.Argument;

            // If mouse pos > 1 pixel in either direction move fader.
            if (curPos.X > this._startPosition.X + 1 || curPos.X < this._startPosition.X - 1 ||
                curPos.Y > this._startPosition.Y + 1 || curPos.Y < this._startPosition.Y - 1)
            {
                double deltaX = curPos.X - _lastPosition.X;
                // Screen Y grows downward, so Y is inverted: moving up gives a positive delta and
                // raises the value.
                double deltaY = _lastPosition.Y - curPos.Y;

                // Only the axis along the fader counts; movement across it is ignored.
                double sum = _orientation == Orientation.Vertical ? deltaY : deltaX;
                float oldValue = this._baseSpinnerVM.RatioValue;
                float newValue = 0f;

                if (sum > 0)
                {
                    // Sqrt(Pow(sum, 2)) is just |sum|, so 200 pixels of travel spans the whole 0
                    // to 1 range. For example, 50 px up from 0.3 gives 0.55.
                    newValue = this._baseSpinnerVM.RatioValue + ((float)(Math.Sqrt(Math.Pow(sum, 2)) / 200));
                    if (newValue > 1)
                    {
                        newValue = 1;
                    }
                }
                else if (sum < 0)
                {
                    newValue = this._baseSpinnerVM.RatioValue - ((float)(Math.Sqrt(Math.Pow(sum, 2)) / 200));
                    if (newValue < 0)
                    {
                        newValue = 0;
                    }
                }

                // When sum is 0, newValue keeps its 0 default, so nothing is written.
                if (sum != 0)
                {
                    this._baseSpinnerVM.RatioValue = newValue;

                    // _lastPosition advances only when the value really changed. Movement past a
                    // limit therefore accumulates: after overshooting 1 by 40 px, the pointer must
                    // come back those 40 px before the value drops.
                    if (oldValue != this._baseSpinnerVM.RatioValue)
                    {
                        _lastPosition = curPos;
                    }
                }
            }
        }

        /// <summary>
        /// Controls mouse move event (Enable next mouse move)
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        void updateFaderDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-arms FaderControl_MouseMove so the next move can start another worker.
            _moveFaderOk = true;
        }
        #endregion

        #endregion

    }
}
