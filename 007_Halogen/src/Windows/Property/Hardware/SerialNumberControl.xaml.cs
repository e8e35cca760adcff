/*
 * Serial number view whose content and bindings all come from XAML; the constructor only loads it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for SerialNumberControl.xaml
  /// </summary>
  public partial class SerialNumberControl : UserControl
  {
    public SerialNumberControl()
    {
      InitializeComponent();
    }

  }
}
