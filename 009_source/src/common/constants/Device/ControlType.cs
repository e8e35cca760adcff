namespace Elsalix.common.constants.Device
{
    /// <summary>
    /// Control types of a device control (ControlType table)
    /// </summary>
    public enum ControlType
    {
        /// <summary>
        /// Values count up from 1 and none is 0, so a default-initialised ControlType matches no
        /// member.
        /// </summary>
        Boolean = 1,
        Command,
        Selector,
        Level
    }
}
