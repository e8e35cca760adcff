namespace Elsalix.common.constants.Device
{
    /// <summary>
    /// Control parameter types (ControlParameterType table)
    /// </summary>
    public enum ControlParameterType
    {
        BooleanValue = 1,
        /// <summary>
        /// Members count up from 1, so Enabled is 6; inserting a member shifts every later value.
        /// </summary>
        CommandValue,
        SelectorValue,
        LevelValue,
        Name,
        Enabled
    }
}
