/*
 * Lets any element be a drag source or drop target by setting an attached property, with the work
 * done by the view model in its DataContext. The pending drag lives in static fields, so the whole
 * application has one at a time. A press arms the source and records the start point. A move past
 * the system's minimum drag distance asks the source's IDragSource.StartDrag to fill a
 * DragSourceInfo; if it gives Data, the cursor is set and WPF's DoDragDrop runs until the drop or
 * cancel. Afterwards the cursor is restored and EndDrag is called. On targets, enter, over and
 * drop go to the IDropTarget, and the operation it leaves becomes the drag's effects.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// Drag and drop of the library: an element marked IsDragSource hands its DataContext's IDragSource the drag,
    /// an element marked IsDropTarget hands its DataContext's IDropTarget what is dragged over it
    /// </summary>
    public static class DragDrop
    {
        #region Fields

        /// <summary>
        /// Saved just before StartDrag, which may change the application cursor, and put back once
        /// the drag ends.
        /// </summary>
        private static ElsalixCursorType _preDragCursor;
        /// <summary>
        /// The element armed by the last press; null means no drag is pending.
        /// </summary>
        private static UIElement _dragSource;
        /// <summary>
        /// Relative to the armed element, for the distance check in dragSource_MouseMove.
        /// </summary>
        private static Point _dragStartPoint;

        #endregion

        #region Attached Properties

        /// <summary>
        /// The change callbacks cast to UIElement, so these properties work only on UIElements.
        /// </summary>
        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop),
            new PropertyMetadata(false, OnIsDragSourceChanged));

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
            new PropertyMetadata(false, OnIsDropTargetChanged));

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

        // The application's cursor when the drag started
        public static ElsalixCursorType GetPreDragCursor
        {
            get { return _preDragCursor; }
        }

        #endregion

        #region Private Methods

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = (UIElement)d;

            // Removing first means setting true twice does not attach the handlers twice; removing
            // a handler that was never added does nothing.
            element.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(dragSource_MouseLeftButtonDown));
            element.RemoveHandler(UIElement.MouseMoveEvent, new MouseEventHandler(dragSource_MouseMove));
            element.GiveFeedback -= dragSource_GiveFeedback;

            if ((bool)e.NewValue)
            {
                // Handled too: the press and the moves reach the drag source whatever inside takes them (a button, a selection)
                element.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(dragSource_MouseLeftButtonDown), true);
                element.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(dragSource_MouseMove), true);
                element.GiveFeedback += dragSource_GiveFeedback;
            }
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = (UIElement)d;

            // With AllowDrop false, WPF delivers no drag events to the element.
            element.AllowDrop = (bool)e.NewValue;
            // DragEnter shares the DragOver handler, so the target is asked as soon as the drag
            // enters.
            element.DragEnter -= dropTarget_DragOver;
            element.DragOver -= dropTarget_DragOver;
            element.Drop -= dropTarget_Drop;
            element.DragLeave -= dropTarget_DragLeave;

            if ((bool)e.NewValue)
            {
                element.DragEnter += dropTarget_DragOver;
                element.DragOver += dropTarget_DragOver;
                element.Drop += dropTarget_Drop;
                element.DragLeave += dropTarget_DragLeave;
            }
        }

        // The innermost drag source under the pressed button takes the press (the preview tunnels in from the others),
        // before an element inside handles it; a press in the text box being edited (it has the keyboard focus) selects its text
        private static void dragSource_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBoxBase editedTextBox = Keyboard.FocusedElement as TextBoxBase;

            // Null leaves no drag pending, so the text box keeps the press for selecting its text.
            _dragSource = (editedTextBox != null && editedTextBox.IsMouseOver) ? null : (UIElement)sender;
            _dragStartPoint = e.GetPosition((UIElement)sender);
        }

        private static void dragSource_MouseMove(object sender, MouseEventArgs e)
        {
            // A release clears the pending drag, so moving after a click without a drag starts
            // nothing.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _dragSource = null;
            }

            // Enclosing drag sources also get the bubbling move, because handled events are
            // included, and they are skipped here.
            if (sender != _dragSource)
            {
                return;
            }

            Point position = e.GetPosition(_dragSource);

            // A drag starts once either axis reaches its system minimum: with minima of 4, a move
            // of (3, 2) is ignored, while (5, 0) starts it.
            if (Math.Abs(position.X - _dragStartPoint.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(position.Y - _dragStartPoint.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            // Cleared first, so no later move starts a second drag, even when there is no
            // IDragSource.
            _dragSource = null;

            IDragSource dragSource = ((FrameworkElement)sender).DataContext as IDragSource;

            if (dragSource == null)
            {
                return;
            }

            DragSourceInfo dragSourceInfo = new DragSourceInfo();
            _preDragCursor = CursorHelper.ApplicationCursor;
            dragSource.StartDrag(dragSourceInfo);

            // A StartDrag that leaves Data null cancels the drag, but the cursor is still restored
            // and EndDrag still runs.
            if (dragSourceInfo.Data != null)
            {
                if (dragSourceInfo.CursorType != ElsalixCursorType.NULL)
                {
                    // NULL keeps the cursor the application already has.
                    CursorHelper.SetOnApplication(dragSourceInfo.CursorType);
                }

                // the drop targets choose the operation (a palette device starts with none and a port makes it a copy)
                System.Windows.DragDrop.DoDragDrop((DependencyObject)sender, new DataObject(typeof(DragSourceInfo), dragSourceInfo),
                    DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
            }

            // DoDragDrop returns only after the drop or cancel, so this runs once the drag is
            // over.
            CursorHelper.SetOnApplication(_preDragCursor);
            dragSource.EndDrag(dragSourceInfo);
        }

        // Shows the drag's cursor (put on the application when the drag started) wherever a drop is allowed
        private static void dragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // With no override cursor, or where no drop is allowed, WPF's default cursors show,
            // such as the no-drop cursor.
            if (Mouse.OverrideCursor == null || e.Effects == DragDropEffects.None)
            {
                return;
            }

            // The default cursors must be turned off, or WPF replaces the cursor set here.
            e.UseDefaultCursors = false;
            Mouse.SetCursor(Mouse.OverrideCursor);
            e.Handled = true;
        }

        private static DropTargetInfo getDropTargetInfo(object sender, DragEventArgs e)
        {
            // Data that did not come from this class, such as a dragged file, has no
            // DragSourceInfo, so Data and DragSourceInfo are null.
            DragSourceInfo dragSourceInfo = e.Data.GetData(typeof(DragSourceInfo)) as DragSourceInfo;

            return new DropTargetInfo()
            {
                Data = (dragSourceInfo != null) ? dragSourceInfo.Data : null,
                DragSourceInfo = dragSourceInfo,
                DragEventArgs = e,
                VisualTarget = (UIElement)sender
            };
        }

        // What the drop target decided, as the effects of the drag
        private static void setEffects(DropTargetInfo dropInfo, DragEventArgs e)
        {
            // Starts at None, so foreign data or the None operation shows no-drop and allows no
            // drop.
            e.Effects = DragDropEffects.None;

            if (dropInfo.DragSourceInfo == null)
            {
                return;
            }

            // For example, Swap falls to the default and becomes Move, while Scroll becomes Link.
            switch (dropInfo.DragSourceInfo.Operation)
            {
                case DragDropOp.None:
                    break;

                case DragDropOp.Copy:
                case DragDropOp.Add:
                case DragDropOp.AddPreset:
                case DragDropOp.Replicate:
                    e.Effects = DragDropEffects.Copy;
                    break;

                case DragDropOp.Link:
                case DragDropOp.Scroll:
                    e.Effects = DragDropEffects.Link;
                    break;

                default:
                    e.Effects = DragDropEffects.Move;
                    break;
            }
        }

        private static void dropTarget_DragOver(object sender, DragEventArgs e)
        {
            handToDropTarget(sender, e, (dropTarget, dropInfo) => dropTarget.DragOver(dropInfo));
        }

        private static void dropTarget_Drop(object sender, DragEventArgs e)
        {
            handToDropTarget(sender, e, (dropTarget, dropInfo) => dropTarget.Drop(dropInfo));
        }

        // The innermost drop target takes the drag: the effects follow what its view model decided
        private static void handToDropTarget(object sender, DragEventArgs e, Action<IDropTarget, DropTargetInfo> call)
        {
            IDropTarget dropTarget = ((FrameworkElement)sender).DataContext as IDropTarget;

            if (dropTarget == null)
            {
                // Left unhandled, so the event bubbles on to an enclosing drop target.
                return;
            }

            DropTargetInfo dropInfo = getDropTargetInfo(sender, e);
            // Runs before setEffects, so the operation the target leaves in DragSourceInfo decides
            // the effects.
            call(dropTarget, dropInfo);
            setEffects(dropInfo, e);
            // Handled stops the bubbling, so an enclosing target cannot override these effects.
            e.Handled = true;
        }

        // Not handled: the drop targets around this one are left too
        private static void dropTarget_DragLeave(object sender, DragEventArgs e)
        {
            IDropTarget dropTarget = ((FrameworkElement)sender).DataContext as IDropTarget;

            if (dropTarget != null)
            {
                // The leave is passed on even for data without a DragSourceInfo.
                dropTarget.DragLeave(getDropTargetInfo(sender, e));
            }
        }

        #endregion
    }
}
