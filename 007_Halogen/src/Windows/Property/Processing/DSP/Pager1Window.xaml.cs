/*
 * Property window whose code-behind adds one behavior to the markup: pressing the mouse on the
 * child-blocks panel itself clears the selection in the processing workspace.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for Pager1Window.xaml
    /// </summary>
    public partial class Pager1Window : DSPPropertyWindow
    {
        public Pager1Window(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        private void Stackpanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Source is the panel only when the press lands on its bare area and not on an element
            // inside it, so pressing a child leaves the selection as it is.
            if (e.Source == _stackpanelChildBlocks)
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.DeselectAll();


        }

    }
}
