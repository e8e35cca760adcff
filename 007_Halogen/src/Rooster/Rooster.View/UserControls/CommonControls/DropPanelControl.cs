using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
    /// <summary>
    /// The part of a processing block or a room segment that takes drops: while something is dragged
    /// over it, IsDragOver is true (for its style to show it would take the drop)
    /// </summary>
    public class DropPanelControl : Border
    {
        #region Dependency Properties

        public static readonly DependencyProperty IsDragOverProperty = DependencyProperty.Register(
            "IsDragOver", typeof(bool), typeof(DropPanelControl), new FrameworkPropertyMetadata(false));

        public bool IsDragOver
        {
            get { return (bool)GetValue(IsDragOverProperty); }
            set { SetValue(IsDragOverProperty, value); }
        }

        #endregion

        #region Construction

        public DropPanelControl()
        {
            AllowDrop = true;
            Background = Brushes.Transparent;
        }

        #endregion

        #region Drag Events

        protected override void OnDragEnter(DragEventArgs e)
        {
            IsDragOver = true;
            base.OnDragEnter(e);
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            IsDragOver = false;
            base.OnDragLeave(e);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            IsDragOver = false;
            base.OnDrop(e);
        }

        #endregion
    }
}
