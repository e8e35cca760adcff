/*
 * Code-behind for a user control that only loads its markup-defined content in the constructor and
 * adds no state, properties or event handling of its own.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.View.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
  public partial class RadAudioChannelControl_BE : UserControl
  {
    public RadAudioChannelControl_BE ()
    {
      InitializeComponent();

    }
  }
}
