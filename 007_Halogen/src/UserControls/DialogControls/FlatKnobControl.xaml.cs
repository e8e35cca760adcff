using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
    /// <summary>
    /// Interaction logic for FlatKnobControl.xaml
    /// </summary>
    public partial class FlatKnobControl : System.Windows.Controls.UserControl
    {
        #region KnobControl Category Properties and Events

        /// <summary>
        /// Setting Category to its default value fires no callback, so the fill keeps the brush
        /// given in XAML until a different category is set.
        /// </summary>
        public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register(
            "Category", typeof(Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY), typeof(FlatKnobControl),
            new FrameworkPropertyMetadata((Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY)0, new PropertyChangedCallback(OnCategoryChanged)));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Elsalix")]
        [Bindable(true)]
        public Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY Category
        {
            get { return (Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY)GetValue(CategoryProperty); }
            set { SetValue(CategoryProperty, value); }
        }

        private static void OnCategoryChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FlatKnobControl knobControl = o as FlatKnobControl;
            if (knobControl != null)
            {
                // Categories not listed here leave the current background unchanged.
                switch (knobControl.Category)
                {
                    case Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY.GAIN:
                        knobControl._borderFill.Background = (Brush)Elsalix.VelveTia.Utilities.RH.Get("Brush.BlockParameter.Category.Gain_Bar");
                        break;

                    case Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY.FREQUENCY:
                        knobControl._borderFill.Background = (Brush)Elsalix.VelveTia.Utilities.RH.Get("Brush.BlockParameter.Category.Frequency_Bar");
                        break;

                    case Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY.TIME:
                        knobControl._borderFill.Background = (Brush)Elsalix.VelveTia.Utilities.RH.Get("Brush.BlockParameter.Category.Time_Bar");
                        break;

                    case Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY.MISC:
                        knobControl._borderFill.Background = (Brush)Elsalix.VelveTia.Utilities.RH.Get("Brush.BlockParameter.Category.Misc_Bar");
                        break;

                    case Elsalix.Rooster.ViewModel.Enums.PARAMETER_CATEGORY.LINKING:
                        knobControl._borderFill.Background = (Brush)Elsalix.VelveTia.Utilities.RH.Get("Brush.BlockParameter.Category.Linking_Bar");
                        break;
                }
            }
        }

        #endregion

        #region KnobControl Value properties and Events

        /// <summary>
        /// The default of -10000 is non-positive, so it gives an empty fill until a real value
        /// arrives.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(float), typeof(FlatKnobControl), new FrameworkPropertyMetadata(-10000f, new PropertyChangedCallback(OnValueChanged)));

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Elsalix")]
        [Bindable(true)]
        public float Value
        {
            get { return (float)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Called when [value changed].
        /// </summary>
        /// <param name="o">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FlatKnobControl knobControl = o as FlatKnobControl;
            if (knobControl != null)
            {
                // Scale by the knob width, there will be a margin of 1 pixel inside the border,
                //  so we move the grid margin by 1
                float width = (float)e.NewValue;
                // Value scales the fill across KNOB_WIDTH, and only non-positive values are
                // clamped. For example, 0.5 gives a 33.5 px fill with the marker at 34.5 px.
                double borderWidth = width > 0 ? KNOB_WIDTH * width : 0;

                knobControl._borderFill.Width = borderWidth;
                // The extra pixel clears the 1 pixel margin inside the border, so the marker sits
                // just after the fill.
                knobControl._gridMarker.Margin = new Thickness(borderWidth + 1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Handles the DataContextChanged event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Dragging requires a DataContext that implements IBaseSpinner; with any other
            // DataContext this field is null and updateValueInBG dereferences it.
            this._baseSpinnerVM = this.DataContext as IBaseSpinner;
        }

        #endregion

        #region KnobControl methods

        /// <summary>
        /// The radius of square which bounds KnobControl mouse hit area.
        /// </summary>
        private const int _hitSize = 1;
        /// <summary>
        /// The widht of the knob
        /// </summary>
        private const double KNOB_WIDTH = 67;

        /// <summary>
        /// Hold KnobControl mouse down position.
        /// </summary>
        private Point _startPosition;
        /// <summary>
        /// Holds last mouse position
        /// </summary>
        private Point _lastPosition;
        /// <summary>
        /// flag to check if mouse moved to much in the startposition
        /// </summary>
        private bool _moveOk;
        /// <summary>
        /// Ratio value of parameter
        /// </summary>
        private IBaseSpinner _baseSpinnerVM;


        /// <summary>
        /// Initializes a new instance of the <see cref="FlatKnobControl"/> class.
        /// </summary>
        public FlatKnobControl()
        {
            InitializeComponent();

            // Register KnobControl mouse events.
            CursorHelper.SetOnElement(ElsalixCursorType.HAND_OPEN, this);
            // These are bubbling events, unlike the fader's Preview events, so a child that
            // handles the mouse first keeps the knob from seeing it.
            this.MouseDown += new MouseButtonEventHandler(KnobControl_MouseDown);
            this.MouseUp += new MouseButtonEventHandler(KnobControl_MouseUp);
            this.MouseMove += new MouseEventHandler(KnobControl_MouseMove);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(UserControl_DataContextChanged);
        }

        /// <summary>
        /// Handles the MouseDown event of the KnobControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void KnobControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _startPosition = e.GetPosition(this);
            _lastPosition = _startPosition;
            CursorHelper.SetOnElement(ElsalixCursorType.HAND_CLOSE, this);
            ((FrameworkElement)sender).CaptureMouse();
            // While the button is held, losing capture triggers an immediate recapture, so the
            // drag continues until mouse up.
            Mouse.AddLostMouseCaptureHandler(this, OnMouseCaptureLost);
            _moveOk = true; // set to true to set first value;
        }

        /// <summary>
        /// Handles the MouseUp event of the KnobControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void KnobControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The handler is removed before releasing capture; otherwise the release would trigger
            // OnMouseCaptureLost and capture the mouse again.
            Mouse.RemoveLostMouseCaptureHandler(this, OnMouseCaptureLost);
            ((FrameworkElement)sender).ReleaseMouseCapture();

            CursorHelper.SetOnElement(ElsalixCursorType.HAND_OPEN, this);
            _moveOk = false;
        }

        /// <summary>
        /// Handles the MouseMove event of the KnobControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void KnobControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseCaptured)
            {
                if (_moveOk)
                {
                    // At most one worker runs at a time. Dropped moves are not lost, because the
                    // next delta is measured from _lastPosition.
                    _moveOk = false;

                    Point curPos = e.GetPosition(this);

                    // Move knob in background thread.
                    Elsalix.VelveTia.Utilities.WorkerThreadHelper.RunInBackground(updateValueInBG, curPos, updateValueDone);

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
            this.CaptureMouse();
        }

        #region Mouse move methods

        /// <summary>
        /// Update knob value in background.
        /// </summary>
        /// <param name="Sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        void updateValueInBG(object Sender, DoWorkEventArgs e)
        {
            // The 1 pixel dead zone is tested against the press point, not the last point.
            Point curPos = (Point)e.Argument;

            // If mouse pos > 1 pixel in either direction move dial.
            if (curPos.X > this._startPosition.X + 1 || curPos.X < this._startPosition.X - 1 ||
                curPos.Y > this._startPosition.Y + 1 || curPos.Y < this._startPosition.Y - 1)
            {
                double deltaX = curPos.X - _lastPosition.X;
                double deltaY = curPos.Y - _lastPosition.Y;

                // Only the sign is taken from this: right or up raises the value, left or down
                // lowers it. Equal right and down movement gives 0 and no change.
                double sum = deltaX - deltaY;
                float oldValue = this._baseSpinnerVM.RatioValue;
                float newValue = 0;

                if (sum > 0)
                {
                    // The step size is the straight-line distance, so 200 px moves across the full
                    // range. For example, 30 px right and 40 px down gives sum -10, a step of 50 /
                    // 200 = 0.25 downward.
                    newValue = this._baseSpinnerVM.RatioValue + ((float)Math.Sqrt(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2)) / 200);
                    if (newValue > 1)
                    {
                        newValue = 1;
                    }
                }
                else if (sum < 0)
                {
                    newValue = this._baseSpinnerVM.RatioValue - ((float)Math.Sqrt(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2)) / 200);
                    if (newValue < 0)
                    {
                        newValue = 0;
                    }
                }

                if (sum != 0)
                {
                    this._baseSpinnerVM.RatioValue = newValue;

                    // _lastPosition advances only when the value changed, so overshoot past 0 or 1
                    // must be undone before the value moves back.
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
        void updateValueDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-arms KnobControl_MouseMove so the next move can start another worker.
            _moveOk = true;
        }

        #endregion

        #endregion

    }
}
