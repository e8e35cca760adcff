/*
 * Loads the name and locate user control's XAML; DeviceWindow shows it only while the host is
 * connected.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Interaction logic for NameLocateControl.xaml
    /// </summary>
    public partial class NameLocateControl : UserControl
    {
        public NameLocateControl()
        {
            InitializeComponent();
        }
    }
}
