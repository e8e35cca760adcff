using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// What a drag source offers: its data, a name the drop targets recognise, the operation and the cursor
    /// </summary>
    public class DragSourceInfo
    {
        #region Public Properties

        /// <summary>
        /// A null value here means no drag happens.
        /// </summary>
        public object Data { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Set by the drop targets while dragging; setEffects turns it into the drag's effects.
        /// </summary>
        public DragDropOp Operation { get; set; }

        public string OperationPath { get; set; }

        /// <summary>
        /// NULL leaves the application's cursor as it was.
        /// </summary>
        public ElsalixCursorType CursorType { get; set; }

        #endregion
    }
}
