/*
 * Name and locate view for a hardware item; the XAML defines everything, and the constructor only
 * loads it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for HALNameLocateControl.xaml
  /// </summary>
  public partial class HALNameLocateControl : UserControl
  {
    public HALNameLocateControl()
    {
      InitializeComponent();
    }

  }
}
