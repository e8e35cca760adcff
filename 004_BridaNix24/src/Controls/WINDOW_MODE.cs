namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Mode a property window is put in (ModeChanging): windows run their meters while Active
    /// </summary>
    public enum WINDOW_MODE
    {
        /// <summary>
        /// The other names share the value 0, so a switch can list only one of them. ToString of 0
        /// may give any of these names.
        /// </summary>
        Active = 0,
        Inactive,
        Closing,
        Edit = Active,
        OPERATE = Active,
        LIVE = Active,
        Live = Active,
        FRONT = Active
    }
}
