namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Arrow shown on a CheckButton
    /// </summary>
    public enum ARROW_DIRECTION
    {
        /// <summary>
        /// None is zero, so an unset value shows no arrow.
        /// </summary>
        None = 0,
        Right,
        Down
    }
}
