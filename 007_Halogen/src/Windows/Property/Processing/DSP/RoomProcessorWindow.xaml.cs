/*
 * Room processor property window; a press on the child-block grid's own background clears the
 * processing workspace selection.
 */
using System.Windows.Input;
using Elsalix.BridaNix.Controls;
using static Elsalix.Rooster.ViewModel.VMLocator;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class RoomProcessorWindow
    {
        public RoomProcessorWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }


        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Source equals the grid only when the press lands on an empty area of the grid, not
            // on a child block inside it.
            if (e.Source == _gridChildBlocks) {
                ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.DeselectAll();
            }
        }
    }
}
