using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// Drag and drop of the library
    /// </summary>
    public static class DragDrop
    {
        #region Public Properties

        // The application's cursor before a drag: no override
        public static ElsalixCursorType GetPreDragCursor
        {
            get { return ElsalixCursorType.NULL; }
        }

        #endregion
    }
}
