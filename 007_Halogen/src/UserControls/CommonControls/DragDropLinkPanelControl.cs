using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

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
            // A transparent brush, unlike no background, makes the empty parts of the panel
            // hit-testable, so drags start and drops land anywhere on it.
            Background = Brushes.Transparent;
            Elsalix.BridaNix.DnD.DragDrop.SetIsDragSource(this, true);
            Elsalix.BridaNix.DnD.DragDrop.SetIsDropTarget(this, true);
        }

        #endregion
    }
}
