using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for AudioChannelsControl.xaml
  /// </summary>
  public partial class AudioChannelsControl : UserControl
  {
    /// <summary>
    /// All layout and bindings live in the XAML.
    /// </summary>
    public AudioChannelsControl()
    {
      InitializeComponent();
    }
  }
}
