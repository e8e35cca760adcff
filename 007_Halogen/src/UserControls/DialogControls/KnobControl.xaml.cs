/*
 * Turns a float Value into knob rotation, and turns mouse drags into changes to the RatioValue of
 * the IBaseSpinner found in the DataContext. A press records the start point and captures the
 * mouse. While no earlier update is pending, each move hands the pointer position to
 * WorkerThreadHelper.RunInBackground; its work callback changes RatioValue and its completion
 * callback allows the next move. The handlers share _startPosition, _lastPosition and _moveOk, and
 * release clears _moveOk and drops the capture.
 */
namespace Elsalix.Rooster.View.UserControls.DialogControls
{
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using Elsalix.Rooster.ViewModel.Enums;
  using Elsalix.Rooster.ViewModel.Interfaces;
  using Elsalix.VelveTia.Utilities;
  using Elsalix.BridaNix.Utilities;

  /// <summary>
  /// Provides a functioning rotary knob used when in Edit mode.
  /// </summary>
  public partial class KnobControl : UserControl
  {
    // === static members ===
    /// <summary>
    /// Identifies the Category dependency property.
    /// </summary>
    public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register(
      "Category",
      typeof(PARAMETER_CATEGORY),
      typeof(KnobControl),
      new FrameworkPropertyMetadata(default(PARAMETER_CATEGORY), OnCategoryChanged));

    /// <summary>
    /// Identifies the Value dependency property.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
      "Value",
      typeof(float),
      typeof(KnobControl),
      new FrameworkPropertyMetadata(-10000f, OnValueChanged));

    // === members ===
    private const int _hitSize = 1;
    /// <summary>
    /// Press point; a move counts only once it is more than _hitSize away from this point on either
    /// axis.
    /// </summary>
    private Point _startPosition;
    /// <summary>
    /// Point the last accepted step was measured from; it advances only when a step changed
    /// RatioValue, so moves at a clamped end keep adding up from the same point.
    /// </summary>
    private Point _lastPosition;
    /// <summary>
    /// True while the mouse is pressed and no update is pending; MouseMove clears it before
    /// starting one and updateValueDone sets it back, so moves arriving meanwhile are dropped.
    /// </summary>
    private bool _moveOk;
    /// <summary>
    /// Null when the DataContext is not an IBaseSpinner; dragging relies on it being set.
    /// </summary>
    private IBaseSpinner _baseSpinnerVM;

    // === constructors ===
    /// <summary>
    /// Initializes a new instance of the KnobControl class
    /// </summary>
    public KnobControl()
    {
      InitializeComponent();

      CursorHelper.SetOnElement(ElsalixCursorType.Normal, this);

      this.MouseDown += this.KnobControl_MouseDown;
      this.MouseUp += this.KnobControl_MouseUp;
      this.MouseMove += this.KnobControl_MouseMove;
      this.DataContextChanged += this.UserControl_DataContextChanged;
    }

    // === properties ===
    /// <summary>
    /// Gets or sets the Category of the knob
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("Elsalix")]
    [Bindable(true)]
    public PARAMETER_CATEGORY Category
    {
      get { return (PARAMETER_CATEGORY)this.GetValue(CategoryProperty); }
      set { this.SetValue(CategoryProperty, value); }
    }

    /// <summary>
    /// Gets or sets the value of the knob
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("Elsalix")]
    [Bindable(true)]
    public float Value
    {
      get
      {
        return (float)this.GetValue(ValueProperty);
      }

      set
      {
        this.SetValue(ValueProperty, value);
      }
    }

    // === methods ===
    private static void OnCategoryChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      KnobControl uc = o as KnobControl;
      if (uc == null)
      {
        return;
      }

      // Values without a case leave the current fill as it is; each brush comes from RH under a
      // key chosen per category.
      switch (uc.Category)
      {
        case PARAMETER_CATEGORY.Level:
          uc._pathHalfCircle.Fill = (System.Windows.Media.Brush)RH.Get("Brush.BlockParameter.Category.Gain");
          break;
        case PARAMETER_CATEGORY.DefiningFrequency:
          uc._pathHalfCircle.Fill = (System.Windows.Media.Brush)RH.Get("Brush.BlockParameter.Category.Frequency");
          break;
        case PARAMETER_CATEGORY.DefiningTime:
          uc._pathHalfCircle.Fill = (System.Windows.Media.Brush)RH.Get("Brush.BlockParameter.Category.Time");
          break;
        case PARAMETER_CATEGORY.Miscellaneous:
          uc._pathHalfCircle.Fill = (System.Windows.Media.Brush)RH.Get("Brush.BlockParameter.Category.Misc");
          break;
        case PARAMETER_CATEGORY.Linking:
          uc._pathHalfCircle.Fill = (System.Windows.Media.Brush)RH.Get("Brush.BlockParameter.Category.Linking");
          break;
      }
    }

    private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      KnobControl uc = o as KnobControl;
      if (uc == null)
      {
        return;
      }

      float newval = (float)e.NewValue;
      // Zero, negative values and the -10000 default all draw the knob at its low stop.
      if (newval <= 0)
      {
        uc._rotateTransformFill.Angle = 30;
        uc._rotateTransformMarker.Angle = 0 - 59;
      }
      else
      {
        // Value is scaled at 119 degrees per unit with no upper clamp; for example 0.5 gives 59.5,
        // so the fill sits at 89.5 and the marker at 0.5, while 1 gives 149 and 60.
        double ratio = 119 * (float)e.NewValue;
        uc._rotateTransformFill.Angle = 30 + ratio;
        uc._rotateTransformMarker.Angle = ratio - 59;
      }
    }

    /// <summary>
    /// Subscribe to when the data context changes. This is the case when used in a DataTemplate
    /// </summary>
    /// <param name="sender">the object.</param>
    /// <param name="e">the event args.</param>
    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Runs again on each DataContext change, so dragging always acts on the spinner that is
      // current.
      this._baseSpinnerVM = this.DataContext as IBaseSpinner;
    }

    #region Input Capture Helpers

    private void KnobControl_MouseDown(object sender, MouseButtonEventArgs e)
    {
      this._startPosition = e.GetPosition(this);
      // Setting both points together makes the first step measure from the press.
      this._lastPosition = this._startPosition;

      CursorHelper.SetOnElement(ElsalixCursorType.PointingHand, this);
      ((FrameworkElement)sender).CaptureMouse();
      // Stays registered until release, so any loss of capture in between is undone by
      // OnMouseCaptureLost.
      Mouse.AddLostMouseCaptureHandler(this, this.OnMouseCaptureLost);
      this._moveOk = true;
    }

    private void KnobControl_MouseUp(object sender, MouseButtonEventArgs e)
    {
      // Removed before releasing capture, otherwise the release itself would raise the
      // lost-capture handler and recapture the mouse.
      Mouse.RemoveLostMouseCaptureHandler(this, this.OnMouseCaptureLost);
      ((FrameworkElement)sender).ReleaseMouseCapture();

      CursorHelper.SetOnElement(ElsalixCursorType.Normal, this);
      this._moveOk = false;
    }

    private void KnobControl_MouseMove(object sender, MouseEventArgs e)
    {
      if (this.IsMouseCaptured)
      {
        if (this._moveOk)
        {
          // Cleared before scheduling so only one update is in flight; the position is read here
          // from the event and passed in as the work argument.
          this._moveOk = false;
          var position = e.GetPosition(this);

          WorkerThreadHelper.RunInBackground(this.updateValueInBG, position, this.updateValueDone);
        }
      }
    }

    private void OnMouseCaptureLost(object sender, MouseEventArgs e)
    {
      // Takes the capture back so a drag keeps receiving moves even if capture is taken away
      // before the button is released.
      this.CaptureMouse();
    }

    private void updateValueInBG(object Sender, DoWorkEventArgs e)
    {
      Point position = (Point)e.Argument;

      //// Omit the jitter below threshold.
      if ((position.X > this._startPosition.X + _hitSize) || (position.X < this._startPosition.X - _hitSize)
        || (position.Y > this._startPosition.Y + _hitSize) || (position.Y < this._startPosition.Y - _hitSize))
      {
        // Deltas are measured from the last accepted point, not from the press point.
        double accelX = position.X - this._lastPosition.X;
        double accelY = position.Y - this._lastPosition.Y;
        // Rightward and upward moves give a positive accel because WPF Y grows downward; for
        // example dx 6 and dy -8 give 14, which is an increase.
        double accel = accelX - accelY;
        float startVal = this._baseSpinnerVM.RatioValue;
        float tempVal = 0;
        // The step size is the straight-line distance divided by 200, whichever way the move goes;
        // in the example the distance is 10, so RatioValue rises by 0.05, and results are clamped
        // to [0, 1].
        if (accel > 0)
        {
          //// Increment
          tempVal = this._baseSpinnerVM.RatioValue + (float)System.Math.Sqrt(System.Math.Pow(accelX, 2) + System.Math.Pow(accelY, 2)) / 200;
          if (tempVal > 1)
          {
            tempVal = 1;
          }
        }
        else if (accel < 0)
        {
          //// Decrement
          tempVal = this._baseSpinnerVM.RatioValue - (float)System.Math.Sqrt(System.Math.Pow(accelX, 2) + System.Math.Pow(accelY, 2)) / 200;
          if (tempVal < 0)
          {
            tempVal = 0;
          }
        }

        // accel is zero when dx equals dy, as in a diagonal down-right move, and then nothing
        // changes.
        if (accel != 0)
        {
          this._baseSpinnerVM.RatioValue = tempVal;

          //// We've changed the ratio value
          if (startVal != this._baseSpinnerVM.RatioValue)
          {
            //// Only change the last position if the mouse moved
            this._lastPosition = position;
          }
        }
      }
    }

    private void updateValueDone(object sender, RunWorkerCompletedEventArgs e)
    {
      // Reopens the gate for the next MouseMove once the work has finished.
      this._moveOk = true;
    }
    #endregion
  }
}
