/*
 * Lets a bar color band change its look by family type: changing BarColor moves the control to the
 * visual state whose name matches the new value.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
  public partial class BarColorBandControl : UserControl
  {
    #region Dependency Properties

    public static readonly DependencyProperty BarColorProperty =
        DependencyProperty.Register("BarColor", typeof(FAMILY_TYPE), typeof(BarColorBandControl),
                                    new FrameworkPropertyMetadata(FAMILY_TYPE.DEFAULT, OnBarColorChanged));

    public FAMILY_TYPE BarColor
    {
      get { return (FAMILY_TYPE)GetValue(BarColorProperty); }
      set { SetValue(BarColorProperty, value); }
    }

    #endregion // Dependency Properties

    private static void OnBarColorChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      // The enum value's name is used as the state name, so a new value of DEFAULT targets a state
      // called DEFAULT, with transitions played.
      VisualStateManager.GoToState(source as BarColorBandControl, e.NewValue.ToString(), true);
    }

    public BarColorBandControl() { InitializeComponent(); }
  }
}
