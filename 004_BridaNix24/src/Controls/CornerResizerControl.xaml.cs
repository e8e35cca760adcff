using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// CornerResizerControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CornerResizerControl : UserControl
    {
        public CornerResizerControl()
        {
            // Loads the markup from CornerResizerControl.xaml and must run before any named
            // element in it is used.
            InitializeComponent();
        }
    }
}
