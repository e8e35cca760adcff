namespace Elsalix.Rooster.View.UserControls.DialogControls
{
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using System.Windows.Media.Animation;
  using System.Windows.Threading;
  using Elsalix.Rooster.ViewModel.Interfaces;
  using Elsalix.BridaNix.Utilities;

  /// <summary>
  /// General purpose spinner control used when in Editing mode.
  /// </summary>
  public partial class SpinnerControl : UserControl
  {
    // === static members ===
    /// <summary>
    /// Identifies the AccelerationValue dependency property.
    /// </summary>
    public static readonly DependencyProperty AccelerationValueProperty = DependencyProperty.Register(
      "AccelerationValue",
      typeof(double),
      typeof(SpinnerControl),
      new FrameworkPropertyMetadata(-10000d, OnAccelerationValueChanged));

    /// <summary>
    /// Identifies the Value dependency property.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
      "Value",
      typeof(string),
      typeof(SpinnerControl),
      new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Identifies the RatioValue dependency property.
    /// </summary>
    public static readonly DependencyProperty RatioValueProperty = DependencyProperty.Register(
      "RatioValue",
      typeof(float),
      typeof(SpinnerControl),
      new FrameworkPropertyMetadata(-10000f));

    /// <summary>
    /// Identifies the ShowToolTip dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowToolTipProperty = DependencyProperty.Register(
      "ShowToolTip",
      typeof(bool),
      typeof(SpinnerControl),
      new FrameworkPropertyMetadata(false));

    // === members ===
    private bool _isIncrementing = true;
    private DispatcherTimer _timerStartAcceleration;
    private bool _isAccelerating;

    // === constructors ===
    /// <summary>
    /// Initializes a new instance of the SpinnerControl class
    /// </summary>
    public SpinnerControl()
    {
      this.InitializeComponent();

      this._timerStartAcceleration = new DispatcherTimer();
      // This is the hold delay. A press shorter than 500 ms stops the timer in MouseLeftButtonUp
      // and never accelerates.
      this._timerStartAcceleration.Interval = System.TimeSpan.FromMilliseconds(500);
      this._timerStartAcceleration.Tick += new System.EventHandler(this.timerStartAcceleration_Tick);

      this.PreviewKeyDown += this.SpinnerControl_PreviewKeyDown;
      this.LostKeyboardFocus += this.SpinnerControl_LostKeyboardFocus;

      // handledEventsToo is true because Button marks the left-button events as handled while
      // raising Click. Without it these handlers would never run.
      this._buttonIncrement.AddHandler(Button.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.Button_MouseLeftButtonDown), true);
      this._buttonIncrement.AddHandler(Button.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.Button_MouseLeftButtonUp), true);

      this._buttonDecrement.AddHandler(Button.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.Button_MouseLeftButtonDown), true);
      this._buttonDecrement.AddHandler(Button.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.Button_MouseLeftButtonUp), true);
    }

    // === methods ===
    /// <summary>
    /// Subscribe to loss of keyboard focus for better user feedback.
    /// </summary>
    /// <param name="sender">the object that we subscribed.</param>
    /// <param name="e">additional event information.</param>
    private void SpinnerControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      // *** Reset our TextBox just in case they didn't hit carriage return ***
      // *** First, you need to update the binding because text isn't actually bound yet. ***
      BindingExpression b = this.textboxValue.GetBindingExpression(TextBox.TextProperty);
      // The view model must parse the typed text before UpdateTarget runs. Reversing the order
      // would overwrite the text before it is read.
      IBaseSpinner baseKnobVM = this.DataContext as IBaseSpinner;

      if (baseKnobVM != null)
      {
        baseKnobVM.UpdateScaledValue(this.textboxValue.Text);
      }

      // This pulls the bound source value back into the box, replacing whatever was typed.
      b.UpdateTarget();
    }

    /// <summary>
    /// Supports selecting all the input
    /// </summary>
    /// <param name="sender">the sending object</param>
    /// <param name="e">the event arg</param>
    private void SpinnerControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Return commits the text the same way a focus loss does. If the input is rejected, or the
      // DataContext is not an IBaseSpinner, the text is selected for retyping. The key is not
      // marked handled.
      if (e.Key == Key.Return)
      {
        // *** First, you need to update the binding because text isn't actually bound yet. ***
        BindingExpression b = this.textboxValue.GetBindingExpression(TextBox.TextProperty);
        IBaseSpinner baseKnobVM = this.DataContext as IBaseSpinner;

        bool success = false;
        if (baseKnobVM != null)
        {
          success = baseKnobVM.UpdateScaledValue(this.textboxValue.Text);
        }

        b.UpdateTarget();

        if (!success)
        {
          this.textboxValue.SelectAll();
        }
      }
    }

    // === properties ===
    /// <summary>
    /// Gets or sets the acceleration value.
    /// </summary>
    public double AccelerationValue
    {
      // The -10000 default lies outside [0,1], so the first in-range assignment always raises
      // OnAccelerationValueChanged.
      get { return (double)GetValue(AccelerationValueProperty); }
      set { SetValue(AccelerationValueProperty, value); }
    }

    /// <summary>
    /// Runs when the acceleration value changes.
    /// Accelerates the ratio value
    /// </summary>
    /// <param name="source">the DependencyObject</param>
    /// <param name="e">the DependencyPropertyChangedEventArgs</param>
    private static void OnAccelerationValueChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      // AccelerationValue serves as the animation target, and each animated step is copied into
      // RatioValue as a float.
      double newAccel = (double)e.NewValue;
      ((SpinnerControl)source).RatioValue = (float)newAccel;
    }

    /// <summary>
    /// Gets or sets the Value of the spinner
    /// </summary>
    [Bindable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("Elsalix")]
    public string Value
    {
      get { return (string)this.GetValue(ValueProperty); }
      set { this.SetValue(ValueProperty, value); }
    }

    /// <summary>
    /// Gets or sets the ratio value [0,1] of the spinner. Usually a linear conversion from Value property.
    /// </summary>
    [Bindable(true)]
    [Category("Elsalix")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float RatioValue
    {
      get { return (float)GetValue(RatioValueProperty); }
      set { SetValue(RatioValueProperty, value); }
    }

    /// <summary>
    /// Gets or sets the show tool tip.
    /// </summary>
    [Category("Elsalix")]
    [Bindable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowToolTip
    {
      get { return (bool)GetValue(ShowToolTipProperty); }
      set { SetValue(ShowToolTipProperty, value); }
    }

    /// <summary>
    /// Subscribe to the MouseLeftButtonDown event
    /// </summary>
    /// <param name="sender">the Button</param>
    /// <param name="e">the MouseButtonEventArgs</param>
    private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Both buttons share these handlers, so the direction comes from which one was pressed.
      this._isIncrementing = (sender == this._buttonIncrement);

      //// Starts after 500ms
      this._timerStartAcceleration.Start();
    }

    /// <summary>
    /// Subscribe to the MouseLeftButtonUp event
    /// </summary>
    /// <param name="sender">the Button</param>
    /// <param name="e">the MouseButtonEventArgs</param>
    private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      //// Stops any current timer if the timer hasn't expired yet
      this._timerStartAcceleration.Stop();

      if (this._isAccelerating == true)
      {
        //// Stops any acceleration, and when complete, set to zero
        DoubleAnimation animation = new DoubleAnimation(0, TimeSpan.FromSeconds(0)) { BeginTime = null };
        // With a null BeginTime this animation never plays, so passing it only removes the running
        // acceleration.
        this.BeginAnimation(SpinnerControl.AccelerationValueProperty, animation);
      }

      // This is reset on every release, so a later quick click does not try to stop an animation.
      this._isAccelerating = false;
    }

    /// <summary>
    /// Select all in the input box.
    /// </summary>
    /// <param name="sender">the Sender</param>
    /// <param name="e">the MouseButtonEventArgs</param>
    private void textboxValue_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      this.textboxValue.SelectAll();
    }

    /// <summary>
    /// Tick event is raised when the timer starts.
    /// </summary>
    /// <param name="sender">the Sender</param>
    /// <param name="e">the EventArgs</param>
    private void timerStartAcceleration_Tick(object sender, System.EventArgs e)
    {
      //// Stops this current timer
      this._timerStartAcceleration.Stop();

      //// Starts accelerating
      this._isAccelerating = true;

      //// Use the Penner easing animation to adjust the value over 1.5 seconds
      if (this._isIncrementing)
      {
        // The animation runs from the current RatioValue toward 1 (or toward 0 in the other
        // branch) over 1.5 s. OnAccelerationValueChanged feeds each step into RatioValue, and
        // releasing the button stops it early.
        this.BeginAnimation(SpinnerControl.AccelerationValueProperty, new PennerDoubleAnimation(PennerDoubleAnimation.Equations.QuadraticEaseUpTowards, this.RatioValue, 1.0, TimeSpan.FromMilliseconds(1500)));
      }
      else
      {
        this.BeginAnimation(SpinnerControl.AccelerationValueProperty, new PennerDoubleAnimation(PennerDoubleAnimation.Equations.QuadraticEaseUpTowards, this.RatioValue, 0.0, TimeSpan.FromMilliseconds(1500)));
      }
    }
  }
}
