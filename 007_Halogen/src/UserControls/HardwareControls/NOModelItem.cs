namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// The model picker's "no model" entry: its name and description
    /// </summary>
    public class NOModelItem
    {
        #region Properties

        /// <summary>
        /// Neither property raises a change notice, so bindings see only the values set before
        /// display.
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        #endregion
    }
}
