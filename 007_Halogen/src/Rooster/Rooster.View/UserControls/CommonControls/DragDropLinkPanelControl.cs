using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
    /// <summary>
    /// The panel of a selector node, a paging station or a room combine wall that links are dragged to
    /// and dropped on. Its owner gives it the owner's name scope (NameScope.SetNameScope) so that the
    /// drag and drop bindings inside it find the owner's named elements; the owner places it with
    /// Margin and LayoutTransform.
    /// </summary>
    public class DragDropLinkPanelControl : Border
    {
        #region Construction

        public DragDropLinkPanelControl()
        {
            AllowDrop = true;
            Background = Brushes.Transparent;
            Elsalix.BridaNix.DnD.DragDrop.SetIsDragSource(this, true);
            Elsalix.BridaNix.DnD.DragDrop.SetIsDropTarget(this, true);
            DataContextChanged += DragDropLinkPanelControl_DataContextChanged;
        }

        #endregion

        #region Event Handlers

        // A parameter's Controllable_VM (a node selector, a wall's Open) drags and takes links through its proxy
        private void DragDropLinkPanelControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is Controllable_VM && !(e.NewValue is IDragSource))
            {
                DataContext = new ControllableProxy_VM((Controllable_VM)e.NewValue);
            }
        }

        #endregion
    }
}
