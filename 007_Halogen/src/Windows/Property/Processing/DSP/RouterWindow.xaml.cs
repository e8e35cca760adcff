/*
 * Builds the router window's XAML content and hands the DSP block property view model to its base
 * window class.
 */
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class RouterWindow
    {
        public RouterWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }
    }
}
