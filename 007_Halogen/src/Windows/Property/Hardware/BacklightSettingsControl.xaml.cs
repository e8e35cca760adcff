/*
 * Code-behind for the backlight settings view, whose content comes from XAML. The Loaded handler
 * only records the first load in a flag, and later Loaded events return at once.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.UserControls.DialogControls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for BacklightSettingsControl.xaml
  /// </summary>
  public partial class BacklightSettingsControl : UserControl
  {
    public BacklightSettingsControl()
    {
      InitializeComponent();
    }

    private void _userControl_Loaded(object sender, RoutedEventArgs e)
    {
      if (_loadedEventCalled)
      {
        return;
      }
      _loadedEventCalled = true;
    }

    private bool _loadedEventCalled;
  }
}
