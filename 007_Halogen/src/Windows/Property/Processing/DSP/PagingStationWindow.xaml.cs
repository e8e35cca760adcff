/*
 * Code-behind for a DSPPropertyWindow subclass that shares the window's name scope with its link
 * panel. A mouse press on the empty area of the child-block grid clears the selection in the
 * processing workspace.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
	public partial class PagingStationWindow : DSPPropertyWindow
	{
		public PagingStationWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
		{
			this.InitializeComponent();

			// Inform the LinkPanelControl to register the name scope at top level window.
			NameScope.SetNameScope(this._linkPanel, NameScope.GetNameScope(this));

		}

		/// <summary>
		/// e.Source matches _gridChildBlocks only when the press is on the grid itself, so clicks
		/// on child blocks keep their own selection behaviour.
		/// </summary>
		private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Clicking in empty space should deselect all
			if (e.Source == _gridChildBlocks)
			{
				VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.DeselectAll();
			}
		}
	}
}
