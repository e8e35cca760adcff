/*
 * Maps the library's cursor types to WPF stock cursors. The result goes on one element or on the
 * whole application through Mouse.OverrideCursor. The type last put on the application is
 * remembered, so DragDrop can save it when a drag starts and restore it afterwards.
 */
using System.Windows;
using System.Windows.Input;

namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// Puts the library's cursors on elements and on the application
    /// </summary>
    public class CursorHelper
    {
        #region Fields

        /// <summary>
        /// Static, so one value is shared by the whole application.
        /// </summary>
        private static ElsalixCursorType _applicationCursor;

        #endregion

        #region Properties

        // The cursor last put on the application
        public static ElsalixCursorType ApplicationCursor
        {
            get { return _applicationCursor; }
        }

        #endregion

        #region Methods

        public static Cursor GetCursor(ElsalixCursorType cursorType)
        {
            switch (cursorType)
            {
                case ElsalixCursorType.NULL:
                    // Null clears the element's own cursor or removes the application override.
                    return null;

                case ElsalixCursorType.DEFAULT:
                case ElsalixCursorType.Pointer:
                    return Cursors.Arrow;

                case ElsalixCursorType.Drag_Wire:
                case ElsalixCursorType.DragLink:
                    return Cursors.Cross;

                case ElsalixCursorType.Drag:
                case ElsalixCursorType.DragMove:
                case ElsalixCursorType.DraggingItem:
                case ElsalixCursorType.DND_MoveBlocks:
                case ElsalixCursorType.MoveOpen:
                case ElsalixCursorType.MoveClose:
                case ElsalixCursorType.BlockSlide:
                case ElsalixCursorType.BlockSlideDrag:
                    return Cursors.SizeAll;

                default:
                    // Any type not listed above, for example DragDrop's other types, shows the
                    // hand.
                    return Cursors.Hand;
            }
        }

        public static void SetOnElement(ElsalixCursorType cursorType, FrameworkElement element)
        {
            element.Cursor = GetCursor(cursorType);
        }

        public static void SetOnApplication(ElsalixCursorType cursorType)
        {
            // Recorded even when the cursor is null, so ApplicationCursor can report NULL.
            _applicationCursor = cursorType;
            Mouse.OverrideCursor = GetCursor(cursorType);
        }

        #endregion
    }
}
