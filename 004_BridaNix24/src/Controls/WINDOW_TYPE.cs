namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Kind of a BaseWindow: sets its owner, taskbar button and sizing
    /// </summary>
    public enum WINDOW_TYPE
    {
        /// <summary>
        /// Members take 0 to 7 in declaration order; inserting one renumbers those after it.
        /// </summary>
        Default = 0,
        Application,
        Operation,
        Property,
        Popup,
        Choice,
        Notification,
        Simple
    }
}
