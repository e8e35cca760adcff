using System.Windows;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// Drag and drop of the library: an element marked IsDragSource hands its DataContext's IDragSource the drag,
    /// an element marked IsDropTarget hands its DataContext's IDropTarget what is dragged over it
    /// </summary>
    public static class DragDrop
    {
        #region Attached Properties

        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop),
            new UIPropertyMetadata(false, OnIsDragSourceChanged));

        public static bool GetIsDragSource(UIElement target)
        {
            return (bool)target.GetValue(IsDragSourceProperty);
        }

        public static void SetIsDragSource(UIElement target, bool value)
        {
            target.SetValue(IsDragSourceProperty, value);
        }

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop),
            new UIPropertyMetadata(false, OnIsDropTargetChanged));

        public static bool GetIsDropTarget(UIElement target)
        {
            return (bool)target.GetValue(IsDropTargetProperty);
        }

        public static void SetIsDropTarget(UIElement target, bool value)
        {
            target.SetValue(IsDropTargetProperty, value);
        }

        #endregion

        #region Public Properties

        // The application's cursor before a drag: no override
        public static ElsalixCursorType GetPreDragCursor
        {
            get { return ElsalixCursorType.NULL; }
        }

        #endregion

        #region Private Methods

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion
    }
}
