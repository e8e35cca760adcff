using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
  /// <summary>
  /// Interaction logic for ConnectTubeControl.xaml
  /// </summary>
  public partial class ConnectTubeControl : UserControl
  {
    /// <summary>
    /// Has no logic of its own beyond loading its XAML.
    /// </summary>
    public ConnectTubeControl()
    {
      this.InitializeComponent();
    }
  }
}
