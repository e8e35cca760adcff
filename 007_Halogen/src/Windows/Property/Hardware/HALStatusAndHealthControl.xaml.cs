/*
 * Status and health view for a hardware item, whose content and bindings come from its XAML; the
 * constructor does nothing beyond building that tree.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for HALStatusAndHealthControl.xaml
  /// </summary>
  public partial class HALStatusAndHealthControl : UserControl
  {
    public HALStatusAndHealthControl()
    {
      InitializeComponent();
    }

    private PropertyObserver<Device_VM> _observer;
  }
}
