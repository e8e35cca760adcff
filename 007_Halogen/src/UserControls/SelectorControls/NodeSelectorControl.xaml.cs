/*
 * Builds the control from its markup, then gives the inner _linkPanel the control's own name scope
 * so that names used inside it resolve through the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Elsalix.Rooster.View.UserControls.SelectorControls
{
    public partial class NodeSelectorControl : UserControl
    {
        public NodeSelectorControl()
        {
            InitializeComponent();

            // sets nameduse scope for databinding of dragdropclasses
            NameScope.SetNameScope(_linkPanel, NameScope.GetNameScope(this));
        }
    }
}
