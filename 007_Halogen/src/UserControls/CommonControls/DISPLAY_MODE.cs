namespace Elsalix.Rooster.View.UserControls.CommonControls
{
    /// <summary>
    /// Display modes for ranged controls like ProgressBar and Slider
    /// </summary>
    public enum DISPLAY_MODE
    {
        /// <summary>
        /// DEFAULT is zero, so a control that never sets a mode uses it.
        /// </summary>
        DEFAULT,
        LCD
    }
}
