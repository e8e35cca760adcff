/*
 * Hosts a link panel and gives it this control's XAML name scope, so names inside _linkPanel
 * resolve in the same scope as the rest of the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Elsalix.Rooster.View.UserControls.LinkingControls;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    public partial class CommonPropertyBarControl : UserControl
    {
        public CommonPropertyBarControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates both the name scope and the _linkPanel
            // field.
            System.Windows.NameScope.SetNameScope(_linkPanel, System.Windows.NameScope.GetNameScope(this));
        }
    }
}
