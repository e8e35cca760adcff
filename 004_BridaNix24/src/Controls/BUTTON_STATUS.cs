namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Status of a NormalButton
    /// </summary>
    public enum BUTTON_STATUS
    {
        DEFAULT = 0,
        ERROR,
        TOGGLED,
        /// <summary>
        /// NORMAL aliases DEFAULT; both are zero and compare equal.
        /// </summary>
        NORMAL = DEFAULT
    }
}
